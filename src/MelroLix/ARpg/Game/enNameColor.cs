/*
 * Names the two NameColor codes: 0 for normal and 1 for purple.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 玩家名字颜色（SpiritInfo.NameColor）：正常与紫名可被攻击，其他颜色不行。
    /// </summary>
    public enum enNameColor
    {
        ENC_NORMAL = 0,
        ENC_PERPEL = 1,
    }
}
