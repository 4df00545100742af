/*
 * Loads book model display entries into TableManager, each holding a model id, a Y rotation and a
 * scale factor, keyed by model id. The row callback works in the same order as the other tables
 * here. The first row of three or more values sets up _valuesList, and each later row is read into
 * a new instance.
 */
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_BookModelInfo : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
			public int ModelId;
			public float RotationY;
			public float ScaleMultiple;
		public static void InitKeyValue()
		{
			// The source key "npcId" fills ModelId, which is also the key the entry is registered
			// under.
			_keysList.Add("npcId","ModelId");
			_keysList.Add("rotationY","RotationY");
			_keysList.Add("scaleMultiple","ScaleMultiple");
		}

		public static bool LoadTable(string text)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, null, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_BookModelInfo Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			// A row with fewer than three values must carry relation text, which goes to
			// _relationTable, or the read throws.
			if(valuesList.Length < 3)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						SetRelationTable(relationTable, ref _relationTable); return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_BookModelInfo Length Error", valuesList.Length, 3);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_BookModelInfo instance = new Table_BookModelInfo();
				ReadValues(instance, _valuesList, _keysList, valuesList);
				
				
				TableManager.AddBookModelInfo(instance.ModelId, instance);
			}
		}

	}
	}
