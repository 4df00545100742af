/*
 * Reads the beauty level table and records only a level-to-exp pairing in TableManager. Each data
 * row with at least two values is read into a short-lived Table_BeautyLvContent, once the first
 * qualifying row has filled _valuesList through SetValuesList.
 */
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_BeautyLvContent : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
			public int exp;
			public int level;
		public static void InitKeyValue()
		{
			_keysList.Add("exp","exp");
			_keysList.Add("level","level");
		}

		public static bool LoadTable(string text)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, null, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_BeautyLvContent Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			// A row with under two values throws unless it carries relation text, which goes to
			// _relationTable.
			if(valuesList.Length < 2)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						SetRelationTable(relationTable, ref _relationTable); return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_BeautyLvContent Length Error", valuesList.Length, 2);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_BeautyLvContent instance = new Table_BeautyLvContent();
				ReadValues(instance, _valuesList, _keysList, valuesList);
				// Only the two ints are passed on, and the instance is dropped after this call;
				// for example, a row with level 3 and exp 500 stores the pair 3 → 500.
				TableManager.AddBeautyLV(instance.level, instance.exp);
			}
		}

	}
	}
