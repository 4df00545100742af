/*
 * Entry data for the gathering state: where the gathered object stands, its model and pawn ids.
 */
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 采集状态的进入数据：采集物位置、模型与实体编号。
    /// </summary>
    public class StateCollectData : IEngineStateDataPtr
    {
        public Vector3 Position;
        public int ModelId;
        public int PawnID;
    }
}
