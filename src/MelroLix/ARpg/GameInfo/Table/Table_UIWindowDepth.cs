/*
 * Loads UI window depth entries. LoadTable passes the text and SerializableTable to
 * TableManager.ReaderPList and throws a TableException if the reader fails. A value list of two or
 * more that arrives while _valuesList is empty goes to SetValuesList. After that, each such list
 * becomes a Table_UIWindowDepth, filled by ReadValues and handed to TableManager.AddUIWindowDepth
 * without a key. Shorter lists are dropped when they carry relation text and are an error
 * otherwise.
 */
using System;
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
	[Serializable]
	public class Table_UIWindowDepth : TableContent
    {
        public int depth;
        public string windowStr;
        public int renderQ;
        public int startingRenderQueue; // 面板起始渲染队列 

        private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

		/// <summary>
		/// Fills the map with Dictionary.Add, so a second call throws ArgumentException on the
		/// duplicate keys; it is called only from the branch taken while _valuesList is empty.
		/// </summary>
		public static void InitKeyValue()
		{
            _keysList.Add("depth", "depth");
            _keysList.Add("windowStr", "windowStr");
            _keysList.Add("renderQ", "renderQ");
            _keysList.Add("startingRenderQueue", "startingRenderQueue");
		}
		
		public static bool LoadTable(string text)
        {
			if (!TableManager.ReaderPList(text, SerializableTable))
			{
				throw TableException.ErrorReader("Load File{0} Fail!!!", "UIWindow Depth Read Error");
			}
			return true;
        }

		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			if (valuesList.Length < 2)
			{
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
				throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "UIWindow Depth Length Error", valuesList.Length, 2);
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
			        Table_UIWindowDepth _table_UIWindowDepth = new Table_UIWindowDepth();
			        ReadValues(_table_UIWindowDepth, _valuesList, _keysList, valuesList);
			        TableManager.AddUIWindowDepth(_table_UIWindowDepth);
			    }
			}
		}
	}
}
