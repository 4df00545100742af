using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Backpack, worn equipment and shop replies (UIBackPackNetLogic consumes them). An item is
    /// read as in ReadItemInfo.
    /// </summary>
    public class NetBackPackItemBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            (int)ProtoIndexDown.SSendPackItemList,
            (int)ProtoIndexDown.SSendUpdateItemPos,
            (int)ProtoIndexDown.SSendUpdateItemNumber,
            (int)ProtoIndexDown.SSendDeleteItem,
            (int)ProtoIndexDown.SSendBackPackSize,
            (int)ProtoIndexDown.SSendPlayerWearEquipList,
            (int)ProtoIndexDown.SSendUpdateBackPack,
            (int)ProtoIndexDown.SSendSortItemBack,
            (int)ProtoIndexDown.SSendCurrencyInfo,
            (int)ProtoIndexDown.SSendExpandCellBack,
            (int)ProtoIndexDown.SMoHeCompleteBack,
            (int)ProtoIndexDown.ShopBack,
            (int)ProtoIndexDown.ShopBackData,
            (int)ProtoIndexDown.LookOtherPlayerBack,
            (int)ProtoIndexDown.ShopBackDataNew,
            (int)ProtoIndexDown.ShopPurchaseSuccessBAckNew};
        }

        //背包道具列表: a count and the items
        public void Recevie16001()
        {
            RegisterCommand(ReadItemList(16001));
        }

        //道具位置变化
        public void Recevie16004()
        {
            Command_ChangeItemPosBack cmd = new Command_ChangeItemPosBack();
            cmd.cmd = 16004;
            cmd.oldsrcpos = this.ReadShort();
            cmd.oldtagpos = this.ReadShort();
            cmd.olditemid = this.ReadString();
            cmd.olditemnum = this.ReadInt();
            cmd.newsrcpos = this.ReadShort();
            cmd.newtagpos = this.ReadShort();
            cmd.newitemid = this.ReadString();
            cmd.newitemnum = this.ReadInt();
            RegisterCommand(cmd);
        }

        //道具数量变化: cell, count
        public void Recevie16005()
        {
            Command_UpdateItemNumber cmd = new Command_UpdateItemNumber();
            cmd.cmd = 16005;
            cmd.itemPos = this.ReadShort();
            cmd.itemNumber = this.ReadInt();
            RegisterCommand(cmd);
        }

        //删除道具: cell
        public void Recevie16006()
        {
            Command_DeleteItemPosBack cmd = new Command_DeleteItemPosBack();
            cmd.cmd = 16006;
            cmd.itempos = this.ReadShort();
            RegisterCommand(cmd);
        }

        //背包格子数
        public void Recevie16007()
        {
            Command_BackPackSizeBack cmd = new Command_BackPackSizeBack();
            cmd.cmd = 16007;
            cmd.bagCount = this.ReadInt();
            RegisterCommand(cmd);
        }

        //身上装备列表: a count and the items
        public void Recevie16008()
        {
            RegisterCommand(ReadItemList(16008));
        }

        //背包道具更新: a count and the changed items
        public void Recevie16009()
        {
            RegisterCommand(ReadItemList(16009));
        }

        //整理: the sort type; type 0 then a count and each item's UUID, cell, count and new flag
        public void Recevie16011()
        {
            Command_SortItem_Back cmd = new Command_SortItem_Back();
            cmd.cmd = 16011;
            cmd.sortType = this.ReadByte();
            if (cmd.sortType == 0)
            {
                int count = this.ReadInt();
                for (int i = 0; i < count; i++)
                {
                    SortItemInfo info = new SortItemInfo();
                    info.ItemIndex = this.ReadString();
                    info.itemPos = this.ReadShort();
                    info.itemNum = this.ReadInt();
                    info.isNewItem = this.ReadBool();
                    cmd.sortList.Add(info);
                }
            }
            RegisterCommand(cmd);
        }

        //货币: diamonds, gold, stored gold, gift money, the magic energies (a count, then key and
        //value), crystal points, bound diamonds, battleground honour, bound gold, as CurrencyInfo
        //holds them; PlayerGameInfo takes them before UIBackPackNetLogic tells the windows
        public void Recevie16012()
        {
            CurrencyInfo info = new CurrencyInfo();
            info.currentDiamondCount = this.ReadInt();
            info.currentGoldCoinsCount = this.ReadInt();
            info.storeGoldCoinsCount = this.ReadInt();
            info.cashGiftCount = this.ReadInt();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                ProData energy = new ProData();
                energy.key = this.ReadInt();
                energy.val = this.ReadFloat();
                info.magicEnergys.Add(energy);
            }
            info.crystalPoint = this.ReadInt();
            info.bindDiamondCount = this.ReadInt();
            info.battlegroundHonor = this.ReadInt();
            info.bindGoldCoinsCount = this.ReadInt();
            PlayerGameInfo.GetInst().UpdateCurrencyInfo(info);
            CommandSys cmd = new CommandSys();
            cmd.cmd = 16012;
            RegisterCommand(cmd);
        }

        //扩充格子: 1 when nothing was bought
        public void Recevie16015()
        {
            Command_ExpandCellBack cmd = new Command_ExpandCellBack();
            cmd.cmd = 16015;
            cmd.isCurrent = this.ReadByte();
            RegisterCommand(cmd);
        }

        //魔盒合成: state, count or cell
        public void Recevie16084()
        {
            Command_MoHeCompleteBack cmd = new Command_MoHeCompleteBack();
            cmd.cmd = 16084;
            cmd.state = this.ReadByte();
            cmd.countOrPos = this.ReadInt();
            RegisterCommand(cmd);
        }

        //查看其他玩家 (the answer to 25005): role id, name, level, occupation, combat power, then a
        //count and the attributes (key, value)
        public void Recevie25006()
        {
            LookOtherPlayerInfo info = new LookOtherPlayerInfo();
            info.roleId = this.ReadInt();
            info.name = this.ReadString();
            info.level = this.ReadInt();
            info.occupation = this.ReadByte();
            info.battlePower = this.ReadInt();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                PropInfo prop = new PropInfo();
                prop.nKey = this.ReadInt();
                prop.fValue = this.ReadFloat();
                info.propList.Add(prop);
            }
            BackPackManager.GetInstance().receive_25006(info);
        }

        //打开NPC商店: npc, shop type, then the groups of goods (group id, a count and the item ids)
        public void Recevie25001()
        {
            Command_ShopBack cmd = new Command_ShopBack();
            cmd.cmd = 25001;
            ShopData shop = new ShopData();
            shop.npcID = this.ReadInt();
            shop.npcType = this.ReadByte();
            int groupCount = this.ReadInt();
            for (int i = 0; i < groupCount; i++)
            {
                itemGroupVo group = new itemGroupVo();
                int groupId = this.ReadInt();
                int itemCount = this.ReadInt();
                for (int j = 0; j < itemCount; j++)
                {
                    itemVo item = new itemVo();
                    item.itemID = this.ReadInt();
                    group.itemList[item.itemID] = item;
                }
                shop.zItem[groupId] = group;
            }
            cmd.dataList.Add(shop);
            RegisterCommand(cmd);
        }

        //回购列表: a count and the items
        public void Recevie25003()
        {
            Command_ShopBack cmd = new Command_ShopBack();
            cmd.cmd = 25003;
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                cmd.dataList.Add(ReadItemInfo());
            }
            RegisterCommand(cmd);
        }

        //随身商店商品列表
        public void Recevie100402()
        {
            Command_ShopGoodsListBack cmd = new Command_ShopGoodsListBack();
            cmd.cmd = 100402;
            cmd.shopType = this.ReadByte();
            cmd.refreshTimes = this.ReadInt();
            cmd.nextRefreshCost = this.ReadInt();
            cmd.refreshToday = this.ReadByte();
            cmd.refreshTime = this.ReadString();
            cmd.blockCount = this.ReadInt();
            for (int i = 0; i < cmd.blockCount; i++)
            {
                GoodsInShopInfo info = new GoodsInShopInfo();
                info.gridID = this.ReadInt();
                info.itemID = this.ReadInt();
                info.itemCount = this.ReadInt();
                info.price = this.ReadInt();
                info.buyType = this.ReadByte();
                info.onSale = this.ReadBool();
                cmd.info.Add(info);
            }
            RegisterCommand(cmd);
        }

        //随身商店购买成功: the shop tab
        public void Recevie100405()
        {
            Command_ShopPurchaseSuccessBAck cmd = new Command_ShopPurchaseSuccessBAck();
            cmd.cmd = 100405;
            cmd.shopType = this.ReadByte();
            RegisterCommand(cmd);
        }

        private Command_PackItemListBack ReadItemList(int id)
        {
            Command_PackItemListBack cmd = new Command_PackItemListBack();
            cmd.cmd = id;
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                // The player's own items: their tips offer the owner's actions.
                ItemInfo item = ReadItemInfo();
                item.ItemRoleId = PlayerGameInfo.GetInst().Data != null ? PlayerGameInfo.GetInst().Data.IndexID : 0;
                cmd.itemList.Add(item);
            }
            return cmd;
        }

        /// <summary>
        /// UUID and table id (the table row gives name, type and the like), then cell, count,
        /// bound flag, strengthen level and durability. Equipment goes on: whether it can be
        /// strengthened and refined, its base properties (a count, then key and value) and its
        /// refine properties (a count, then key, value and the room left to its cap).
        /// </summary>
        private ItemInfo ReadItemInfo()
        {
            string indexId = this.ReadString();
            ItemInfo item = new ItemInfo(this.ReadInt());
            item.IndexID = indexId;
            item.ItemPos = this.ReadShort();
            item.ItemNum = this.ReadInt();
            item.ItemIsBinding = this.ReadBool();
            item.StrengthGrade = this.ReadInt();
            item.MaxDurability = this.ReadInt();
            item.CurrDurability = this.ReadInt();
            if (item.ItemType == (int)ItemType.OUTFIT)
            {
                item.isCanStrengthen = this.ReadBool();
                item.isCanReFine = this.ReadBool();
                ReadProps(item.BasePropList, false);
                ReadProps(item.fFourValue, true);
            }
            return item;
        }

        private void ReadProps(List<PropInfo> list, bool withMax)
        {
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                PropInfo prop = new PropInfo();
                prop.nKey = this.ReadInt();
                prop.fValue = this.ReadFloat();
                if (withMax)
                {
                    prop.fMaxValue = this.ReadFloat();
                }
                list.Add(prop);
            }
        }
    }
}
