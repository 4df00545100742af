using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One NPC row of the world map: its name and where it stands, to travel to it.
    /// </summary>
    public class WorldMapNPCData : MonoBehaviour
    {
        public UILabel npcNameLbl;
        public string npcName;
        public int mapId;
        public int x;
        public int y;
    }
}
