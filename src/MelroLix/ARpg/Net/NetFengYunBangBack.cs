using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Ranking battle (风云榜) replies. FengYunBangWindowManager listens for them as a
    /// FengYunBangUIInfoBackCommand on the command manager.
    /// </summary>
    public class NetFengYunBangBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //风云榜界面信息
            11213,
            // The ranking fight's result (id chosen: 11215, between the reward request 11214 and
            // the leave request 11217, as no first-commit line names it).
            11215,
            // The honour shop's page and a purchase in it (no first-commit line names these ids:
            // chosen after the requests 100499 and 100501).
            100500, 100502};
        }

        //风云商店: the FengYunShopBack fields in order, then per slot the GoodsInShopInfo fields
        public void Recevie100500()
        {
            FengYunShopBack page = new FengYunShopBack();
            page.shopType = this.ReadByte();
            page.honourPoint = this.ReadInt();
            page.refreshToday = this.ReadByte();
            page.refreshTime = this.ReadString();
            page.refreshCost = this.ReadInt();
            page.gridCount = this.ReadInt();
            for (int i = 0; i < page.gridCount; i++)
            {
                GoodsInShopInfo info = new GoodsInShopInfo();
                info.gridID = this.ReadInt();
                info.itemID = this.ReadInt();
                info.itemCount = this.ReadInt();
                info.price = this.ReadInt();
                info.buyType = this.ReadByte();
                info.onSale = this.ReadBool();
                page.info.Add(info);
            }
            FengYunShopWindowManager.GetInst().shopGoodsList = page;
            if (FengYunShopWindowManager.GetInst().GetWindow() != null)
            {
                FengYunShopWindowManager.GetInst().GetWindow().initGoodsList(page);
            }
        }

        //风云商店购买: the FengYunShopPurchaseBack fields in order
        public void Recevie100502()
        {
            FengYunShopPurchaseBack bought = new FengYunShopPurchaseBack();
            bought.shopType = this.ReadByte();
            bought.gridId = this.ReadShort();
            bought.itemId = this.ReadInt();
            bought.honourPoint = this.ReadInt();
            if (FengYunShopWindowManager.GetInst().GetWindow() != null)
            {
                FengYunShopWindowManager.GetInst().GetWindow().ResetSoldItemState(bought);
            }
        }

        //风云榜挑战结果: the fight's FENGYUNBANG_MODEL (1 lost, 2 won). The ranking fight window
        //opens again when the hero is back in the world (battleFlag) and shows it; a lost fight
        //first opens the defeat window, whose buttons leave the fight (11217).
        public void Recevie11215()
        {
            FengYunBangWindowManager.currentModel = (FENGYUNBANG_MODEL)this.ReadByte();
            FengYunBangWindowManager.battleFlag = true;
            if (FengYunBangWindowManager.currentModel == FENGYUNBANG_MODEL.FAILED)
            {
                ShiBaiWindowManager.GetInstance().Open();
            }
        }

        //风云榜界面信息: the ChallengeUIInfo fields in order, each list as a count and its entries
        public void Recevie11213()
        {
            ChallengeUIInfo info = new ChallengeUIInfo();
            info.currentRank = this.ReadInt();
            info.remainChallengeNum = this.ReadInt();
            info.isCanGetReward = this.ReadBool();
            info.isHasNewCombatLog = this.ReadBool();
            info.prestige = this.ReadInt();
            info.prestigeLevel = this.ReadInt();
            info.upgradePrestige = this.ReadInt();
            info.reward_exp = this.ReadInt();
            info.reward_prestige = this.ReadInt();
            info.reward_honor = this.ReadInt();
            info.reward_item_id = this.ReadInt();
            info.reward_item_count = this.ReadInt();
            info.reward_douQi = this.ReadInt();
            info.attackerMountModeId = this.ReadInt();
            info.attackerWingId = this.ReadInt();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                BeThChallenger role = new BeThChallenger();
                role.roleId = this.ReadInt();
                role.roleName = this.ReadString();
                role.occupationId = this.ReadByte();
                role.roleRank = this.ReadInt();
                role.roleBattleCapacity = this.ReadInt();
                role.shapeOfWeaponId = this.ReadInt();
                role.shapeOfHeadId = this.ReadInt();
                role.shapeOfClothesId = this.ReadInt();
                role.shapeOfTrousersId = this.ReadInt();
                role.mountModeId = this.ReadInt();
                role.wingModeId = this.ReadInt();
                info.beTheChallengerList.Add(role);
            }
            count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                FengYunCombatLog log = new FengYunCombatLog();
                log.stTime = this.ReadString();
                log.playerName = this.ReadString();
                log.rt = this.ReadByte();
                log.ranking = this.ReadInt();
                log.rankingIsCg = this.ReadByte();
                info.combatLogList.Add(log);
            }
            count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                PropInfo prop = new PropInfo();
                prop.nKey = this.ReadInt();
                prop.fValue = this.ReadFloat();
                prop.fMaxValue = this.ReadFloat();
                info.propertiesList.Add(prop);
            }
            FengYunBangUIInfoBackCommand command = (FengYunBangUIInfoBackCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_FENGYUNBANG_UIINFO_BACK);
            command.info = info;
            CommandManager.GetIns().VQueueCommand(command);
        }
    }
}
