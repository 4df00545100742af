/*
 * Start signal of an avatar change, sent by its command type id; indexId carries the character
 * being changed.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 角色开始换装，部件替换期间隐藏模型（indexId 为换装角色）。
    /// </summary>
    public class OnStartChangeAvatar : BaseComandData
    {
        public int indexId;

        public OnStartChangeAvatar()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_StartChangeAvatar; }
    }
}
