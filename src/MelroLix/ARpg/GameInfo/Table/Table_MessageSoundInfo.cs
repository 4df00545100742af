/*
 * Loads the message-to-sound table from text. TableManager.ReaderPList hands each parsed row to
 * SerializableTable. That method treats the first full row as the column header and turns each
 * later row into a Table_MessageSoundInfo added to TableManager. The static key and column-order
 * maps persist between rows, so the header must arrive before any data row.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 声音表
    /// </summary>
    public class Table_MessageSoundInfo : TableContent
    {
        /// <summary>
        /// Maps each table column name to the member that receives it. InitKeyValue fills it once,
        /// and a second fill would throw because Dictionary.Add rejects repeated keys.
        /// </summary>
        private static Dictionary<string, string> _keysList = new Dictionary<string, string>();

        /// <summary>
        /// 保留表字段顺序和文件一至
        /// </summary>
        private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();



        public int messageid;

        public int soundid;

        public static string _relationKeys;

        /// <summary>
        /// 加载表数据前，初始化key值，以表的列名为key
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("messageid", "messageid");
            _keysList.Add("soundid", "soundid");

        }

        public static bool LoadTable(string text)
        {
            if (!TableManager.ReaderPList(text, SerializableTable)) throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_SoundListInfo Read Error");
            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // Rows with fewer than the two columns are skipped when they carry relation text and
            // rejected with an exception otherwise.
            if (valuesList.Length < 2)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_MessageSoundInfo Length Error", valuesList.Length, 2);
            }
            // An empty column-order map means this is the header row: it sets up the keys and
            // column order and yields no record.
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
                return;
            }
            Table_MessageSoundInfo node = new Table_MessageSoundInfo();
            ReadValues(node, _valuesList, _keysList, valuesList);
            TableManager.AddMessageSoundInfoList(node);

        }


        private static int GetRealtion(Table_SkillLevelDesct node)
        {
            return node.id;
        }
    }
}
