using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Personal challenge replies: the XuanJi shop and dungeons (UIXuanJiLogic consumes them), and
    /// the personal challenge window's (GeRenTiaoZhanWindowManager). ids chosen: each request of
    /// GeRenTiaoZhanWindowManager (140109, 140101, 140111, 140113) is answered under its id + 1.
    /// </summary>
    public class NetPersonalChallengeBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //炫饥商店
            69148,
            //炫饥副本
            69150,
            //个人挑战: the challenge view, a map's levels, the star rewards, a star reward taken
            140110, 140102, 140112, 140114};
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

        //打开挑战界面: the easy and hard chances (left, total), the stars got, whether a star
        //reward can be taken (1), then per map: its id (hard maps + 100), stars and level limit
        public void Recevie140110()
        {
            GeRenTiaoZhanWindowManager manager = GeRenTiaoZhanWindowManager.GetInstance();
            manager.SimpleRemaindChanceNum = this.ReadInt();
            manager.SimpleTotleChanceNum = this.ReadInt();
            manager.HardRemaindChanceNum = this.ReadInt();
            manager.HardTotleChanceNum = this.ReadInt();
            manager.TotleStarsNum = this.ReadInt();
            manager.IfCanGetReward = this.ReadInt();
            manager.MapAchieveStars.Clear();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                int mapID = this.ReadInt();
                GeRenTiaoZhanWindowManager.MapInfo info = new GeRenTiaoZhanWindowManager.MapInfo();
                info.starsNum = this.ReadInt();
                info.levelLimit = this.ReadInt();
                manager.MapAchieveStars[mapID] = info;
            }
            // The challenge window takes the activity window's place, as the activity cells' windows do.
            DiKuangWindowManager.GetInstance().OnClickClose(false);
            manager.Open();
        }

        //进入挑战 (a map): per level: its instance id, stars, the server's best (name, seconds), mine
        public void Recevie140102()
        {
            GeRenTiaoZhanWindowManager manager = GeRenTiaoZhanWindowManager.GetInstance();
            manager.LevelDic.Clear();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                PersonalChallengeLevel level = new PersonalChallengeLevel();
                level.FuBenId = this.ReadInt();
                level.StarNumOfThisLevel = this.ReadInt();
                level.RecordPlayerName = this.ReadString();
                level.PlayerBestRecordTime = this.ReadInt();
                level.MyBestRecordTime = this.ReadInt();
                manager.LevelDic[level.FuBenId] = level;
            }
            manager.InitLevelDic();
        }

        //打开星星奖励界面: per reward: its id and whether it is taken
        public void Recevie140112()
        {
            GeRenTiaoZhanWindowManager manager = GeRenTiaoZhanWindowManager.GetInstance();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                int rewardID = this.ReadInt();
                bool got = this.ReadBool();
                if (manager.RewardDic.ContainsKey(rewardID))
                {
                    manager.RewardDic[rewardID].IsGot = got;
                }
            }
            manager.InitStarRewardPanel();
        }

        //领取星星奖励: the reward taken, and whether one can still be taken (1)
        public void Recevie140114()
        {
            GeRenTiaoZhanWindowManager manager = GeRenTiaoZhanWindowManager.GetInstance();
            int rewardID = this.ReadInt();
            manager.IfCanGetReward = this.ReadInt();
            if (manager.RewardDic.ContainsKey(rewardID))
            {
                manager.RewardDic[rewardID].IsGot = true;
                manager.RefreshRewardPanel();
            }
        }
    }
}
