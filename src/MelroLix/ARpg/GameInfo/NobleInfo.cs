/*
 * Holds no logic; noble starts empty and holds one NobleGiftInfo per tier.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 贵族礼包各档的状态，按档位下标排列
    /// </summary>
    public class NobleInfo
    {
        public List<NobleGiftInfo> noble = new List<NobleGiftInfo>();
    }
}
