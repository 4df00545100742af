namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Tabs of the equipment window. A value is also the index of the tab's button in
    /// EquipWindowData.titleBtns, so the order follows the buttons.
    /// </summary>
    public enum TAB_TITLE
    {
        DEFAULT = -1,
        INTENSIFY = 0,          //强化
        JING_LIAN = 1,          //精炼
        CHUANG_CHENG = 2,       //传承
        RONG_LU = 3,            //龙魂(隐藏)
        MOHE_XIANG_QIAN = 4,    //魔核镶嵌
        MOHE_LIAN_HUA = 5,      //魔核炼化
        IDENTIFY = 6,           //铸造(隐藏)
    }
}
