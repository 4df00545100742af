/*
 * Loads the levels of soul-fight nodes and hangs each one on its parent node instead of
 * registering it with TableManager. SerializableTable reads the header row, then builds one level
 * per data row and passes it to Table_SoulFightNode by its nodeId, so the node table has to be
 * loaded first. When the row pass finishes, the caller's callback runs and the node lookup is
 * cleared. The lookup helpers read skillId as a comma-separated list of numbers.
 */
using System;
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_SoulFightNodeLevels : TableContent
    {
        private static Dictionary<string, string> _keysList = new Dictionary<string, string>();

        /// <summary>
        /// 保留表字段顺序和文件一至
        /// </summary>
        private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();



        ///<summary>
        ///节点id
        ///</summary>
        public int nodeId;

        ///<summary>
        ///技能id
        ///</summary>
        public string skillId;

        ///<summary>
        ///成功概率
        ///</summary>
        public int succRate;

        ///<summary>
        ///加成类型
        ///</summary>
        public string props;

        ///<summary>
        ///需要斗气
        ///</summary>
        public int requiredDouqi;

        ///<summary>
        ///需要时间
        ///</summary>
        public int requiredTime;

        ///<summary>
        ///增加的值
        ///</summary>
        public int addVal;

        ///<summary>
        ///等级
        ///</summary>
        public int levelId;

        public static string _relationKeys;

        /// <summary>
        /// Picks the entry of skillId for a 1-based occupation type. With skillId "101,201,301",
        /// occupationType 2 gives index 1 and returns 201, while 0 or 4 fall outside the list and
        /// return 0. Int32.Parse throws on an entry that is not a number.
        /// </summary>
        public int GetSkillId(int occupationType)
        {
            string[] list = skillId.Split(',');
            int index = occupationType - 1;
            if (index < 0 || index >= list.Length)
            {
                return 0;
            }
            else
            {
                return Int32.Parse(list[index]);
            }
        }

        /// <summary>
        /// Returns this row's levelId when any entry of skillId equals id, else 0. Each entry is
        /// parsed, so a non-numeric entry throws before a later match is reached.
        /// </summary>
        public int GetLevelBySkillId(int id)
        {
            string[] list = skillId.Split(',');
            for (int i = 0; i < list.Length; i++)
            {
                if (Int32.Parse(list[i]) == id)
                {
                    return levelId;
                }
            }
            return 0;
        }

        /// <summary>
        /// 加载表数据前，初始化key值，以表的列名为key
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("nodeId", "nodeId");
            _keysList.Add("skillId", "skillId");
            _keysList.Add("succRate", "succRate");
            _keysList.Add("props", "props");
            _keysList.Add("requiredDouqi", "requiredDouqi");
            _keysList.Add("requiredTime", "requiredTime");
            _keysList.Add("addVal", "addVal");
            _keysList.Add("levelId", "levelId");

        }

        public static bool LoadTable(string text, Action<object> callBack)
        {
            // Runs the caller's callback first and then clears the node lookup, so levels read
            // after this point can no longer reach a node.
            Action<object> read = obj =>
            {
                callBack.Invoke(null);
                Table_SoulFightNode.ClearTemData();
            };
            if (!TableManager.ReaderPList(text, SerializableTable, read)) throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_SoulFightNodeLevels Read Error");
            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // Rows with fewer than the eight level columns are skipped if they carry relation
            // text; otherwise loading fails.
            if (valuesList.Length < 8)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_SoulFightNodeLevels Length Error", valuesList.Length, 8);
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
                return;
            }
            Table_SoulFightNodeLevels node = new Table_SoulFightNodeLevels();
            ReadValues(node, _valuesList, _keysList, valuesList);
            // A level whose nodeId has no node in the lookup is discarded.
            Table_SoulFightNode.AddSoulSoulFightNodeLevels(GetRealtion(node), node);

        }

        private static int GetRealtion(Table_SoulFightNodeLevels node)
        {
            return node.nodeId;
        }
    }
}
