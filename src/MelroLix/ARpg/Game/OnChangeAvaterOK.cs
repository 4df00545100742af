/*
 * Completion signal of an avatar change, sent by its command type id to the listeners; indexId
 * carries the character.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 角色换装的部件全部加载完成（indexId 为换装角色）。
    /// </summary>
    public class OnChangeAvaterOK : BaseComandData
    {
        public int indexId;

        public OnChangeAvaterOK()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_ChangeAvaterOK; }
    }
}
