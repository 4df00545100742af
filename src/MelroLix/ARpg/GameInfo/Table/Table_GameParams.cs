/*
 * Parses the game-params table. The first row read fills the static column map. Every later row
 * becomes a key/value pair that is passed to TableManager.AddGameParamsToDic. The maps are static,
 * so the header is mapped only once per process.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 游戏参数表：one named value per row (see GameParamsManager for the names), kept as text in
    /// TableManager and read with GetGameParamsByKey.
    /// </summary>
    public class Table_GameParams : TableContent
    {
        public string key;
        public string value;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        public static void InitKeyValue()
        {
            _keysList.Add("key", "key");
            _keysList.Add("value", "value");
        }

        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                // A false result from ReaderPList becomes an exception, so LoadTable returns only
                // true.
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_GameParams Read Error");
            }
            return true;
        }

        /// <summary>
        /// 解析方法
        /// </summary>
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // A row with fewer than two cells is skipped when relationTable is set; otherwise it
            // fails the whole load.
            if (valuesList.Length < 2)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_GameParams Length Error", valuesList.Length, 2);
            }
            // An empty _valuesList means no header has been seen yet, so this row is treated as
            // the header.
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                Table_GameParams table = new Table_GameParams();
                // ReadValues fills table.key and table.value through the two column maps.
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddGameParamsToDic(table.key, table.value);
            }
        }
    }
}
