/*
 * Completion signal of a weapon change, sent by its command type id to the listeners; indexId
 * carries the character.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 角色换武器完成（indexId 为换武器的角色）。
    /// </summary>
    public class OnChangeWeaponOK : BaseComandData
    {
        public int indexId;

        public OnChangeWeaponOK()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_ChangeWeaponOK; }
    }
}
