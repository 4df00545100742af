/*
 * Loads fire evolution templates into TableManager, one Table_FireEvolveTemplate per data row.
 * ReaderPList calls SerializableTable once per row. The first row with 15 or more values runs
 * InitKeyValue and SetValuesList, and each later one is read through the static maps into a new
 * instance. Short rows holding relation text are kept in _relationTable; other short rows throw.
 */
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_FireEvolveTemplate : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
			public int nid;
			public int pid;
			public string n_name;
			public string need_fires;
			public int up_need_star;
			public int up_multiple;
			public int fire_hurt;
			public int fire_resistance;
			public string prop_param;
			public int skill_id;
			public int n_icon;
			public int res;
			public int showLevel;
			public string personalityCost;
			public string personality;
		public static void InitKeyValue()
		{
			_keysList.Add("nid","nid");
			_keysList.Add("pid","pid");
			// Renames: "personality_cost" fills personalityCost, "level" fills showLevel and
			// "n_name_i18n" fills n_name. The other twelve keys equal their field names.
			_keysList.Add("personality_cost","personalityCost");
			_keysList.Add("personality","personality");
			_keysList.Add("level","showLevel");
			_keysList.Add("res","res");
			_keysList.Add("n_name_i18n","n_name");
			_keysList.Add("up_need_star","up_need_star");
			_keysList.Add("up_multiple","up_multiple");
			_keysList.Add("need_fires","need_fires");
			_keysList.Add("fire_hurt","fire_hurt");
			_keysList.Add("fire_resistance","fire_resistance");
			_keysList.Add("prop_param","prop_param");
			_keysList.Add("skill_id","skill_id");
			_keysList.Add("n_icon","n_icon");
		}

		public static bool LoadTable(string text)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, null, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_FireEvolveTemplate Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			// Fifteen equals the number of mapped fields, so each field has a value position when
			// the row is long enough.
			if(valuesList.Length < 15)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						SetRelationTable(relationTable, ref _relationTable); return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_FireEvolveTemplate Length Error", valuesList.Length, 15);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_FireEvolveTemplate instance = new Table_FireEvolveTemplate();
				ReadValues(instance, _valuesList, _keysList, valuesList);
						
						
						
						
						
						
						
						
						
						
						
						
						
						
						// The whole instance is registered; no key field is passed alongside it.
						TableManager.AddFireEvolveTemplate(instance);
			}
		}

	}
	}
