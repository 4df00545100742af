/// <summary>
/// Values of BackPackManager.openPanelType (an int) that the item tips compare: from which panel
/// the backpack was opened. Values of AllEquipOpen and above are the player panels.
/// </summary>
public class eOpenPart
{
    public const int eBPT_ItemOpen = 0;         //背包
    public const int eBPT_AllShopOpen = 1;      //商店出售
    public const int eBPT_SaleEquipOpen = 1;    //出售装备
    public const int eBPT_CheckOut = 2;         //摊位放置
    public const int eBPT_ATSTOREOpen = 3;      //摊位(不可操作)
    public const int eBPT_ChatOpen = 4;         //聊天框
    public const int eBPT_AllEquipOpen = 5;     //人物和装备面板
    public const int eBPT_MailOpen = 8;         //邮件附件
}
