/*
 * Loads the soul-fight pool table, turning each data row into a Table_SoulFightPools registered
 * with TableManager under its sfId. TableManager.ReaderPList feeds rows to SerializableTable,
 * which takes the first full row as the header that fixes column order. Each later row is read
 * through that order. Relation rows are ignored, and the caller's callback is passed straight to
 * ReaderPList.
 */
using System;
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_SoulFightPools : TableContent
    {
        /// <summary>
        /// Maps each column name to the member it fills, one to one here. It is filled once, when
        /// the header row arrives.
        /// </summary>
        private static Dictionary<string, string> _keysList = new Dictionary<string, string>();

        /// <summary>
        /// 保留表字段顺序和文件一至
        /// </summary>
        private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();



        ///<summary>
        ///ID
        ///</summary>
        public int sfId;

        ///<summary>
        ///冷却时间
        ///</summary>
        public int coolingTime;

        ///<summary>
        ///所需斗气值
        ///</summary>
        public int requiredDouqi;

        ///<summary>
        ///属性加成类型
        ///</summary>
        public int propType;

        ///<summary>
        ///点亮属性值
        ///</summary>
        public int propValue;

        ///<summary>
        ///最大等级
        ///</summary>
        public int maxLevel;

        ///<summary>
        ///所属分池
        ///</summary>
        public int poolId;

        public static string _relationKeys;

        /// <summary>
        /// 加载表数据前，初始化key值，以表的列名为key
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("sfId", "sfId");
            _keysList.Add("coolingTime", "coolingTime");
            _keysList.Add("requiredDouqi", "requiredDouqi");
            _keysList.Add("propType", "propType");
            _keysList.Add("propValue", "propValue");
            _keysList.Add("maxLevel", "maxLevel");
            _keysList.Add("poolId", "poolId");

        }

        public static bool LoadTable(string text, Action<object> callBack)
        {
            // Any failure reported by ReaderPList becomes a TableException, so the method returns
            // true or throws, never false.
            if (!TableManager.ReaderPList(text, SerializableTable, callBack)) throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_SoulFightPools Read Error");
            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // Seven columns are expected. A shorter row with relation text is skipped; one without
            // throws, reporting the actual and expected sizes.
            if (valuesList.Length < 7)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_SoulFightPools Length Error", valuesList.Length, 7);
            }
            // The header row only fills the key and column maps and produces no record.
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
                return;
            }
            Table_SoulFightPools node = new Table_SoulFightPools();
            ReadValues(node, _valuesList, _keysList, valuesList);
            // Registered under sfId.
            TableManager.AddSoulSoulFightPools(GetRealtion(node), node);

        }

        private static int GetRealtion(Table_SoulFightPools node)
        {
            return node.sfId;
        }
    }
}
