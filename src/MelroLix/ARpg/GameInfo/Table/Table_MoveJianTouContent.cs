/*
 * Turns a text table of per-map model placements into Table_MoveJianTouContent records held by
 * TableManager. LoadTable hands the text to TableManager.ReaderPList with SerializableTable as the
 * per-row callback. While _valuesList is empty, a full row only sets up the key maps and
 * _valuesList and yields no record; each later full row becomes one record. The static
 * dictionaries are shared by all calls, so that first row has to come before the data rows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 剑头移动配置表
    /// </summary>

    public class Table_MoveJianTouContent : TableContent
    {
        public int mMapID;
        public int mModelId;
        public int posx;
        public int posz;
        public string mapName = string.Empty;
        /// <summary>
        /// Scale and rotation start at 1, not 0; obj has no entry in _keysList.
        /// </summary>
        public int scax = 1;
        public int scay = 1;
        public int scaz = 1;
        public int rotation = 1; 
        public GameObject obj;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

        public static void InitKeyValue()
        {
            // Each pair maps a column key to the field it fills; only mapname differs, feeding
            // mapName. Dictionary.Add throws on a repeated key, so this must run only once.
            _keysList.Add("mMapID", "mMapID");
            _keysList.Add("mModelId", "mModelId");
            _keysList.Add("posx", "posx");
            _keysList.Add("posz", "posz");
            _keysList.Add("scax", "scax");
            _keysList.Add("scay", "scay");
            _keysList.Add("scaz", "scaz");
            _keysList.Add("rotation", "rotation");
            _keysList.Add("mapname", "mapName");
        }

        /// <summary>
        /// A failed read throws instead of returning false, so the method only ever returns true.
        /// </summary>
        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_MoveJianTouContent Read Error");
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

            // Rows shorter than 9 values are not records: a non-empty relationTable is stored in
            // _relationTable, otherwise the load fails. The check is a minimum, so longer rows
            // pass.
            if (valuesList.Length < 9)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;                                   
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_MoveJianTouContent Length Error", valuesList.Length, 9);
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                Table_MoveJianTouContent table = new Table_MoveJianTouContent();
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddMoveJianTouConfig(table);
            }
        }
    }
}
