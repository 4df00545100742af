/*
 * Reads the loop-task case table into Table_LoopTaskInfo rows: SerializableTable, called by
 * ReaderPList for each row, keeps the first full row as the header in the static maps and turns
 * each later row into a new instance stored through TableManager.AddLoopTaskInfo.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 环任务案件表：one case with its title, place, reporter and the two texts of the case file
    /// and the first letter.
    /// </summary>
    public class Table_LoopTaskInfo : TableContent
    {
        public int id;
        public string title;
        public string place;
        public string reporter;
        public string caseDes;
        public string caseDes2;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        /// <summary>
        /// Once filled, every following full row is read as data rather than as a header.
        /// </summary>
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        public static void InitKeyValue()
        {
            _keysList.Add("id", "id");
            _keysList.Add("title", "title");
            _keysList.Add("place", "place");
            _keysList.Add("reporter", "reporter");
            _keysList.Add("caseDes", "caseDes");
            _keysList.Add("caseDes2", "caseDes2");
        }

        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                // LoadTable either returns true or throws, so its result carries nothing beyond
                // success.
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_LoopTaskInfo Read Error");
            }
            return true;
        }

        /// <summary>
        /// 解析方法
        /// </summary>
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // Six columns are required, one per field; a shorter row is skipped only when
            // relationTable has text, and otherwise it throws.
            if (valuesList.Length < 6)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_LoopTaskInfo Length Error", valuesList.Length, 6);
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                Table_LoopTaskInfo table = new Table_LoopTaskInfo();
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddLoopTaskInfo(table);
            }
        }
    }
}
