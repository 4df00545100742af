/*
 * Loads fire billboard rows and passes each Table_FireBillboardInfo to TableManager. The first row
 * of at least 11 values initialises _valuesList and the key map. Each later row is read by
 * ReadValues and registered as a whole instance; rows under 11 values with relation text fill
 * _relationTable instead.
 */
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_FireBillboardInfo : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
			public int id;
			public string name;
			public string fireDesc;
			public string researchDesc;
			public int researchValue;
			public string cost;
			public int propType;
			public float propValue;
			public string levelConfig;
			public int enable;
			public int enery;
		/// <summary>
		/// Maps ten keys for eleven fields, and enable has no entry. Three keys are renamed:
		/// "studyDesc" to researchDesc, "studyValue" to researchValue and "power" to enery.
		/// </summary>
		public static void InitKeyValue()
		{
			_keysList.Add("fireDesc","fireDesc");
			_keysList.Add("id","id");
			_keysList.Add("name","name");
			_keysList.Add("studyDesc","researchDesc");
			_keysList.Add("studyValue","researchValue");
			_keysList.Add("cost","cost");
			_keysList.Add("propType","propType");
			_keysList.Add("propValue","propValue");
			_keysList.Add("levelConfig","levelConfig");
			_keysList.Add("power","enery");
		}

		public static bool LoadTable(string text)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, null, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_FireBillboardInfo Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			// A row must hold at least 11 values, one more than _keysList maps.
			if(valuesList.Length < 11)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						SetRelationTable(relationTable, ref _relationTable); return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_FireBillboardInfo Length Error", valuesList.Length, 11);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_FireBillboardInfo instance = new Table_FireBillboardInfo();
				ReadValues(instance, _valuesList, _keysList, valuesList);
						
						
						
						
						
						
						
						
						
						
						
						TableManager.AddFireBillboardInfo(instance);
			}
		}

	}
	}
