using MelroLix.ARpg.Game;

/// <summary>
/// Id and state of one gift pack as plain fields.
/// </summary>
public class RewardPackage
{
    /// <summary>
    /// 礼包包id
    /// </summary>
    public int id;
    /// <summary>
    /// 礼包包状态
    /// </summary>
    public int state;
}
