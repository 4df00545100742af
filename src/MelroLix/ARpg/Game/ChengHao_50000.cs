using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A title message (50000 init, 50001 got, 50002 removed, 50004 worn or taken off): the title
    /// worn and the titles it is about.
    /// </summary>
    public class ChengHao_50000 : CommandSys
    {
        public int id;
        public List<Table_ChengHaoInfo> listChengHao = new List<Table_ChengHaoInfo>();
    }
}
