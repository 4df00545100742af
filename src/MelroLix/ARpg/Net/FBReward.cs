/*
 * Plain data record pairing an item model id with its count.
 */
namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// 副本结算奖励：物品模型id和数量
    /// </summary>
    public class FBReward
    {
        public int itemModelId;
        public int count;
    }
}
