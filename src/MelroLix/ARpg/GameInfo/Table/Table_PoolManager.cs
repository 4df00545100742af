/*
 * Loads a two-column table of type and path pairs into Table_PoolManager records and hands each to
 * TableManager.AddPoolManager. ReaderPList calls SerializableTable per row. The first full row
 * fills _valuesList and the key map, and each later full row becomes one record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.GameInfo.Table
{
    [Serializable]
    public class Table_PoolManager : TableContent
    {
        public int type;
        public string path;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        public static void InitKeyValue()
        {
            _keysList.Add("type", "type");
            _keysList.Add("path", "path");
        }

        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Pool Manager Read Error");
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
            // A row needs both type and path. A one-value row is dropped when relationTable is
            // non-empty and is an error otherwise.
            if (valuesList.Length < 2)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Pool Manager Length Error", valuesList.Length, 2);
            }

            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                // Each data row creates its own instance, filled by ReadValues from the layout in
                // _valuesList.
                Table_PoolManager table = new Table_PoolManager();
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddPoolManager(table);
            }
        }
    }
}
