/*
 * Connects the backpack and shop UI to the server. UI code queues engine commands: swap slots,
 * delete, use, expand the bag or build a self-photo. The listeners added in VInit turn each one
 * into a RequestCommand and send it through Net. Server replies reach VHandleMessage, which routes
 * on the ProtoIndexDown id to receive handlers. These first update the cached inventory in
 * PlayerGameInfo.GetInst().GoodsInfo, then refresh BackPackManager and the window managers.
 * Several handlers also re-check red and blue drug stock to show or hide a reminder tip, but only
 * for characters of level 20 and above.
 */
using System;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    public class UIBackPackNetLogic : TLogicBase
    {
        /// <summary>
        /// Holds the pawn controller for the self-photo. AddPhotoEvent releases and clears it
        /// before it builds a new photo model.
        /// </summary>
        private PlayerController m_PlayerPhotoController = null;
        public PlayerController PlayerPhotoController
        {
            set { m_PlayerPhotoController = value; }
            get { return m_PlayerPhotoController; }
        }

		public UIBackPackNetLogic()
		{

		}
        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
        }
        public override void VInit()
        {
            base.VInit();
            VRegisterCommand();
            VAddListenerToICommandManagerPtr();
        }
        /// <summary>
        /// Each delegate is a factory that TEngineFactory keeps under its CommandType, so a command
        /// of that type can be built on demand. OnReceiveCurrencyInfo does this with CreateCommand
        /// for another type.
        /// </summary>
        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();
            TEngineFactory.RegisterCommand(CommandType.eCmdType_UpdateItemPos, delegate { return new Send_UpdateItemPos(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterDeleteItem, delegate { return new Send_DeleteItem(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_ExpandBackPack, delegate { return new Send_ExpandBackPack(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterUseItem, delegate { return new Send_UseItem(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_ExchangeStorageBack, delegate { return new Send_ExchangeStorageAndBack(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_AddSelfPhoto, delegate { return new AddSelfPhotoCommand(); });
        }
        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();
        }

        /// <summary>
        /// Each listener receives the command object queued for its CommandType. The handler casts
        /// it to the class that the matching factory in VRegisterCommand builds, so a mismatched
        /// object would make that cast throw.
        /// </summary>
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(SendUpdateItemPos,(int)CommandType.eCmdType_UpdateItemPos);//交换背包和身上装备
            CommandManager.GetIns().VAddListener(SendDelectItem, (int)CommandType.eCmdType_EnterDeleteItem);//删除道具                   
            CommandManager.GetIns().VAddListener(SendUseItem, (int)CommandType.eCmdType_EnterUseItem); //使用道具
            CommandManager.GetIns().VAddListener(SendExpandBack, (int)CommandType.eCmdType_ExpandBackPack);
            CommandManager.GetIns().VAddListener(AddPhotoEvent, (int)CommandType.eCmdType_AddSelfPhoto);//添加头像
        }
        /// <summary>
        /// Removal passes the same method groups that VAddListenerToICommandManagerPtr added. In
        /// C#, delegates made from the same method on the same instance compare equal, which lets
        /// each listener be matched and removed.
        /// </summary>
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(SendUpdateItemPos, (int)CommandType.eCmdType_UpdateItemPos);//交换背包和身上装备
            CommandManager.GetIns().VRemoveListener(SendDelectItem, (int)CommandType.eCmdType_EnterDeleteItem);//删除道具                   
            CommandManager.GetIns().VRemoveListener(SendUseItem, (int)CommandType.eCmdType_EnterUseItem); //使用道具
            CommandManager.GetIns().VRemoveListener(SendExpandBack, (int)CommandType.eCmdType_ExpandBackPack);
            CommandManager.GetIns().VRemoveListener(AddPhotoEvent, (int)CommandType.eCmdType_AddSelfPhoto);//添加头像
        }

        /// <summary>
        /// Returns true once a handler has run for the message id, and false for any id not listed
        /// here, so the caller knows this logic did not consume the message. Each handler casts the
        /// message to the Command_ type it expects for its id.
        /// </summary>
        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            switch (msCommandSys.cmd)
            {
                case (int)ProtoIndexDown.SSendPackItemList:
                    OnServerBackPackList(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.SSendPackStorageList:
                    OnServerStoragePackList(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.SSendUpdateItemPos:
                    OnServerUpdateItemPos(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.SSendUpdateItemNumber:
                    OnServerUpdateItemNumber(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.SSendDeleteItem:
                    OnServerDeleteItem(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.SSendBackPackSize:
                    OnServerBackPackSize(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.SSendPlayerWearEquipList:
                    OnServerPlayerWearEquipList(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.SSendUpdateBackPack:
                    OnServerUpdateBackPack(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.SSendSortItemBack:
                    OnServerSortItemBack(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.SSendCurrencyInfo:
                    OnReceiveCurrencyInfo(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.ShopBack:
                    getShopData(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.ShopBackData:
                    getShopBackButData(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.SSendExpandCellBack:
                    OnServerExpandCellBack(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.ShopBackDataNew:
                    Rev100402(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.ShopPurchaseSuccessBAckNew:
                    Rev100405(msCommandSys);
                    return true;
                case (int)ProtoIndexDown.SMoHeCompleteBack:
                    Rev16084(msCommandSys);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Forwards the compound result state and its count-or-position value to the MoHe window
        /// manager unchanged.
        /// </summary>
        private void Rev16084(CommandSys cmd)
        {
            Command_MoHeCompleteBack msg = (Command_MoHeCompleteBack)cmd;
            MoHeWindowManager.GetInstance().CompoundResult(msg.state, msg.countOrPos);
        }

        #region send message
        /// <summary>
        /// 交换身上装备和背包
        /// </summary>
        private void SendUpdateItemPos(IEngineCommandDataPtr cmd)
        {
            Send_UpdateItemPos event_cmd = (Send_UpdateItemPos)cmd;
            // In every sender here, the request starts with a ProtoIndexUp opcode, and the order
            // of the add calls after it sets the field order on the wire. Reordering them changes
            // the message.
            RequestCommand netCommand = new RequestCommand();
            netCommand.add((int)ProtoIndexUp.CSendChangeItemPos);
            netCommand.add(event_cmd.olditemPos);//原始格子
            netCommand.add(event_cmd.newitemPos);//目标格子
            Net.VSendMessage(netCommand);
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void SendDelectItem(IEngineCommandDataPtr cmd)
        {
            Send_DeleteItem event_cmd = (Send_DeleteItem)cmd;
            RequestCommand netCommand = new RequestCommand();
            netCommand.add((int)ProtoIndexUp.CSendDeleteItem);
            netCommand.add(event_cmd.itemPos);//格子
            Net.VSendMessage(netCommand);
        }

        private void SendUseItem(IEngineCommandDataPtr cmd)
        {
            Send_UseItem event_cmd = (Send_UseItem)cmd;
            RequestCommand netCommand = new RequestCommand();
            netCommand.add((int)ProtoIndexUp.CSendUseItem);
            netCommand.add(event_cmd.itemPos);//格子
            netCommand.add(event_cmd.useNum);//数量
            Net.VSendMessage(netCommand);
        }
        #endregion

        #region receive message
        /// <summary>
        /// 收到服务端消息背包道具列表
        /// </summary>
        private void OnServerBackPackList(CommandSys cmd)
        {
            Command_PackItemListBack msg = (Command_PackItemListBack)cmd;

            // isb and isy start true and are cleared when a DRUG_RED or DRUG_BLUE item appears in
            // this list. Each flag ends true only if that drug is absent from the message.
            bool isb = true;
            bool isy = true;
            for (int i = 0; i < msg.itemList.Count; i++)
            {
                //角色装备
                if (msg.itemList[i].ItemPos < 101)
                {
                    // Slots below 101 also go to BackPackManager as worn equipment. Every item,
                    // worn or not, is cached in GoodsInfo just below.
                    BackPackManager.GetInstance().AddPlayerEquip(msg.itemList[i], false);
                }
                if (msg.itemList[i].ItemType == (int)ItemType.DRUG_RED)
                {
                    isb = false;
                }
                if (msg.itemList[i].ItemType == (int)ItemType.DRUG_BLUE)
                {
                    isy = false;
                }
                PlayerGameInfo.GetInst().GoodsInfo.AddOrUpdateGoodsOfList(msg.itemList[i]);
            }
            // If either drug is missing from this list, the red-and-blue tip is added, but only
            // when player data exists and the level is at least 20. Example: a list with DRUG_RED
            // and no DRUG_BLUE leaves isy true, so a level 25 player gets the tip and a level 15
            // player does not. Only this message's items are checked, not the whole inventory.
            if (isb == true || isy == true)
            {
                if (PlayerGameInfo.GetInst().Data == null || PlayerGameInfo.GetInst().Data.Level < 20)
                {
                    return;
                }

                PictureSystemWindowManager.GetInst().AddBlueAndRedSystemTip(PictureSystemWindowManager.SystemTipEnum.RedAndBlue);
            }
        }

        /// <summary>
        /// 收到仓库道具列表（废弃）
        /// </summary>
        private void OnServerStoragePackList(CommandSys cmd)
        {
        }
        private void OnReceiveCurrencyInfo(CommandSys _cmd)
        {
            // The money is in PlayerGameInfo already (NetBackPackItemBack.Recevie16012): tell the windows.
            CommandManager.GetIns().VQueueCommand(TEngineFactory.CreateCommand(CommandType.eCmdType_ReceiveCurrencyInfo));
        }
        /// <summary>
        /// Applies an incremental inventory update. Each item is merged into GoodsInfo and
        /// BackPackManager, and only positions 101 to 598 also refresh their slot in the backpack
        /// window.
        /// </summary>
        private void OnServerUpdateBackPack(CommandSys cmd)
        {
            Command_PackItemListBack msg = (Command_PackItemListBack)cmd;
            bool isByItemStatus = false;
            for (int i = 0; i < msg.itemList.Count; i++)
            {
                PlayerGameInfo.GetInst().GoodsInfo.AddOrUpdateGoodsOfList(msg.itemList[i]);
                BackPackManager.GetInstance().UpdateItemList(msg.itemList[i]);
                if (msg.itemList[i].ItemPos >= 101 && msg.itemList[i].ItemPos < 599)
                {
                    NBackPackWindowManager.GetInstance().UpdateItemList(msg.itemList[i].ItemPos);
                }
                if (msg.itemList[i].ItemType == (int)ItemType.DRUG_RED
                    || msg.itemList[i].ItemType == (int)ItemType.DRUG_BLUE)
                {
                    isByItemStatus = true;
                }
            }
            // The drug check runs only if this update touched a red or blue drug and the
            // red-and-blue icon is showing. It then queries the whole cached inventory. Each
            // missing drug adds the tip, so two missing drugs add it twice, and only when both are
            // present is the icon hidden. Example: an update that uses the last blue drug leaves
            // DRUG_BLUE absent, so the tip is added and the icon is not hidden.
            if (isByItemStatus && PictureSystemWindowManager.GetInst().blueAndRedIconShow)
            {
                if (PlayerGameInfo.GetInst().Data == null || PlayerGameInfo.GetInst().Data.Level < 20)
                {
                    return;
                }
                bool isByItemState = true;
                if (!PlayerGameInfo.GetInst().GoodsInfo.isItemInfoByItemType(ItemType.DRUG_RED))
                {
                    isByItemState = false;
                    PictureSystemWindowManager.GetInst().AddBlueAndRedSystemTip(PictureSystemWindowManager.SystemTipEnum.RedAndBlue);
                }
                if (!PlayerGameInfo.GetInst().GoodsInfo.isItemInfoByItemType(ItemType.DRUG_BLUE))
                {
                    isByItemState = false;
                    PictureSystemWindowManager.GetInst().AddBlueAndRedSystemTip(PictureSystemWindowManager.SystemTipEnum.RedAndBlue);
                }
                if (isByItemState)
                {
                    PictureSystemWindowManager.GetInst().HideBlueOrRedIcon();
                }
            }
        }

        /// <summary>
        /// 角色装备列表
        /// </summary>
        private void OnServerPlayerWearEquipList(CommandSys cmd)
        {
            // Every worn item is cached in GoodsInfo and added to BackPackManager as player
            // equipment, with no position filter.
            Command_PackItemListBack msg = (Command_PackItemListBack)cmd;
            for (int i = 0; i < msg.itemList.Count; i++)
            {
                PlayerGameInfo.GetInst().GoodsInfo.AddOrUpdateGoodsOfList(msg.itemList[i]);
                BackPackManager.GetInstance().AddPlayerEquip(msg.itemList[i], false);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void OnServerDeleteItem(CommandSys cmd)
        {
            Command_DeleteItemPosBack msg = (Command_DeleteItemPosBack)cmd;

            // The item is read before DeleteGoodsByPos so its type is still known for the drug
            // check. If no item is found, isByItemStatus stays false.
            ItemInfo temp_item_info = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)msg.itempos);
            bool isByItemStatus = false;
            if (temp_item_info != null)
            {
                if (temp_item_info.ItemType == (int)ItemType.DRUG_RED
                       || temp_item_info.ItemType == (int)ItemType.DRUG_BLUE)
                {
                    isByItemStatus = true;
                }
            }

            PlayerGameInfo.GetInst().GoodsInfo.DeleteGoodsByPos((short)msg.itempos);

            // Only bag positions 101 to 599 are removed from the backpack window.
            // NewEquipWindowManager is notified for any position.
            if (msg.itempos >= 101 && msg.itempos <= 599)
            {
                NBackPackWindowManager.GetInstance().DeleteItem(msg.itempos);
            }

            NewEquipWindowManager.GetInstance().BackPackItemChange();

            // Uses the same level 20 rule as the other handlers but does not require the
            // red-and-blue icon to be showing. The tip is added once for each drug now absent from
            // the whole inventory.
            if (isByItemStatus && PlayerGameInfo.GetInst().Data != null && PlayerGameInfo.GetInst().Data.Level >= 20)
            {
                if (!PlayerGameInfo.GetInst().GoodsInfo.isItemInfoByItemType(ItemType.DRUG_RED))
                {
                    PictureSystemWindowManager.GetInst().AddBlueAndRedSystemTip(PictureSystemWindowManager.SystemTipEnum.RedAndBlue);
                }
                if (!PlayerGameInfo.GetInst().GoodsInfo.isItemInfoByItemType(ItemType.DRUG_BLUE))
                {
                    PictureSystemWindowManager.GetInst().AddBlueAndRedSystemTip(PictureSystemWindowManager.SystemTipEnum.RedAndBlue);
                }
            }
        }
        /// <summary>
        /// 服务器->客户端 背包格子数量
        /// </summary>
        private void OnServerBackPackSize(CommandSys cmd)
        {
            Command_BackPackSizeBack msg = (Command_BackPackSizeBack)cmd;
            // bagCount is passed straight to the backpack window manager.
            NBackPackWindowManager.GetInstance().OpenBackPackCount(msg.bagCount);
        }
        /// <summary>
        /// 服务器->客户端 仓库和背包交换回复
        /// </summary>
        private void OnServerExchangeStorageAndBack(CommandSys cmd)
        {
        }
        /// <summary>
        /// 更新位置
        /// </summary>
        private void OnServerUpdateItemPos(CommandSys cmd)
        {
            // Applies a move reported by the server. ChangeTwoItem updates the cache with the old
            // and new source and target positions, and each target position then takes its item
            // count from the message.
            Command_ChangeItemPosBack msg = (Command_ChangeItemPosBack)cmd;
            // Without a cached inventory, the whole reply is skipped, including the UI refresh and
            // the inheritance prompt.
            if (PlayerGameInfo.GetInst().GoodsInfo == null)
            {
                return;
            }
            PlayerGameInfo.GetInst().GoodsInfo.ChangeTwoItem(msg.oldsrcpos, msg.oldtagpos, msg.newsrcpos, msg.newtagpos);
            PlayerGameInfo.GetInst().GoodsInfo.UpDataItemCount((int)msg.oldtagpos, msg.olditemnum);
            PlayerGameInfo.GetInst().GoodsInfo.UpDataItemCount((int)msg.newtagpos, msg.newitemnum);
            BackPackManager.GetInstance().ChangeItemPos();
            //服务器通知客户端改变装备
            ItemInfo geziItemInfo = null;
            // Finds the first of the four positions in the range 1 to 14 to refresh the avatar,
            // and temp_index stops the search even if that slot is empty. Example: positions {105,
            // 3, 3, 105} pick 3; if slot 3 is empty, a placeholder with ModelID 0 at position 3
            // goes to ChangeAvate. If no position is in range, the placeholder has ItemPos 0.
            short[] indexArr = new short[] { msg.oldsrcpos, msg.oldtagpos, msg.newsrcpos, msg.newtagpos };
            short temp_index = 0;
            for (int i = 0; i < indexArr.Length; i++)
            {
                if (indexArr[i] <= 14 && indexArr[i] > 0 && geziItemInfo == null && temp_index == 0)
                {
                    geziItemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(indexArr[i]);
                    temp_index = indexArr[i];
                }
            }
            if (geziItemInfo == null)
            {
                geziItemInfo = new ItemInfo();
                geziItemInfo.ModelID = 0;
                geziItemInfo.ItemPos = temp_index;
            }
            BackPackManager.GetInstance().ChangeAvate(geziItemInfo);
            NewEquipWindowManager.GetInstance().BackPackItemChange();
            // The window receives the positions in target-then-source order, unlike ChangeTwoItem.
            NBackPackWindowManager.GetInstance().ChangeItemPos(new int[] { msg.oldtagpos, msg.oldsrcpos, msg.newtagpos, msg.newsrcpos });
            Command_ChangeItemPosBack chuanChengCommand = null;
            // The inheritance prompt is considered only if the equipment window has a first part
            // status and that status is true. The Count check guards the index.
            if (EquipWindowManager.GetInstance().equipOpenPartStatus.Count > 0 && EquipWindowManager.GetInstance().equipOpenPartStatus[0])
            {
                // Both source positions must be positive and at least one must lie in 1 to 14.
                // backItempos takes the smaller target position and equitPos the larger; example:
                // targets 5 and 130 give backItempos 5 and equitPos 130.
                if (msg.oldsrcpos > 0 && msg.newsrcpos > 0 && (msg.oldsrcpos <= 14 || msg.newsrcpos <= 14))
                {
                    short backItempos = (short)Mathf.Min(msg.oldtagpos, msg.newtagpos);
                    short equitPos = (short)Mathf.Max(msg.oldtagpos, msg.newtagpos);
                    ItemInfo backItemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(backItempos);
                    ItemInfo weareItemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(equitPos);
                    Table_ItemContent backContent = TableManager.GetItemContent(backItemInfo.ModelID);
                    Table_ItemContent wearTable = TableManager.GetItemContent(weareItemInfo.ModelID);
                    // A grade of 0 on either item ends the handler without a prompt. The cache and
                    // UI updates above have already run by this point.
                    if (backContent.grade == 0 || wearTable.grade == 0)
                    {
                        return;
                    }
                    // Both items need a grade_limit of at least 15, and JudgeIsCanChuanCheng must
                    // accept the pair, before a command is built. That command carries each item's
                    // position and IndexID for the confirmation callback.
                    if (backContent.grade_limit >= 15 && wearTable.grade_limit >= 15)
                    {
                        if (EquipWindowManager.GetInstance().JudgeIsCanChuanCheng(equitPos, backItempos, weareItemInfo.ModelID, backItemInfo.ModelID, false))
                        {
                            chuanChengCommand = new Command_ChangeItemPosBack();
                            chuanChengCommand.newsrcpos = equitPos;
                            chuanChengCommand.oldsrcpos = backItempos;
                            chuanChengCommand.newitemid = weareItemInfo.IndexID;
                            chuanChengCommand.olditemid = backItemInfo.IndexID;
                        }
                    }
                }
            }
            if (chuanChengCommand != null)
            {
                // The confirm window hands chuanChengCommand back to ChuanCheng as its data
                // argument.
                ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("传承"), StringUtil.GetText("是否直接进行传承"), ChuanCheng, null, chuanChengCommand, false);
            }
        }

        /// <summary>
        /// Confirmation callback. Only a true state sends the request, using the position and
        /// IndexID pairs stored by OnServerUpdateItemPos.
        /// </summary>
        private void ChuanCheng(bool state, object data)
        {
            if (state)
            {
                Command_ChangeItemPosBack chuanCheng = (Command_ChangeItemPosBack)data;
                EquipWindowManager.GetInstance().RequestChuanChengEquip(chuanCheng.newsrcpos, chuanCheng.newitemid, chuanCheng.oldsrcpos, chuanCheng.olditemid);
            }
        }

        /// <summary>
        /// 更新数量
        /// </summary>
        private void OnServerUpdateItemNumber(CommandSys cmd)
        {
            Command_UpdateItemNumber msg = (Command_UpdateItemNumber)cmd;
            ItemInfo itemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(msg.itemPos);
            // An update for an empty position is ignored. Otherwise the cached count is
            // overwritten with the server's value, and positions 101 to 999 refresh the backpack
            // window.
            if (itemInfo == null)
            {
                return;
            }
            int num = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(msg.itemPos).ItemNum;
            PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(msg.itemPos).ItemNum = msg.itemNumber;
            if (msg.itemPos > 100 && msg.itemPos < 1000)
            {
                NBackPackWindowManager.GetInstance().ChangeItemNumber(msg.itemPos);
            }
        }
        #endregion

        #region 背包整理、格子扩容
        /// <summary>
        /// sortType 0 reorders the backpack from sortList, while sortType 1 changes nothing here.
        /// SortComplete is signalled for every sort type.
        /// </summary>
        private void OnServerSortItemBack(CommandSys cmd)
        {
            Command_SortItem_Back msgacti = (Command_SortItem_Back)cmd;
            if (msgacti.sortType == 0)
            {
                BackPackManager.GetInstance().SortItemBackPack(msgacti.sortList);
            }
            else if (msgacti.sortType == 1)
            {
            }
            NBackPackWindowManager.GetInstance().SortComplete();
        }

        private void SendExpandBack(IEngineCommandDataPtr cmd)
        {
            Send_ExpandBackPack msgacti = (Send_ExpandBackPack)cmd;
            RequestCommand netCommand = new RequestCommand();
            netCommand.add((int)ProtoIndexUp.CSendExpandCellBack);
            netCommand.add(msgacti.itemType);//购买的类型（仓库 Or 背包）
            netCommand.add(msgacti.isAutoSell);//购买成功瞬间是否自动卖出
            netCommand.add(msgacti.itemPos);//格子
            Net.VSendMessage(netCommand);
        }

        /// <summary>
        /// A reply with isCurrent equal to 1 has no effect. Any other value reports expansion
        /// success to the backpack window.
        /// </summary>
        private void OnServerExpandCellBack(CommandSys cmd)
        {
            Command_ExpandCellBack msgacti = (Command_ExpandCellBack)cmd;
            if (msgacti.isCurrent == 1)
            { }
            else
            {
                NBackPackWindowManager.GetInstance().ExpandSuccess();
            }
        }
        #endregion

        /// <summary>
        /// identity 0 builds a preview model of the local player. Any other value asks the open
        /// look-other window to create its model instead.
        /// </summary>
        private void AddPhotoEvent(IEngineCommandDataPtr cmd)
        {
            AddSelfPhotoCommand newCmd = cmd as AddSelfPhotoCommand;
            if (newCmd.identity == 0)
            {
                // Any existing photo controller is released and the reference cleared before a new
                // model is spawned.
                if (PlayerPhotoController != null)
                {
                    PlayerPhotoController.VRelease();
                    PlayerPhotoController = null;
                }
                Vector3 pos = Vector3.zero;
                // The pooled SpiritInfo copies the local player's model, occupation and appearance
                // ids from PlayerGameInfo, so the preview matches the current outfit. IndexID
                // 99999 is the same value later set as the pawn's ActorId.
                SpiritInfo info = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
                info.ModelID = PlayerGameInfo.GetInst().Data.ModelID;
                info.Occupation = PlayerGameInfo.GetInst().Data.Occupation;
                info.OutfitAvatarId = PlayerGameInfo.GetInst().Data.OutfitAvatarId;
                info.PantsId = PlayerGameInfo.GetInst().Data.PantsId;
                info.AvatarId = PlayerGameInfo.GetInst().Data.AvatarId;
                info.HeadWearId = PlayerGameInfo.GetInst().Data.HeadWearId;
                info.DressId = PlayerGameInfo.GetInst().Data.DressId;
                info.IndexID = 99999;
                info.IsPhoto = true;
                info.Type = (int)ActorType.SecondPlayer;
                info.DouYiMustID = PlayerGameInfo.GetInst().Data.DouYiMustID;
                info.DouYiWingIDYX = PlayerGameInfo.GetInst().Data.DouYiWingIDYX;
                info.DouYiWingID = PlayerGameInfo.GetInst().Data.DouYiWingID;
                info.isSelf = false;
                // The pawn is spawned at the world origin and marked not-self. It reports to
                // BackPackManager.OnCreatePlayerOver when its avatar change finishes. That
                // callback is set before Create(26) is called, so it is in place if creation
                // finishes during that call.
                PlayerPawn playerController = (PlayerPawn)(TBaseClass.WorldPtr).SpawnActor(typeof(PlayerPawn), info, pos, Quaternion.identity);
                (playerController as PlayerPawn).IsSelf = false;
                (playerController as PlayerPawn).ActorId = 99999;
                (playerController as PlayerPawn).SetOnChangeAvaterOKCallBack(BackPackManager.GetInstance().OnCreatePlayerOver);
                (playerController as PlayerPawn).Create(26);
            }
            else
            {
                // Both the backpack window and its lookOtherWindow must exist; otherwise the
                // request is dropped.
                if(BackPackManager.GetInstance().GetWindow() != null && BackPackManager.GetInstance().GetWindow().lookOtherWindow != null)
                {
                    BackPackManager.GetInstance().GetWindow().lookOtherWindow.OnCreatePlayerModle(TBaseClass.WorldPtr);
                }
            }
        }

        private void getShopData(CommandSys cmd)
        {
            Command_ShopBack msg = (Command_ShopBack)cmd;
            // Only the first dataList entry is used, cast as ShopData.
            NPCShowWindowManage.GetInstance().SetShopData(msg.dataList[0] as ShopData);
        }
        /// <summary>
        /// The same list goes to every shop window that is open, so both may receive it.
        /// </summary>
        private void getShopBackButData(CommandSys cmd)
        {
            Command_ShopBack msg = (Command_ShopBack)cmd;
            if(NPCShowWindowManage.GetInstance().IsOpen)
            {
                NPCShowWindowManage.GetInstance().SetShopGoBackData(msg.dataList);
            }

            if(SuiShenShopManager.GetInstance().IsOpen)
            {
                SuiShenShopManager.GetInstance().SetShopGoBackData(msg.dataList);
            }
            
        }

        private void Rev100402(CommandSys cmd)
        {
            Command_ShopGoodsListBack msg = (Command_ShopGoodsListBack)cmd;
            // Passes the whole goods list message to the portable shop manager.
            SuiShenShopManager.GetInstance().OnReceiveGoodsList(msg);
        }
        /// <summary>
        /// A successful purchase triggers a fresh goods list request for the same shopType rather
        /// than a local update of the list.
        /// </summary>
        private void Rev100405(CommandSys cmd)
        {
            Command_ShopPurchaseSuccessBAck msg = (Command_ShopPurchaseSuccessBAck)cmd;
            SuiShenShopManager.GetInstance().RequestShopGoodsList(msg.shopType);
        }
    }
}
