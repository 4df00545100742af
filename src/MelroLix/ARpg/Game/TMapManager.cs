/*
 * Provides one lazily created TMapManager instance, a static list of MonsterInitContent records,
 * and a public radar GameObject field. Each MonsterInitContent holds a monster's id, name, type,
 * level, posx/posz coordinates, angle and a flag for showing it on the map.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;


namespace MelroLix.ARpg.Game
{
    public class MonsterInitContent
    {
        public int id;
        public string monsterName;
        public int type;
        public int level;
        public int posx;
        public int posz;
        public float eangles;
        public bool isShowOnMap;
    }
    public class TMapManager
    {
        private static TMapManager g_inst = null;

        /// <summary>
        /// Static, so every caller shares this one list whether or not GetInst has ever been
        /// called.
        /// </summary>
        public static List<MonsterInitContent> monsterInitList = new List<MonsterInitContent>();

        private const string MAPLIST_PATH = "MapList.xml";

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static TMapManager GetInst()
        {
            if (g_inst == null)
            {
                g_inst = new TMapManager();
            }
            return g_inst;
        }

        public void LoadConfigFromDoc()
        {
        }

        public void LoadMusic()
        {

        }

        //小地图
        public GameObject radar;
    }
}
