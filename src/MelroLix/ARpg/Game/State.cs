/*
 * Combat state of a role as the scene sync sends it, three codes.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 场景同步的角色战斗状态（Command_RoleState.state）：普通战斗、PK、挑战。
    /// </summary>
    public enum State
    {
        ST_COMMON = 0,
        ST_YMSHA = 1,
        ST_TIAOZHAN = 2,
    }
}
