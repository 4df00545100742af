/*
 * Joystick movement parameters: direction code, pawn rotation and the direction vector on the
 * ground.
 */
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 摇杆方向移动的参数：8 方向编号、朝向与地面上的单位方向。
    /// </summary>
    public class StateMoveDirEnterParams
    {
        public byte dir;
        public Quaternion rotation;
        public Vector3 _currVecNormalize;
    }
}
