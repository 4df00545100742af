/*
 * A plain data holder: two Vector3 positions, with no logic or checks.
 */
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 跳跃的起点与终点
    /// </summary>
    public class JumpEnterParams
    {
        public Vector3 startPosi;
        public Vector3 endPosi;
    }
}
