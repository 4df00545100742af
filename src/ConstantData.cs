/// <summary>
/// Constants of the shop window.
/// </summary>
public class ConstantData
{
    /// <summary>
    /// Tabs of the shop window (SuishenShopWindowData.currShopOnShow).
    /// </summary>
    public enum SHOP_MENUDATA
    {
        BUYOUTSHOP = 2, //回购
    }
}
