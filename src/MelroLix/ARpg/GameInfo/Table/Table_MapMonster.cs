/*
 * Loads the map monster table and registers each row's Table_MapMonster under its map_id with
 * TableManager.AddMapMonster. The first full row sets up the column mapping, and later ones are
 * filled by ReadValues. Short rows with relation text go to _relationTable through
 * SetRelationTable. When ReaderPList reports completion through callBack, ReadRealtionTable is run
 * on the collected _relationTable with a completion handler that does nothing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_MapMonster : TableContent
    {
        public int id;			 
        public int map_id;
        public int x;
        public int y;
        public int monster_id;
        public int monster_sign_small_map;
        public int monsterLevel;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();//数据键键值对
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();//数据的缓存
        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
        public static void InitKeyValue()
        {
            _keysList.Add("id", "id");
            _keysList.Add("map_id", "map_id");
            _keysList.Add("x", "x");
            _keysList.Add("y", "y");
            _keysList.Add("monster_id", "monster_id");
            _keysList.Add("monster_sign_small_map", "monster_sign_small_map");
            // The table key monster_level fills the field monsterLevel; the other keys match their
            // field names.
            _keysList.Add("monster_level", "monsterLevel");
        }
        
        public static bool LoadTable(string text)
        {
            // This is the completion handler for the relation read. It is empty, so nothing waits
            // on that step.
            Action<object> relLoadOver = delegate(object obj) { 
            };

            Action<object> callBack = delegate (object obj)
            {
                // Reads relations from the _relationTable that SerializableTable fills from short
                // rows.
                ReadRealtionTable(_relationTable, relLoadOver);
            };

            if (false == TableManager.ReaderPList(text,
                SerializableTable, callBack))
                throw TableException.ErrorReader("Load File{0} Fail!!!","Table_MapMonster Read Error");
            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // A row needs at least six cells to count as data.
            if (valuesList.Length < 6)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;
                }
                else
                {
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", 
                        "Table_MapMonster Length Error", 
                        valuesList.Length,
                        14);
                }
            }
            if(_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                var val = new Table_MapMonster();
                ReadValues(val, _valuesList, _keysList, valuesList);

                // Rows are keyed by map_id rather than id, so monsters on the same map are all
                // passed with the same key.
                TableManager.AddMapMonster(val.map_id, val);

            }
            return;
        }
    }
}
