/*
 * Loads wing scroll entries, each holding a Level and a Name plus a dictionary of
 * Table_Wingsscroll nodes keyed by proficiency level. Short value lists that carry relation text
 * are collected into _relationTable through SetRelationTable. A full list that arrives while
 * _valuesList is empty goes to SetValuesList, and each later one becomes an instance passed to
 * TableManager.AddWingsscrollsContent. LoadTable also gives ReaderPList a callback that reads the
 * collected relations.
 */
using System;
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
	public class Table_WingsscrollsContent : TableContent
	{
		public int Level;
        public string Name;
        public Dictionary<int, Table_Wingsscroll> proficiencyLevel = new Dictionary<int, Table_Wingsscroll>();

		/// <summary>
		/// Dictionary.Add throws ArgumentException if a scroll with the same proficiencyLevel is
		/// already in this instance.
		/// </summary>
		public void Addscroll(Table_Wingsscroll node)
		{
			this.proficiencyLevel.Add(node.proficiencyLevel, node);
		}

        private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

		public static void InitKeyValue()
		{
            _keysList.Add("scrollLevel", "Level");
            _keysList.Add("name", "Name");
		}
		
		public static bool LoadTable(string text)
        {
			Action<object> relLoadOver = delegate(object obj) { };

			// Passed to ReaderPList as an extra callback; it hands _relationTable to
			// ReadRealtionTable, with the empty relLoadOver action as the completion.
			Action<object> generateCallback = delegate(object obj) {
				ReadRealtionTable(_relationTable, relLoadOver);
			};
			if (!TableManager.ReaderPList(text, SerializableTable, generateCallback))
			{
				throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_WingsscrollsContent Read Error");
			}
			return true;
        }	

		public static void SerializableTable(string[] valuesList,string relationTable)
		{
			if (valuesList.Length < 2)
			{
				if (!string.IsNullOrEmpty(relationTable))
				{
					SetRelationTable(relationTable, ref _relationTable);
				}
				else
				{
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_WingsscrollsContent Length Error", valuesList.Length, 2);
				}

			}
			else
			{
			    if (_valuesList.Count == 0)
			    {
			        InitKeyValue();
			        SetValuesList(_valuesList, valuesList);
			    }
			    else
			    {
					Table_WingsscrollsContent _table_WingsscrollsContent = new Table_WingsscrollsContent();
                    ReadValues(_table_WingsscrollsContent, _valuesList, _keysList, valuesList);
					TableManager.AddWingsscrollsContent(_table_WingsscrollsContent);
			    }
			}
		}
	}
}
