/*
 * Reads the scene table into Table_MapInfo rows: ReaderPList passes each row to SerializableTable,
 * the first full row becomes the static header map, and each later row is read by ReadValues into
 * a new instance and stored through TableManager.AddMapInfo.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 场景表：each map's scene file, name, music, grid size and fog. fogcolor and ambientcolor
    /// are "r,g,b" floats; fog applies only when fogenable is "True".
    /// </summary>
    public class Table_MapInfo : TableContent
    {
        public int mID;
        public string mapname;
        public string filename;
        public string musicname;
        public int wid;
        public int hei;
        public string slgMapResoucePath;
        public string fogenable;
        public string fogmode;
        public float density;
        public float startdistance;
        public float enddistance;
        public string fogcolor;
        public string ambientcolor;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        public static void InitKeyValue()
        {
            // The table's id column fills mID; every other column fills a field of the same name.
            _keysList.Add("id", "mID");
            _keysList.Add("mapname", "mapname");
            _keysList.Add("filename", "filename");
            _keysList.Add("musicname", "musicname");
            _keysList.Add("wid", "wid");
            _keysList.Add("hei", "hei");
            _keysList.Add("slgMapResoucePath", "slgMapResoucePath");
            _keysList.Add("fogenable", "fogenable");
            _keysList.Add("fogmode", "fogmode");
            _keysList.Add("density", "density");
            _keysList.Add("startdistance", "startdistance");
            _keysList.Add("enddistance", "enddistance");
            _keysList.Add("fogcolor", "fogcolor");
            _keysList.Add("ambientcolor", "ambientcolor");
        }

        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                // Reader failure is reported by exception, so the return value is always true.
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_MapInfo Read Error");
            }
            return true;
        }

        /// <summary>
        /// 解析方法
        /// </summary>
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // Fourteen columns, one per mapped field, are required; a shorter row is skipped when
            // relationTable has text and otherwise throws.
            if (valuesList.Length < 14)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_MapInfo Length Error", valuesList.Length, 14);
            }
            // While no header is stored, this row is taken as the header and makes no map entry.
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                // Each data row gets its own instance before ReadValues fills it.
                Table_MapInfo table = new Table_MapInfo();
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddMapInfo(table);
            }
        }
    }
}
