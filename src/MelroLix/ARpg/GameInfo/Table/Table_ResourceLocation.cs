/*
 * Loads a table of resources with an id, a name, a numeric version, a url and a local name into
 * Table_ResourceLocation records registered through TableManager.AddResourceLocation. LoadTable
 * forwards an optional callBack to ReaderPList alongside SerializableTable, which handles each
 * row. The first full row builds the column layout, and later full rows become records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.GameInfo.Table
{
    [Serializable]
    public class Table_ResourceLocation : TableContent
    {
        public int id;
        public string name;
        public float version;
        public string url;
        public string local;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        public static void InitKeyValue()
        {
            _keysList.Add("url", "url");
            _keysList.Add("version", "version");
            _keysList.Add("name", "name");
            _keysList.Add("id", "id");
            // The tname column fills local; the other keys match their fields.
            _keysList.Add("tname", "local");
        }

        /// <summary>
        /// callBack defaults to null and is passed unchanged to ReaderPList; a failed read throws
        /// instead of returning false.
        /// </summary>
        public static bool LoadTable(string text, Action<object> callBack = null)
        {
            if (TableManager.ReaderPList(text, SerializableTable, callBack) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Resource Location Read Error");
            }

            return true;
        }

        /// <summary>
        /// 解析方法
        /// </summary>
        /// <param name="valuesList"></param>
        /// <param name="relationTable"></param>
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            
            // For rows under 5 values, relation text is ignored because this table keeps none;
            // anything else throws.
            if (valuesList.Length < 5)
            {
                if(!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Resource Location Error", valuesList.Length, 5);
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                Table_ResourceLocation table = new Table_ResourceLocation();
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddResourceLocation(table);
            }
        }
    }
}
