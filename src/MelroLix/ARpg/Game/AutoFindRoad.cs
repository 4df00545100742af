/*
 * Carries the single flag idontknow; VGetCommandType returns the int value of
 * eCmdType_AutoFindRoad, and the base constructor is given 0.0f.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 主角自动寻路状态改变，idontknow 为是否正在自动寻路。
    /// </summary>
    public class AutoFindRoad : BaseComandData
    {
        public bool idontknow;

        public AutoFindRoad()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_AutoFindRoad; }
    }
}
