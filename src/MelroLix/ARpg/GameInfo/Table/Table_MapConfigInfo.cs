/*
 * Builds map configuration rows from table text and expands two packed columns. For every data
 * row, SerializableTable first lets ReadValues fill the plain fields. It then splits relatedMaps
 * into RelatedMapsList and bosses into BossMonsterInfo entries, and only after that stores the row
 * with TableManager.AddMapConfigInfoToDic. The first full row is kept in the static maps as the
 * header instead.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 地图配置表：name, level and story movie of a map, the maps whose blocks load with it and
    /// the bosses its map window marks.
    /// </summary>
    public class Table_MapConfigInfo : TableContent
    {
        public int mapId;
        public string mapNameI18n;
        public string desI18n;
        public int mapLevelMin;
        public string fanim = string.Empty;     //进入地图时播放的剧情，空为不播
        public string relatedMaps;
        public string bosses;
        /// <summary>
        /// Not table columns: both lists are built in SerializableTable and start empty, so a map
        /// with no related maps or bosses has empty lists, never null.
        /// </summary>
        public List<int> RelatedMapsList = new List<int>();
        public List<BossMonsterInfo> bossList = new List<BossMonsterInfo>();

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        public static void InitKeyValue()
        {
            _keysList.Add("mapId", "mapId");
            _keysList.Add("mapNameI18n", "mapNameI18n");
            _keysList.Add("desI18n", "desI18n");
            _keysList.Add("mapLevelMin", "mapLevelMin");
            _keysList.Add("fanim", "fanim");
            _keysList.Add("relatedMaps", "relatedMaps");
            _keysList.Add("bosses", "bosses");
        }

        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_MapConfigInfo Read Error");
            }
            return true;
        }

        /// <summary>
        /// 解析方法
        /// </summary>
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // Seven is the number of columns mapped in InitKeyValue.
            if (valuesList.Length < 7)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_MapConfigInfo Length Error", valuesList.Length, 7);
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
                // Returning here keeps the header row from also being read as a map.
                return;
            }
            Table_MapConfigInfo table = new Table_MapConfigInfo();
            ReadValues(table, _valuesList, _keysList, valuesList);
            // relatedMaps is a comma list of map ids, e.g. "1002,1003".
            if (!string.IsNullOrEmpty(table.relatedMaps))
            {
                // Example: "1002,1003" splits into two ids, each converted with
                // TTools.GetIntFromString.
                string[] ids = table.relatedMaps.Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    table.RelatedMapsList.Add(TTools.GetIntFromString(ids[i]));
                }
            }
            // bosses holds ';'-separated "monsterId,type,x,y,showFlag" entries, e.g.
            // "3001,0,120,80,1"; type 0 is a big boss, 1 a small one.
            if (!string.IsNullOrEmpty(table.bosses))
            {
                string[] entries = table.bosses.Split(';');
                for (int i = 0; i < entries.Length; i++)
                {
                    // Each entry must have at least five fields; fewer, including an empty entry
                    // left by a trailing ';', makes the indexing below throw
                    // IndexOutOfRangeException.
                    string[] fields = entries[i].Split(',');
                    BossMonsterInfo boss = new BossMonsterInfo();
                    // Uses the mapId that ReadValues already set, so each boss records the map it
                    // belongs to.
                    boss.mapId = table.mapId;
                    boss.monsterId = TTools.GetIntFromString(fields[0]);
                    boss.type = TTools.GetIntFromString(fields[1]);
                    boss.x = TTools.GetIntFromString(fields[2]);
                    boss.y = TTools.GetIntFromString(fields[3]);
                    boss.showFlag = TTools.GetIntFromString(fields[4]);
                    table.bossList.Add(boss);
                }
            }
            // Stored only after both lists are complete.
            TableManager.AddMapConfigInfoToDic(table);
        }
    }
}
