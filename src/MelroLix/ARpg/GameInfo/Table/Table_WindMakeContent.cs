/*
 * Defines one row type of a loaded table and the static routine that fills it. LoadTable passes
 * the text to TableManager.ReaderPList with SerializableTable as the callback. The first row
 * passed in sets up the column maps, and each later row becomes a new instance handed to
 * TableManager.AddWindMake. Both maps are static, so every load of this table shares them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_WindMakeContent : TableContent
    {

        /// <summary>
    /// name : key
    /// </summary>
        public string name;
        public string props;
        public int succeedRate;
        public int luckPoints;
        public string costItems;
        public int modelId;

        /// <summary>
    /// id : key
    /// </summary>
        public int id;
        public string propPerPoint;
        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        public static string _relationKeys = null;

        public Table_WindMakeContent()
        {
        }

        public static void InitKeyValue()
        {
            // Key and value are both the column name, and they match this class's field names.
            // Dictionary.Add throws on a repeated key, so this must run only once, which the
            // empty-_valuesList check in SerializableTable provides.
            _keysList.Add("name", "name");
            _keysList.Add("props", "props");
            _keysList.Add("succeedRate", "succeedRate");
            _keysList.Add("luckPoints", "luckPoints");
            _keysList.Add("costItems", "costItems");
            _keysList.Add("modelId", "modelId");
            _keysList.Add("id", "id");
            _keysList.Add("propPerPoint", "propPerPoint");
        }
        public static bool LoadTable(string text)
        {
            if (!TableManager.ReaderPList(text, SerializableTable, null, null))
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", new object[] { "Table_WindMakeContent Read Error" });
            }
            return true;
        }
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // 8 is the number of columns listed in InitKeyValue. A shorter row throws when
            // relationTable is null or empty and is skipped otherwise; for example, a 7-field row
            // with no relation table reports 7 against 8.
            if (valuesList.Length < 8)
            {
                if (string.IsNullOrEmpty(relationTable))
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", new object[] { "Table_WindMakeContent Length Error", valuesList.Length, 8 });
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
                Table_WindMakeContent node = new Table_WindMakeContent();
                ReadValues(node, _valuesList, _keysList, valuesList);
                TableManager.AddWindMake(node);
            }
        }
    }
}
