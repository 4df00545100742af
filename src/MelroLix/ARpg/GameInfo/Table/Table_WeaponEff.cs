/*
 * Loads the weapon effect table, building a Table_WeaponEff per data row. Each one is passed to
 * TableManager.addWeaponEff2ModelInfo, keyed by its id through GetRealtion. The first row of at
 * least three cells, seen while _valuesList is empty, sets up the column mapping, and each later
 * full row is filled by ReadValues. Short rows with relation text go to _relationTable.
 */
using System;
using System.IO;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_WeaponEff : TableContent
    {
        public int id;
        public int grade;
        public string effname;

        public static string _relationKeys = null;
        static Dictionary<string, string> _keysList = new Dictionary<string, string>();//数据键键值对 
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();//数据的缓存
        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();//声明归属键的缓存

        /// <summary>
        /// The bindeff key fills effname. A second call in the same process throws, because
        /// _keysList is never cleared and Dictionary.Add rejects repeated keys.
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("id", "id");
            _keysList.Add("grade", "grade");
            _keysList.Add("bindeff", "effname");

        }

        public static bool LoadTable(string text, Action<object> callBack)
        {
            // callBack is passed straight to ReaderPList; this class adds no completion step of
            // its own.
            if (false == TableManager.ReaderPList(text, SerializableTable, callBack))

                throw TableException.ErrorReader("Load File{0} Fail!!!",
                    "Table_WeaponEff Read Error");


            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            if (valuesList.Length < 3)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;
                }
                else
                {
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
                        "Table_WeaponEff Length Error",
                        valuesList.Length,
                        3);
                }
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                var val = new Table_WeaponEff();
                ReadValues(val, _valuesList, _keysList, valuesList);

                TableManager.addWeaponEff2ModelInfo(GetRealtion(val), val);
            }
            return;
        }

        /// <summary>
        /// The registration key is the row's id, and in this class it is chosen only here.
        /// </summary>
        static int GetRealtion(Table_WeaponEff node)
        {
            return node.id;
        }

    }
}
