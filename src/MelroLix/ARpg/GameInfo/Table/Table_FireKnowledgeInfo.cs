/*
 * Loads fire knowledge entries into TableManager, each an id with a level, title, color, knowledge
 * value and props string. The first row of six or more values sets up _valuesList. Each later row
 * is read into a new Table_FireKnowledgeInfo and registered.
 */
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_FireKnowledgeInfo : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
			public int id;
			public int level;
			public string title;
			public int color;
			public int knowledge;
			public string props;
		/// <summary>
		/// All six keys match their field names, so the map renames nothing.
		/// </summary>
		public static void InitKeyValue()
		{
			_keysList.Add("level","level");
			_keysList.Add("id","id");
			_keysList.Add("title","title");
			_keysList.Add("color","color");
			_keysList.Add("knowledge","knowledge");
			_keysList.Add("props","props");
		}

		public static bool LoadTable(string text)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, null, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_FireKnowledgeInfo Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			// A row under six values is kept in _relationTable only when it carries relation text;
			// otherwise the read throws.
			if(valuesList.Length < 6)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						SetRelationTable(relationTable, ref _relationTable); return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_FireKnowledgeInfo Length Error", valuesList.Length, 6);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_FireKnowledgeInfo instance = new Table_FireKnowledgeInfo();
				ReadValues(instance, _valuesList, _keysList, valuesList);
						
						
						
						
						TableManager.AddFireKnowledgeInfo(instance);
			}
		}

	}
	}
