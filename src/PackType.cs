/// <summary>
/// Item position ranges of the player's bags; the backpack runs from eBT_AtkGoodsBag to 599.
/// </summary>
public enum PackType
{
    eBT_AtkGoodsBag = 101,  //背包起始位置
}
