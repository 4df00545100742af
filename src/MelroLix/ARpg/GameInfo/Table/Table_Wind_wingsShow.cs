/*
 * Loads a three-column table (showName, pointsAward, itemNum). LoadTable runs
 * TableManager.ReaderPList with SerializableTable as the callback. The first row fills the static
 * column maps, and each later row becomes an instance passed to TableManager.AddWindwingsShow.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_Wind_wingsShow : TableContent
    {
        public int itemNum;
        public string showName;
        public int pointsAward;
        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        public static string _relationKeys = null;

        public Table_Wind_wingsShow()
        {
        }

        public static void InitKeyValue()
        {
            _keysList.Add("showName", "showName");
            _keysList.Add("pointsAward", "pointsAward");
            _keysList.Add("itemNum", "itemNum");
        }
        /// <summary>
        /// A false result from ReaderPList becomes a thrown TableException, so a normal return is
        /// always true.
        /// </summary>
        public static bool LoadTable(string text)
        {
            if (!TableManager.ReaderPList(text, SerializableTable, null, null))
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", new object[] { "Table_Wind_wingsShow Read Error" });
            }
            return true;
        }
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // A row shorter than the three mapped columns is dropped silently when relationTable
            // is given, and raises an error otherwise.
            if (valuesList.Length < 3)
            {
                if (string.IsNullOrEmpty(relationTable))
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", new object[] { "Table_Wind_wingsShow Length Error", valuesList.Length });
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
                Table_Wind_wingsShow node = new Table_Wind_wingsShow();
                ReadValues(node, _valuesList, _keysList, valuesList);
                TableManager.AddWindwingsShow(node);
            }
        }
    }
}
