/*
 * Loads the beauty init rows into TableManager, one Table_BeautyInitMateContent per data row of at
 * least three values. SerializableTable is the per-row callback given to TableManager.ReaderPList.
 * While _valuesList is empty, the first qualifying row goes to SetValuesList; later rows are
 * filled by ReadValues and registered. The key map names all three fields unchanged.
 */
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_BeautyInitMateContent : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
			public int vipLevel;
			public int cost;
			public int time;
		public static void InitKeyValue()
		{
			_keysList.Add("vipLevel","vipLevel");
			_keysList.Add("time","time");
			_keysList.Add("cost","cost");
		}

		public static bool LoadTable(string text)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, null, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_BeautyInitMateContent Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			// A row with fewer than three values is either a relation row, stored in
			// _relationTable, or an error that throws.
			if(valuesList.Length < 3)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						SetRelationTable(relationTable, ref _relationTable); return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_BeautyInitMateContent Length Error", valuesList.Length, 3);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_BeautyInitMateContent instance = new Table_BeautyInitMateContent();
				ReadValues(instance, _valuesList, _keysList, valuesList);
				
				
				// Registered under time rather than vipLevel, so entries are keyed by their time
				// value.
				TableManager.AddBeautyInitMeat(instance.time, instance);
			}
		}

	}
	}
