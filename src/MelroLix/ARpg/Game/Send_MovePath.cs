using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A move of the own player for LandBattleNetLogic.SendMoveToPath: moveType picks which of the
    /// other fields it sends (a line, a jump, a path of nodes or a direction).
    /// </summary>
    public class Send_MovePath : BaseComandData
    {
        public ENUM_SPRITE_MOVETYPE moveType;
        public Vector2 vStart;
        public Vector2 vEnd;
        public short serverSpeed;
        public List<Node> pathNodeList;
        public byte dir;
        public Vector3 _currVecNormalize;

        public Send_MovePath()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_SendMove; }
    }
}
