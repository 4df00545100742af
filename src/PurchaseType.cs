/// <summary>
/// Shop type of the portable shop: what a goods list is bought with (the shopType byte of the
/// shop goods request and reply).
/// </summary>
public enum PurchaseType
{
    GoldBuy = 1,    //金币购买
    VipBuy = 2,     //VIP购买
}
