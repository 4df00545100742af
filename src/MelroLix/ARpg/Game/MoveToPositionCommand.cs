/*
 * A queued walk-to command with a target point and map, routed by its eCmdType_MoveTo id.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 走到指定位置：目标点与目标地图（-1 为当前地图）。
    /// </summary>
    public class MoveToPositionCommand : BaseComandData
    {
        public Vector3 vPos;
        /// <summary>
        /// Defaults to -1, the current map, so a same-map move can leave it unset.
        /// </summary>
        public int nAimID = -1;

        public MoveToPositionCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_MoveTo; }
    }
}
