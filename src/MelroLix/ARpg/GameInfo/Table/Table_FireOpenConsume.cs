/*
 * Loads the fire open cost rows, each an id and an items string, into TableManager. The first row
 * with two or more values fills _valuesList, and later rows become instances passed whole to
 * AddFireOpenConsume.
 */
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_FireOpenConsume : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
			/// <summary>
			/// Declared as a byte, so an id outside 0 to 255 has no room in this field.
			/// </summary>
			public byte id;
			public string items;
		public static void InitKeyValue()
		{
			// The source key "value" fills items, while "id" keeps its name.
			_keysList.Add("value","items");
			_keysList.Add("id","id");
		}

		public static bool LoadTable(string text)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, null, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_FireOpenConsume Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			if(valuesList.Length < 2)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						SetRelationTable(relationTable, ref _relationTable); return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_FireOpenConsume Length Error", valuesList.Length, 2);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_FireOpenConsume instance = new Table_FireOpenConsume();
				ReadValues(instance, _valuesList, _keysList, valuesList);
				
				
				TableManager.AddFireOpenConsume(instance);
			}
		}

	}
	}
