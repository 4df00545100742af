/*
 * Reads a jump-parameter table row by row into Table_JumpPartInfo objects and hands each to
 * TableManager.addJump2ModelInfo, keyed by its id. LoadTable passes SerializableTable to
 * TableManager.ReaderPList as the row handler. The first full row seen while _valuesList is empty
 * does not become an object: it goes to InitKeyValue and SetValuesList to set up the column
 * mapping. Every later full row is filled by ReadValues using _keysList and _valuesList, and short
 * rows carrying relation text are kept in _relationTable.
 */
using System;
using System.IO;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_JumpPartInfo : TableContent
    {
        public int id;
        public float fJumpSpeed = 10.0f;
        public float fAddJumpSpeed = 5.0f;
        public float bper = 0.0f;
        public float eper = 0.5f;

        public static string _relationKeys = null;
        static Dictionary<string, string> _keysList = new Dictionary<string, string>();//数据键键值对 
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();//数据的缓存
        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();//声明归属键的缓存

        /// <summary>
        /// Maps table keys to field names, so "aspeed" fills fAddJumpSpeed and "speed" fills
        /// fJumpSpeed. Nothing here clears _keysList, and Dictionary.Add throws on a repeated key,
        /// so a second call in the same process throws.
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("id", "id");
            _keysList.Add("bper", "bper");
            _keysList.Add("eper", "eper");
            _keysList.Add("aspeed", "fAddJumpSpeed");
            _keysList.Add("speed", "fJumpSpeed");
            
            
        }

        public static bool LoadTable(string text,Action<object> callBack)
        {
            // A false result from ReaderPList ends in an exception, so LoadTable never returns
            // false.
            if (false == TableManager.ReaderPList(text, SerializableTable, callBack))

                throw TableException.ErrorReader("Load File{0} Fail!!!",
                    "Table_JumpPartInfo Read Error");


            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // A row with fewer than five cells is not data. With relation text it is recorded;
            // without it the load is aborted.
            if (valuesList.Length < 5)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;
                }
                else
                {
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", 
                        "Table_JumpPartInfo Length Error", 
                        valuesList.Length,
                        5);
                }
            }
            if(_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                var val = new Table_JumpPartInfo();
                ReadValues(val, _valuesList, _keysList, valuesList);

                TableManager.addJump2ModelInfo(GetRealtion(val),val); 
            }
            return;
        }

        static int GetRealtion(Table_JumpPartInfo node)
        {
            return node.id;
        }

    }
}
