using System.Collections.Generic;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The lines (分线) of the game server: the list the server sends with the line address, the
    /// line the player is on, and the line chosen for a confirmed switch. The ordinary lines are
    /// the ones in serverLineList; a field fight (野外争夺) runs on a line outside that list.
    /// </summary>
    public class ServerLineManager
    {
        private static ServerLineManager instance;

        public List<ServerLine> serverLineList = new List<ServerLine>();
        public byte serverLine;         //当前所在线
        public byte cachedServerLine;   //等待确认切换的目标线
        public string serverIP;         //分线地址
        public string serverPoint;      //分线端口

        public static ServerLineManager GetInstance()
        {
            if (instance == null)
            {
                instance = new ServerLineManager();
            }
            return instance;
        }

        /// <summary>
        /// Whether the player is on a field fight line, that is a line that is not one of the
        /// ordinary lines in serverLineList.
        /// </summary>
        public bool IsFieldFightLine()
        {
            if (serverLine == 0 || serverLineList.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < serverLineList.Count; i++)
            {
                if (serverLineList[i].lineId == serverLine)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
