/*
 * Loads gathering object definitions into TableManager, keyed by id. The row callback given to
 * ReaderPList sets up _valuesList from the first row of at least 15 values. It then reads each
 * later row into a Table_CollectContent through _keysList. A row under 15 values goes to
 * _relationTable when it carries relation text; otherwise the read throws.
 */
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_CollectContent : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
			public int id;
			public int iconId;
			public int dynamics;
			public float gatherTime;
			public int CollectEffectId;
			public int deadEffect;
			public string action;
			public string name;
			public byte hidden;
			public byte modeltype;
			public byte questLimit;
			public string afterSampling;
			public string beforeSampling;
			public string sampling;
			public string samplingTime;
		public static void InitKeyValue()
		{
			_keysList.Add("beforeSampling","beforeSampling");
			_keysList.Add("sampling","sampling");
			_keysList.Add("afterSampling","afterSampling");
			_keysList.Add("questLimit","questLimit");
			// Three source keys are renamed: "continuedTime" fills gatherTime, "icon" fills iconId
			// and "collectEffectId" fills CollectEffectId. The other twelve keys match their field
			// names.
			_keysList.Add("continuedTime","gatherTime");
			_keysList.Add("hidden","hidden");
			_keysList.Add("icon","iconId");
			_keysList.Add("name","name");
			_keysList.Add("modeltype","modeltype");
			_keysList.Add("action","action");
			_keysList.Add("dynamics","dynamics");
			_keysList.Add("deadEffect","deadEffect");
			_keysList.Add("collectEffectId","CollectEffectId");
			_keysList.Add("id","id");
			_keysList.Add("samplingTime","samplingTime");
		}

		public static bool LoadTable(string text)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, null, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_CollectContent Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			// Fifteen equals the number of mapped fields, and rows with extra values still pass.
			if(valuesList.Length < 15)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						SetRelationTable(relationTable, ref _relationTable); return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_CollectContent Length Error", valuesList.Length, 15);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_CollectContent instance = new Table_CollectContent();
				ReadValues(instance, _valuesList, _keysList, valuesList);
						
						
						
						
						
						
						
						
						
						
						
						
						
						
						// Registered under the id read from the "id" key.
						TableManager.AddCollectConfig(instance.id, instance);
			}
		}

	}
	}
