/*
 * Loads a four-column table (id, name, file, skip) into Table_MovieGoToContent records and
 * registers each with TableManager.AddMovieGoToConfig. The flow matches the other tables:
 * ReaderPList calls SerializableTable once per row. The first full row only prepares the static
 * key maps and _valuesList, and each later row becomes one record.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 剧情快速跳转表
    /// </summary>

    public  class Table_MovieGoToContent : TableContent
    {
        public  int id;
        public  string name;
        public  string file;
        public  int skip;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

        public static void InitKeyValue()
        {
            // Column keys match the field names one to one; Add throws if this runs a second time.
            _keysList.Add("id", "id");
            _keysList.Add("name", "name");
            _keysList.Add("file", "file");
            _keysList.Add("skip", "skip");
        }

        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_MovieGoToContent Read Error");
            }

            return true;

        }

        /// <summary>
        /// 解析方法
        /// </summary>
        /// <param name="valuesList"></param>
        /// <param name="relationTable"></param>
        public static void SerializableTable(string[] valuesList, string relationTable)
        {

            // A row under 4 values is treated as relation text if relationTable is non-empty.
            // Otherwise it is an error whose message reports the actual and expected counts.
            if (valuesList.Length < 4)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;                                   
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_MovieGoToContent Length Error", valuesList.Length, 4);
            }
            // An empty _valuesList marks the layout row, so no record is built from that row.
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                Table_MovieGoToContent table = new Table_MovieGoToContent();
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddMovieGoToConfig(table);
            }
        }
    }
}
