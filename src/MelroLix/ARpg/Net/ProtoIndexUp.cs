namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Codes of the backpack requests that UIBackPackNetLogic sends.
    /// </summary>
    public enum ProtoIndexUp
    {
        CSendChangeItemPos = 16003,     //交换格子, answered by 16004
        CSendUseItem = 16010,           //使用道具
        CSendDeleteItem = 16013,        //删除道具, answered by 16006
        CSendExpandCellBack = 16014,    //扩充格子, answered by 16015
    }
}
