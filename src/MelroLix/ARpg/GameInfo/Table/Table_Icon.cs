/*
 * Reads the icon table the same way as the other tables: ReaderPList calls SerializableTable for
 * each row, the first full row fills the static header map, and every later row becomes a
 * Table_Icon stored through TableManager.AddIconContent.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 图标表：icon id, the sprite path "atlasPath\atlasName\sprite.png" and an optional hex RGB
    /// tint (empty for white).
    /// </summary>
    public class Table_Icon : TableContent
    {
        public int id;
        public string url;
        public string icolor;

        /// <summary>
        /// Column name to field name; all three columns fill fields of the same name.
        /// </summary>
        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        /// <summary>
        /// Called once, with the header row; a second call would throw, since Dictionary.Add
        /// rejects a key that is already present.
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("id", "id");
            _keysList.Add("url", "url");
            _keysList.Add("icolor", "icolor");
        }

        public static bool LoadTable(string text)
        {
            // A false result from the reader is turned into a TableException, so callers only ever
            // see true.
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_Icon Read Error");
            }
            return true;
        }

        /// <summary>
        /// 解析方法
        /// </summary>
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // The first full row is the header; a short row with relation text is skipped.
            if (valuesList.Length < 3)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_Icon Length Error", valuesList.Length, 3);
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                Table_Icon table = new Table_Icon();
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddIconContent(table);
            }
        }
    }
}
