/*
 * Shake settings whose defaults give amplitude 0.3, duration 0.5 and 60 shakes on the y axis only.
 * Callers override fields before queueing.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 开始镜头震动：最大振幅、持续时间、震动次数，震动的轴（默认只震上下）与每次的衰减系数。
    /// </summary>
    public class OnStartShake : BaseComandData
    {
        public float fMaxShake = 0.3f;
        public float ShakeTimeKeep = 0.5f;
        public float fShakeNum = 60;
        public bool x = false;
        public bool y = true;
        public bool z = false;
        public int shuaijianxishu = 1;

        public OnStartShake()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_StartShake; }
    }
}
