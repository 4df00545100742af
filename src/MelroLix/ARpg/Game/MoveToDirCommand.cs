/*
 * A queued command that carries one joystick direction in three forms: an angle, a rotation and a
 * ground vector. It is routed by its eCmdType_MoveToDir id.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 摇杆方向移动：方向角、朝向与地面上的单位方向。
    /// </summary>
    public class MoveToDirCommand : BaseComandData
    {
        public float angle;
        public Quaternion rotation;
        /// <summary>
        /// Meant to be a unit vector, but the caller fills it and this class never normalizes it.
        /// </summary>
        public Vector3 _currVecNormalize;

        public MoveToDirCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_MoveToDir; }
    }
}
