using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Reward (奖励) replies. No logic class takes a command from them: each hands its data to the
    /// manager that keeps it (the online gift and its countdown, the level gifts, the seven-day
    /// gift). The message ids are chosen, as no caller pins them.
    /// </summary>
    public class NetJiangLIBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //在线礼包
            66001,
            //等级礼包
            66003,
            //七日礼包
            66005};
        }

        //在线礼包: seconds until it can be received, then a count and the items (id, count, bound)
        public void Recevie66001()
        {
            short coolingTime = this.ReadShort();
            JiangLiWindowManager.GetInstance().ClearRewardInfo();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                JiangLiWindowManager.GetInstance().AddRewardInfo(ReadItem());
            }
            JiangLiWindowManager.GetInstance().setCoolingTime(coolingTime);
        }

        //等级礼包: a count of levels, then per level: the level, whether it was received, a count
        //and the items (type, id, count, bound)
        public void Recevie66003()
        {
            LevelAwardPackage package = LevelAwardWindowManager.GetInst().levelAwardData;
            package.perLevelData.Clear();
            package.levelCount = this.ReadInt();
            for (int i = 0; i < package.levelCount; i++)
            {
                PerLevelAwardData level = new PerLevelAwardData();
                level.level = this.ReadInt();
                level.accepted = this.ReadByte();
                level.perLevelAwardCount = this.ReadByte();
                for (int j = 0; j < level.perLevelAwardCount; j++)
                {
                    LevelAwardItemData item = new LevelAwardItemData();
                    item.itemType = this.ReadByte();
                    item.itemID = this.ReadInt();
                    item.itemCount = this.ReadInt();
                    item.isBind = this.ReadBool();
                    level.thisLevelAwardData.Add(item);
                }
                package.perLevelData.Add(level);
            }
            LevelAwardWindowManager.GetInst().CheckCanAcceptLevelAward();
        }

        //七日礼包: the gifts that can be received now, the current day, then a count of days and per
        //day: the day, its state, the preview (type and model) and a count and the items; also the
        //answer to a claim, whose received days the open window marks
        public void Recevie66005()
        {
            SevenDayPackageManager.GetInstance().surplusTime = this.ReadInt();
            SevenDayPackageManager.GetInstance().curDay = this.ReadInt();
            SevenDayPackageManager.sevenPackSever.Clear();
            SevenDayPackageManager.sevenPackConfigure.Clear();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                SevenPackServerInfo server = new SevenPackServerInfo();
                SevenPackageInfo configure = new SevenPackageInfo();
                server.day = this.ReadInt();
                configure.day = server.day;
                server.bagState = this.ReadInt();
                configure.type = this.ReadInt();
                configure.modleID = this.ReadString();
                int itemCount = this.ReadInt();
                for (int j = 0; j < itemCount; j++)
                {
                    server.infoList.Add(ReadItem());
                }
                SevenDayPackageManager.sevenPackSever.Add(server);
                SevenDayPackageManager.sevenPackConfigure.Add(configure);
                if (server.bagState == 0)
                {
                    SevenDayPackageManager.GetInstance().SetRecevieInfo((byte)server.day);
                }
            }
        }

        private ShowItemsInfo ReadItem()
        {
            ShowItemsInfo item = new ShowItemsInfo();
            item.itemId = this.ReadInt();
            item.num = this.ReadInt();
            item.isBind = this.ReadInt();
            return item;
        }
    }
}
