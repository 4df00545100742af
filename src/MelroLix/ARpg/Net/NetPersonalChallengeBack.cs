using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Personal challenge replies: the XuanJi shop and dungeons (UIXuanJiLogic consumes them).
    /// </summary>
    public class NetPersonalChallengeBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //炫饥商店
            69148,
            //炫饥副本
            69150};
        }

        //炫饥商店: a count, then item, count and price of each good
        public void Recevie69148()
        {
            Command_XuanJiData cmd = new Command_XuanJiData();
            cmd.cmd = 69148;
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                XuanJiShop shop = new XuanJiShop();
                shop.itemID = this.ReadInt();
                shop.itemNum = this.ReadInt();
                shop.itemPrice = this.ReadInt();
                cmd.shop.Add(shop);
            }
            RegisterCommand(cmd);
        }

        //炫饥副本: refresh time, the dungeons, then the entry counters and prices
        public void Recevie69150()
        {
            Command_XuanInstData cmd = new Command_XuanInstData();
            cmd.cmd = 69150;
            cmd.UpdateTime = this.ReadLong();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                XuanJiInst inst = new XuanJiInst();
                inst.instID = this.ReadInt();
                inst.instName = this.ReadString();
                inst.spriteID = this.ReadInt();
                inst.starRecom = this.ReadInt();
                inst.powerRecom = this.ReadInt();
                int itemCount = this.ReadInt();
                for (int j = 0; j < itemCount; j++)
                {
                    XuanJiInst.XuanJiProfitItem item = new XuanJiInst.XuanJiProfitItem();
                    item.itemID = this.ReadInt();
                    item.itemNum = this.ReadInt();
                    inst.profitItems.Add(item);
                }
                cmd.inst.Add(inst);
            }
            cmd.todayCompleteTimes = this.ReadInt();
            cmd.todayTimes = this.ReadInt();
            cmd.vipCompleteTimes = this.ReadInt();
            cmd.vipTimes = this.ReadInt();
            cmd.nextVipLevel = this.ReadInt();
            cmd.netVipTimes = this.ReadInt();
            cmd.instMoney = this.ReadInt();
            cmd.money = this.ReadInt();
            RegisterCommand(cmd);
        }
    }
}
