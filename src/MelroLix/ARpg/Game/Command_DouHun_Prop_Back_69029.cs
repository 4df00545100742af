using System.Collections.Generic;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The attribute values the fighting soul gives, one key and value each (Recevie69029).
    /// </summary>
    public class Command_DouHun_Prop_Back_69029 : CommandSys
    {
        public List<DouHunWindowManager.DouHunPropInfo> list = new List<DouHunWindowManager.DouHunPropInfo>();
    }
}
