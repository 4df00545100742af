/*
 * Loads fire templates into TableManager, each with an id, name, summary, color, icon, property
 * parameters and a costDouqi amount. The first row with at least seven values fills _valuesList.
 * Each later row is read into a new Table_FireTemplate and registered whole. Short rows with
 * relation text go to _relationTable, and other short rows throw.
 */
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_FireTemplate : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
			public int id;
			public string name;
			public string summary;
			/// <summary>
			/// Declared as a byte, so a color value must fit in 0 to 255.
			/// </summary>
			public byte color;
			public int icon;
			public string prop_param;
			public int costDouqi;
		public static void InitKeyValue()
		{
			_keysList.Add("id","id");
			_keysList.Add("name","name");
			_keysList.Add("costDouqi","costDouqi");
			_keysList.Add("summary","summary");
			_keysList.Add("icon","icon");
			_keysList.Add("color","color");
			// "propParam" fills the field prop_param, the opposite direction from the
			// snake-to-camel renames in other tables here.
			_keysList.Add("propParam","prop_param");
		}

		public static bool LoadTable(string text)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, null, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_FireTemplate Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			if(valuesList.Length < 7)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						SetRelationTable(relationTable, ref _relationTable); return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_FireTemplate Length Error", valuesList.Length, 7);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_FireTemplate instance = new Table_FireTemplate();
				ReadValues(instance, _valuesList, _keysList, valuesList);
				
				
				
				
				
				
				TableManager.AddFireTemplate(instance);
			}
		}

	}
	}
