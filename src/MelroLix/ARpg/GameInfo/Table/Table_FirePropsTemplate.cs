/*
 * Loads fire property templates into TableManager, each a property id with a base value. The first
 * row of two or more values sets up _valuesList through SetValuesList. Each later row is read into
 * a new Table_FirePropsTemplate and registered.
 */
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_FirePropsTemplate : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
			public int propId;
			public int baseVal;
		public static void InitKeyValue()
		{
			// Snake_case source keys fill camelCase fields: "prop_id" goes to propId and
			// "base_val" goes to baseVal.
			_keysList.Add("prop_id","propId");
			_keysList.Add("base_val","baseVal");
		}

		public static bool LoadTable(string text)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, null, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_FirePropsTemplate Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			// A one-value row is stored as relation text when it carries some; otherwise the read
			// throws.
			if(valuesList.Length < 2)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						SetRelationTable(relationTable, ref _relationTable); return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_FirePropsTemplate Length Error", valuesList.Length, 2);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_FirePropsTemplate instance = new Table_FirePropsTemplate();
				ReadValues(instance, _valuesList, _keysList, valuesList);
				
				
				TableManager.AddFirePropsTemplate(instance);
			}
		}

	}
	}
