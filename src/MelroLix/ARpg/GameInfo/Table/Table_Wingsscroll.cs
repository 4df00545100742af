/*
 * Loads a table of wing scroll levels, with costs, proficiency gains and added properties per
 * level, and registers each row under an integer key. LoadTable passes an optional callback to
 * TableManager.ReaderPList along with SerializableTable. The first row given to SerializableTable
 * fills the static column maps. Each later row is read into a new instance and stored with
 * TableManager.AddWingsscroll, using the key from GetRealtion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_Wingsscroll : TableContent
    {
        /// <summary>
    /// _id : key
    /// </summary>
        public int scrollLevel;

        /// <summary>
    /// proficiencyLevel : key
    /// </summary>
        public int proficiencyLevel;
        /// <summary>
        /// 消耗斗气
        /// </summary>
        public int consumeDouqi;
        /// <summary>
        /// 消耗金币
        /// </summary>
        public int consumeMoney;
        /// <summary>
        /// 所需物品数量
        /// </summary>
        public int consumeItemNum;
        /// <summary>
        /// 提升羽翼熟练度
        /// </summary>
        public int levelupProficiency;
        /// <summary>
        /// 增加羽翼熟练度
        /// </summary>
        public int addProficiency;
        /// <summary>
        /// 增加的属性值
        /// </summary>
        public string addProp;
        /// <summary>
        /// upCond is kept as a raw string; this class does not parse it.
        /// </summary>
        public string upCond;
        /// <summary>
        /// 名称
        /// </summary>
        public string name;
        /// <summary>
        /// 实物名称
        /// </summary>
        public string pname;
        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        public static string _relationKeys = null;

        public Table_Wingsscroll()
        {
        }

        public static void InitKeyValue()
        {
            _keysList.Add("scrollLevel", "scrollLevel");
            _keysList.Add("addProp", "addProp");
            _keysList.Add("addProficiency", "addProficiency");
            _keysList.Add("levelupProficiency", "levelupProficiency");
            _keysList.Add("consumeDouqi", "consumeDouqi");
            _keysList.Add("consumeMoney", "consumeMoney");
            _keysList.Add("proficiencyLevel", "proficiencyLevel");
            _keysList.Add("name", "name");
            _keysList.Add("pname", "pname");
            _keysList.Add("upCond", "upCond");
            _keysList.Add("consumeItemNum", "consumeItemNum");
        }
        /// <summary>
        /// callBack is passed through untouched; when it runs, and with what argument, is decided
        /// by ReaderPList.
        /// </summary>
        public static bool LoadTable(string text, Action<object> callBack)
        {
            if (!TableManager.ReaderPList(text, SerializableTable, callBack, null))
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", new object[] { "Table_Wingsscroll Read Error" });
            }
            return true;
        }
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // 11 matches the eleven columns in InitKeyValue. A null or empty relationTable decides
            // between throwing and skipping the short row.
            if (valuesList.Length < 11)
            {
                if (string.IsNullOrEmpty(relationTable))
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", new object[] { "Table_Wingsscroll Length Error", valuesList.Length });
                else
                    return;
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                // Rows are keyed by scrollLevel alone. Two rows with the same scrollLevel reach
                // AddWingsscroll with the same key even if their proficiencyLevel differs.
                Table_Wingsscroll node = new Table_Wingsscroll();
                ReadValues(node, _valuesList, _keysList, valuesList);
                TableManager.AddWingsscroll(GetRealtion(node), node);
            }
        }
        /// <summary>
        /// Returns scrollLevel unchanged; for example, a row with scrollLevel 3 is stored under key
        /// 3.
        /// </summary>
        static int GetRealtion(Table_Wingsscroll node)
        {
            int nKey = node.scrollLevel;
            return nKey;
        }
    }
}
