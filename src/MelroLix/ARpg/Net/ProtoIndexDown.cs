namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Codes of the server messages that the backpack, shop, stall and title logics switch on;
    /// NetBackPackItemBack, NetBaiTanBack and NetChengHaoBack register the same numbers.
    /// </summary>
    public enum ProtoIndexDown
    {
        //背包
        SSendPackItemList = 16001,          //背包道具列表
        /// <summary>
        /// Each value must equal the code the server sends and the one the matching NetBack
        /// registers; a case on a value changed on only one side never matches.
        /// </summary>
        SSendPackStorageList = 16002,       //仓库道具列表
        SSendUpdateItemPos = 16004,         //道具位置变化
        SSendUpdateItemNumber = 16005,      //道具数量变化
        SSendDeleteItem = 16006,            //删除道具
        SSendBackPackSize = 16007,          //背包格子数
        SSendPlayerWearEquipList = 16008,   //身上装备列表
        SSendUpdateBackPack = 16009,        //背包道具更新
        SSendSortItemBack = 16011,          //整理
        SSendCurrencyInfo = 16012,          //货币
        SSendExpandCellBack = 16015,        //扩充格子
        SMoHeCompleteBack = 16084,          //魔盒合成
        //商店
        ShopBack = 25001,                   //打开NPC商店
        ShopBackData = 25003,               //回购列表
        LookOtherPlayerBack = 25006,        //查看其他玩家
        /// <summary>
        /// Values within a group need not share a range; 100402 and 100405 sit among the 250xx shop
        /// codes.
        /// </summary>
        ShopBackDataNew = 100402,           //随身商店商品列表
        ShopPurchaseSuccessBAckNew = 100405,//随身商店购买成功
        //摆摊
        ServerBaiTanInfoBack = 100004,
        ServerOtherBaiTanListBack = 100006,
        ServerBaiTanReset = 100010,
        SendSearchBackBaiTanInfo = 100018,
        SendShopBackBaiTanInfo = 100024,
        SendShopSoldBaiTanInfo = 100027,
        SendShopAddInfoBaiTan = 100029,
        SendShopServerRemoveBaiTanID = 100038,
        //称号
        ServerChengHaoInit = 50000,
        ServerChengHaoGet = 50001,
        ServerChengHaoDel = 50002,
        ChengHaoOpenOrClose = 50004,
    }
}
