/*
 * Entry data for walking to pick up a drop, naming the item.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 走去拾取状态的进入数据：掉落物编号。
    /// </summary>
    public class StateHeroGoToPickItemData : IEngineStateDataPtr
    {
        public int ItemId = -1;
    }
}
