/*
 * Reads the loading tips table: ReaderPList calls SerializableTable for each row, the first row of
 * at least four columns becomes the static header map, and every later one is read into a new
 * Table_LoadingTxt and passed to TableManager.AddLoadingTxt.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 加载界面提示文字，each shown to players whose level lies in lvmin..lvmax.
    /// </summary>
    public class Table_LoadingTxt : TableContent
    {
        public int id;
        public int lvmin;
        public int lvmax;
        public string content;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        public static void InitKeyValue()
        {
            _keysList.Add("id", "id");
            _keysList.Add("lvmin", "lvmin");
            _keysList.Add("lvmax", "lvmax");
            _keysList.Add("content", "content");
        }

        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_LoadingTxt Read Error");
            }
            return true;
        }

        /// <summary>
        /// 解析方法
        /// </summary>
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // Four is the count of columns in InitKeyValue; a shorter row is dropped when it
            // carries relation text and throws otherwise.
            if (valuesList.Length < 4)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_LoadingTxt Length Error", valuesList.Length, 4);
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                // One instance per data row; ReadValues matches the row's values to fields through
                // the header and _keysList.
                Table_LoadingTxt table = new Table_LoadingTxt();
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddLoadingTxt(table);
            }
        }
    }
}
