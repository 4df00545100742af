/*
 * Loads the map jump table and turns each data row into a JumpPointData registered with
 * TableManager.AddJumpPointInfo. The first row of at least nine cells, arriving while _valuesList
 * is empty, sets up the column mapping through InitKeyValue and SetValuesList. Later rows are read
 * into a temporary Table_MapJumpInfo by ReadValues and then copied field by field. After
 * ReaderPList returns, LoadTable clears all three caches, so another load starts again from a
 * mapping row.
 */
using System;
using System.IO;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_MapJumpInfo : TableContent//地图跳转信息
    {
        public int id;			 
        public int mapid;
        public string jumpName;
        public int startPosX;
        public int startPosZ;
        public int targetPosX;
        public int targetPosZ;
        public int startPosAreaIndex;   //跳转前位置区域索引
        public int targetPosAreaIndex;  //跳转后位置区域索引
        public static string _relationKeys = null;
        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
        public static void InitKeyValue()
        {
            // Clearing first lets InitKeyValue run again on a later load without Dictionary.Add
            // throwing on the keys already present.
            _keysList.Clear();

            _keysList.Add("id", "id");
            _keysList.Add("mapid", "mapid");
            _keysList.Add("jumpName", "jumpName");
            _keysList.Add("startPosX", "startPosX");
            _keysList.Add("startPosZ", "startPosZ");
            _keysList.Add("targetPosX", "targetPosX");
            _keysList.Add("targetPosZ", "targetPosZ");
            _keysList.Add("targetPosAreaIndex", "targetPosAreaIndex");
            _keysList.Add("startPosAreaIndex", "startPosAreaIndex");
        }
        
        public static bool LoadTable(string text, Action<object> callback = null)
        {
            if (false == TableManager.ReaderPList(text, SerializableTable, callback))
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_Wingsscroll Read Error");
            // The choice of mapping row depends on _valuesList being empty, so resetting the
            // caches here makes the next call treat its first full row as the mapping row again.
            _keysList.Clear();
            _valuesList.Clear();
            _relationTable.Clear();
            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            if (valuesList.Length < 9)
            {
                // Short rows with relation text are dropped; this table keeps nothing in
                // _relationTable.
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                else
                {
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", 
                        "Table_Wingsscroll Length Error", 
                        valuesList.Length,
                        9);
                }
            }
            if(_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                var val = new Table_MapJumpInfo();
                ReadValues(val, _valuesList, _keysList, valuesList);
                
                // Only the map, name, position and area fields are copied. The id read by
                // ReadValues is not passed on.
                TableManager.AddJumpPointInfo(new JumpPointData() 
                { 
                    mapId = val.mapid, 
                    jumpName = val.jumpName, 
                    startPosX = val.startPosX, 
                    startPosZ = val.startPosZ, 
                    targetPosX = val.targetPosX, 
                    targetPosZ = val.targetPosZ,
                    startPosAreaIndex = val.startPosAreaIndex,
                    targetPosAreaIndex = val.targetPosAreaIndex,
                });
            }
            return;
        }
    }
}
