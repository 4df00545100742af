/*
 * Loads a table of map-placed entries with a name and a radius into Table_MovieListContent records
 * and hands each to TableManager.AddMovieListConfig. ReaderPList drives SerializableTable once per
 * row. The first full row sets up _keysList and _valuesList without producing a record, and every
 * later full row is read into a new instance. Short rows carrying relation text go to
 * _relationTable instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 电影配置表
    /// </summary>

    public  class Table_MovieListContent : TableContent
    {
        public string name = string.Empty;
        public int mMapID;
        public int mModelId;
        public int posx;
        public int posz;
        public string mapName = string.Empty;
        /// <summary>
        /// radius starts at 1 rather than 0; obj has no column key, so this parse leaves it null.
        /// </summary>
        public int radius = 1; 
        public GameObject obj;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

        public static void InitKeyValue()
        {
            _keysList.Add("mMapID", "mMapID");
            _keysList.Add("mModelId", "mModelId");
            _keysList.Add("posx", "posx");
            _keysList.Add("posz", "posz");
            _keysList.Add("radius", "radius");
            _keysList.Add("name", "name");
            // The mapname column fills mapName; every other key equals its field name.
            _keysList.Add("mapname", "mapName");
        }

        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_MovieListContent Read Error");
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

            // Seven values are required, matching the seven keys in _keysList. The check is a
            // minimum, so longer rows pass.
            if (valuesList.Length < 7)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;                                   
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_MovieListContent Length Error", valuesList.Length, 7);
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                // One fresh instance per data row, filled from the column layout held in
                // _valuesList.
                Table_MovieListContent table = new Table_MovieListContent();
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddMovieListConfig(table);
            }
        }
    }
}
