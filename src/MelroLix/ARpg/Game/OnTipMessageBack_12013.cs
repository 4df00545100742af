using System.Collections.Generic;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Tip message 12013: iError is the tip table id (or -10000001 for a ready text in
    /// vMessageList[0]), vMessageList the arguments that replace $1, $2 and so on, iPos and
    /// iChannel where the text shows, sTime an optional time text.
    /// </summary>
    public class OnTipMessageBack_12013 : CommandSys
    {
        public byte iPos;
        public byte iChannel;
        public int iError;
        public int iMessageCount;
        public string sTime;
        public List<string> vMessageList = new List<string>();
    }
}
