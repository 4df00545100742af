/// <summary>
/// Values of BackPackManager.openPanelType set by the backpack and the equipment window (see
/// eOpenPart and BackPackWindow.SetShowPanelType for the others).
/// </summary>
public enum BackPackType
{
    NONE = -1,
    ALL = 0,            //背包
    EQUIP = 3,          //装备界面打开
    SHI_LIAN = 6,       //属性面板
    OTHER_PLAYER = 7,   //查看他人
    RONG_LIAN = 9,      //商店面板
}
