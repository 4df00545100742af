/*
 * Loads transfer-point entries and registers each with TableManager under its id. LoadTable passes
 * the text and SerializableTable to TableManager.ReaderPList, throwing a TableException if the
 * reader fails. A value list of seven or more that arrives while _valuesList is empty goes to
 * SetValuesList. Once _valuesList holds entries, each such list becomes a new
 * Table_TransPointContent, filled by ReadValues through the column map built in InitKeyValue.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
	public class Table_TransPointContent : TableContent
    {
        public int id;
        public int posx;
        public int posz;
        public int mMapId;
        public int tarx;
        public int tarz;
        public int tarMapID;

		public static string _relationKeys;

        /// <summary>
        /// Maps table column names to field names; for example, the srcx column fills posx and the
        /// dsty column fills tarz.
        /// </summary>
        private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

		public static void InitKeyValue()
		{
            _keysList.Add("id", "id");
            _keysList.Add("srcmapid", "mMapId");
            _keysList.Add("srcx", "posx");
            _keysList.Add("srcy", "posz");
            _keysList.Add("dstmapid", "tarMapID");
            _keysList.Add("dstx", "tarx");
            _keysList.Add("dsty", "tarz");
		}
		
		public static bool LoadTable(string text)
        {
			if (!TableManager.ReaderPList(text, SerializableTable))
			{
				throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_Wingsscroll Read Error");
			}
			return true;
        }

		public static void SerializableTable(string[] valuesList,string relationTable)
		{
			// Value lists shorter than seven are dropped if they carry relation text, and raise a
			// TableException if they do not.
			if (valuesList.Length < 7)
			{
                if(!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }

				throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_Wingsscroll Length Error", valuesList.Length, 7);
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
			        Table_TransPointContent table_TranPointContent = new Table_TransPointContent();
                    ReadValues(table_TranPointContent, _valuesList, _keysList, valuesList);
                    TableManager.AddTransPoint(table_TranPointContent.id, table_TranPointContent);
			    }
			}
		}
	}
}
