/*
 * Wraps one page of dungeon discussion entries for listeners on eCmdType_FUBEN_TAO_LUN. The page
 * object and its entry list are both created along with the command.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 副本讨论列表返回：一页讨论。
    /// </summary>
    public class FuBenTaoLunCommand : BaseComandData
    {
        /// <summary>
        /// 一页讨论：页码（从 1 开始）、总页数与本页的讨论。
        /// </summary>
        public class TaoLunPage
        {
            public short pageNum;
            public short totalPageCount;
            /// <summary>
            /// Starts empty, so a page without entries still has a list that can be iterated.
            /// </summary>
            public List<TaoLunInfo> pingLunList = new List<TaoLunInfo>();
        }

        public TaoLunPage calcBack = new TaoLunPage();

        public FuBenTaoLunCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_FUBEN_TAO_LUN; }
    }
}
