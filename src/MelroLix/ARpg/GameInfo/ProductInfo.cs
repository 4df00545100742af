namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 商城商品价格信息，按商品（物品）id 存于 ResourcesManager.productInfoDic
    /// </summary>
    public class ProductInfo
    {
        public int productPrice;    //单价（晶钻）
    }
}
