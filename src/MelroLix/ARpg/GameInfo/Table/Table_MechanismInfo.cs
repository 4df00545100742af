/*
 * Loads the mechanism table, building one Table_MechanismInfo per data row and registering it with
 * TableManager.AddMechanismList under its id. The first row of at least ten cells, arriving while
 * _valuesList is empty, goes to InitKeyValue and SetValuesList to set up the column mapping. Each
 * later full row is filled by ReadValues. No completion callback is passed to ReaderPList, and
 * short rows with relation text are only stored in _relationTable.
 */
using System;
using System.IO;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.GameInfo.Table
{
    [Serializable]
    public class Table_MechanismInfo : TableContent
    {
        public int controlType;
        public int actionType;
        public int definiteType;
        public int collisionType;
        public int flushType;
        public int hurt;
        public int state;
        public int body;
        public string name;
        public int id;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();//数据的缓存
        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
        /// <summary>
        /// Keys use underscores while fields use camel case; for example, control_type fills
        /// controlType. _keysList is never cleared here and Dictionary.Add throws on a repeated
        /// key, so a second call in the same process throws.
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("control_type", "controlType");
            _keysList.Add("action_type", "actionType");
            _keysList.Add("definite_type", "definiteType");
            _keysList.Add("collision_type", "collisionType");
            _keysList.Add("flush_type", "flushType");
            _keysList.Add("hurt", "hurt");
            _keysList.Add("state", "state");
            _keysList.Add("body", "body");
            _keysList.Add("name", "name");
            _keysList.Add("id", "id");
            
        }
        public static bool LoadTable(string text)
        {
            // A false result from ReaderPList becomes an exception, so callers only ever see true.
            if (false == TableManager.ReaderPList(text, SerializableTable))
                throw TableException.ErrorReader("Load File{0} Fail!!!","Table_BeautyContent Read Error");
            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            if (valuesList.Length < 10)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;
                }
                else
                {
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", 
                        "Table_BeautyContent Length Error", 
                        valuesList.Length,
                        13);
                }
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                var val = new Table_MechanismInfo();
                ReadValues(val, _valuesList, _keysList, valuesList);

                // Rows that share an id are all passed to AddMechanismList with the same key.
                TableManager.AddMechanismList(val.id, val);

            }
            return;
        }
    }
}
