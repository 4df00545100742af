/*
 * Loads soul-fight nodes, each with a list of levels that a second table fills in.
 * SerializableTable reads the header, then turns data rows into nodes. It registers each node with
 * TableManager under its sfId and also indexes it by nodeId in a static lookup. Relation rows are
 * collected into _relationTable, and the action handed to ReaderPList reads them and passes the
 * caller's callback on. Table_SoulFightNodeLevels attaches its rows through
 * AddSoulSoulFightNodeLevels, so this table must be loaded first. ClearTemData then empties the
 * lookup, leaving levels reachable only through each node's levellist.
 */
using System;
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_SoulFightNode : TableContent
    {
        private static Dictionary<string, string> _keysList = new Dictionary<string, string>();

        /// <summary>
        /// 保留表字段顺序和文件一至
        /// </summary>
        private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

        /// <summary>
        /// Load-time lookup from nodeId to node. A later row with the same nodeId replaces the
        /// earlier entry, so only the latest node with that id receives levels.
        /// </summary>
        private static Dictionary<int, Table_SoulFightNode> TabSoulFightNode = new Dictionary<int, Table_SoulFightNode>();



        public int sfId;

        public int nodeId;

        ///<summary>
        ///名称
        ///</summary>
        public string name;

        public string props;

        public int orderNum;

        public static string _relationKeys;

        public List<Table_SoulFightNodeLevels> levellist = new List<Table_SoulFightNodeLevels>();

        /// <summary>
        /// Linear search returning the first level with the given levelId, or null when none
        /// matches.
        /// </summary>
        public Table_SoulFightNodeLevels GetNodeLevelByLevelId(int id)
        {
            for (int i = 0; i < levellist.Count; i++)
            {
                Table_SoulFightNodeLevels level = levellist[i];
                if (level.levelId == id)
                {
                    return level;
                }
            }
            return null;
        }

        /// <summary>
        /// Position of the first level with the given levelId in levellist, or -1 if none matches.
        /// Levels stay in the order they were added.
        /// </summary>
        public int GetIndexByLevelId(int id)
        {
            for (int i = 0; i < levellist.Count; i++)
            {
                if (levellist[i].levelId == id)
                {
                    return i;
                }
            }
            return -1;
        }

        public void AddLevel(Table_SoulFightNodeLevels level)
        {
            levellist.Add(level);
        }


        /// <summary>
        /// Attaches a level to the node indexed under key. A level whose key is absent from the
        /// lookup, such as one read after ClearTemData, is dropped without error.
        /// </summary>
        public static void AddSoulSoulFightNodeLevels(int key, Table_SoulFightNodeLevels level)
        {
            if (TabSoulFightNode.ContainsKey(key))
            {
                TabSoulFightNode[key].AddLevel(level);
            }
        }
        /// <summary>
        /// 加载完成后,清理临时数据
        /// </summary>
        public static void ClearTemData()
        {
            // Clearing does not touch nodes already registered in TableManager, so their level
            // lists remain.
            if (null != TabSoulFightNode)
                TabSoulFightNode.Clear();
        }

        /// <summary>
        /// 加载表数据前，初始化key值，以表的列名为key
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("sfId", "sfId");
            _keysList.Add("addType", "addType");
            _keysList.Add("orderNum", "orderNum");
            _keysList.Add("name", "name");
            _keysList.Add("nodeId", "nodeId");
            _keysList.Add("props", "props");

        }

        /// <summary>
        /// 修改加载数据的方式：使用lamda表达式，将ReadRealtionTable从之前的加载表数据结束后加载，
        /// 修改为之前的加载表数据结束后与ReadRealtionTable做完之后加载其他后续数据，callback委托
        /// </summary>
        public static bool LoadTable(string text, Action<object> callback)
        {
            // Completion action for the row pass. It reads the collected relation rows and hands
            // the caller's callback to ReadRealtionTable rather than calling it here.
            Action<object> read = obj =>
            {
                TableContent.ReadRealtionTable(_relationTable, callback);
            };
            if (!TableManager.ReaderPList(text, SerializableTable, read)) throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_SoulFightNode Read Error");
            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // Short rows carrying relation text are stored in _relationTable rather than read as
            // nodes.
            if (valuesList.Length < 6)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    TableContent.SetRelationTable(relationTable, ref  _relationTable);
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_SoulFightNode Length Error", valuesList.Length, 6);
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
                return;
            }
            Table_SoulFightNode node = new Table_SoulFightNode();
            ReadValues(node, _valuesList, _keysList, valuesList);
            TableManager.AddSoulFightNode(GetRealtion(node), node);
            // Indexed by nodeId, not by the sfId used for TableManager, because level rows find
            // their node through nodeId.
            if (TabSoulFightNode.ContainsKey(node.nodeId))
            {
                TabSoulFightNode[node.nodeId] = node;
            }
            else
                TabSoulFightNode.Add(node.nodeId, node);


        }


        private static int GetRealtion(Table_SoulFightNode node)
        {
            return node.sfId;
        }
    }
}
