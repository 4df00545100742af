/*
 * Carries no data of its own; its only content is its type, which VGetCommandType returns as the
 * int value of eCmdType_AddSelf.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 场景加载完成后创建主角。
    /// </summary>
    public class AddSelfCommand : BaseComandData
    {
        public AddSelfCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_AddSelf; }
    }
}
