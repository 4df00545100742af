/*
 * Runs the full-screen backpack window. Once the window prefab loads, it builds a BackPackWindow,
 * binds its data components, and decides whether the NBackPackWindowManager bag panel should be
 * opened, refreshed or closed. openPanelType is set before Open; receive_25006, for example, sets
 * it to OTHER_PLAYER. LoadResObjOk and the back-button handler read it, and Close resets it to
 * ALL. Close also unloads the effect bundles cached in effIndex. The other methods queue item-use
 * and item-move commands, send shop requests, and keep the displayed player model, equipment and
 * avatar parts in step with item changes.
 */
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;
//打开背包相关窗口的类型
public class BackPackManager : BaseUIWindowManager
{
    /// <summary>
    /// Null until LoadResObjOk builds the window and again after Close, so most callbacks test it
    /// first and do nothing while no window exists.
    /// </summary>
    BackPackWindow backwindow = null;
    /// <summary>
    /// Maps a model-info id to the asset-bundle path loaded for it. LoadResObjOk adds entry 23518
    /// when it is absent, and Close unloads every stored path and empties the map.
    /// </summary>
    public Dictionary<int, string> effIndex = new Dictionary<int,string>();
    /// <summary>
    /// Panel mode read by LoadResObjOk when the prefab finishes loading and by OnClickBackEvent. It
    /// must be set before Open to take effect, and Close resets it to ALL.
    /// </summary>
    private int openType = (int)BackPackType.ALL;
    public int shopNpcID = 1012;
    public byte shopShellType = 2; //假堂主商铺的样式
    
    /// <summary>
    /// Returns null before LoadResObjOk has run and after Close, so callers must check the result.
    /// </summary>
    public BackPackWindow GetWindow()
    {
        if (backwindow == null)
        {
            return null;
        }
        return backwindow;
    }
    
    public int openPanelType
    {
        set { this.openType = value; }
        get { return openType; }
    }

    /// <summary>
    /// Base registrations run first. Account responses refresh the attribute sub-window, and
    /// NewBackPackLoadOK finishes wiring once the bag panel has loaded.
    /// </summary>
    protected override void VAddListenerToICommandManagerPtr()
    {
        base.VAddListenerToICommandManagerPtr();
        CommandManager.GetIns().VAddListener(upDataCharDate, (int)EngineCommandType.MSG_GET_ACOUNT_RESPONSE);
        CommandManager.GetIns().VAddListener(NewBackPackLoadOK, (int)EngineCommandType.NewBackPackLoadOK);
    }

    private void upDataCharDate(IEngineCommandDataPtr cmd)
    {
        // Refreshes only when that sub-window exists and is active, so account responses that
        // arrive while it is hidden or the window is closed are ignored.
        if (backwindow != null && backwindow.shuXingWindow != null && backwindow.shuXingWindow.gameObject.activeSelf)
        {
            backwindow.shuXingWindow.UpDateValue(true);
        }
    }

    /// <summary>
    /// 打开查看其他玩家的人物属性
    /// </summary>
    public void OpenLookOtherPlayer(int otherPlayerID)
    {
        // Fields are packed in this order: message id, target player id, then the fixed 0, and the
        // request is sent through Net.
        RequestCommand rc = new RequestCommand();
        rc.add((int)CommandID.MSG_OTHER_PLAYER_INFO_REQUST);
        rc.add(otherPlayerID);
        rc.add(0);//协议需要，其状态该给0.
        Net.VSendMessage(rc);
    }

    /// <summary>
    /// Forwards the finished player model to each consumer that is currently showing: this window's
    /// model slot, the RoleInfoWindowManager window and the ChengHaoWindowManager window.
    /// </summary>
    public void OnCreatePlayerOver()
    {
        if (backwindow != null)
        {
            backwindow.OnCreatePlayerModle();
        }
        if (RoleInfoWindowManager.GetInst().IsOpen)
        {
            RoleInfoWindowManager.GetInst().GetWindow().CreatePlayerModel();
        }
        if (ChengHaoWindowManager.GetInstance().IsOpen)
        {
            ChengHaoWindowManager.GetInstance().CreatePlayerPhotoOver();
        }

    }
    
    /// <summary>
    /// Load callback for the effect requested in LoadResObjOk. It instantiates the asset only if
    /// the load produced an object and the window, its data and the diZuoEffect holder still exist,
    /// because the window may have closed before the load finished. Offset and scale are set in
    /// that holder's local space.
    /// </summary>
    private void OnLoadProgressEffOver(string path, Object obj, object parameter, bool isPoolRes)
    {
        if (obj && backwindow != null && backwindow.backBackWindwoData != null && backwindow.backBackWindwoData.diZuoEffect != null)
        {
            GameObject effect = Object.Instantiate(obj) as GameObject;
            effect.SetParent(backwindow.backBackWindwoData.diZuoEffect);
            effect.transform.localPosition = new Vector3(0, -0.07f, 1f);
            effect.transform.localScale = new Vector3(320, 320, 320);
        }
    }

    /// <summary>
    /// Same pattern as OnCreatePlayerOver, but for the model in the other-player view.
    /// </summary>
    public void OnCreatePlayerOverOther()
    {
        if (backwindow != null && backwindow.lookOtherWindow != null)
        {
            backwindow.lookOtherWindow.CreatePlayerModel();
        }
    }

    /// <summary>
    /// Creates the shared instance stored on UIManager on first use and runs VInit on it once, so
    /// the window settings are in place before any Open.
    /// </summary>
    public static BackPackManager GetInstance()
    {
        if (UIManager.backPackManager == null)
        {
            UIManager.backPackManager = new BackPackManager();
            UIManager.backPackManager.VInit();
        }
        return UIManager.backPackManager;
    }

    /// <summary>
    /// Sets the prefab path, depth, bottom-frame flag, full-screen mode and window type that the
    /// base class uses when opening.
    /// </summary>
    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/N_BeibaoWindow";
        nUIdepth = (int)World2DUIDepth.YinDao;
        this.LoadDiKuangWindow = true;
        this.FullScreen = true;
        this.WindowType = UIWindowType.BACKPACK;
    }

    /// <summary>
    /// Fires once the bag panel has loaded. It binds this window's listeners and shows the bag with
    /// mode 1, and does nothing if this window has not been built.
    /// </summary>
    private void NewBackPackLoadOK(IEngineCommandDataPtr cmd)
    {
        if (backwindow != null)
        {
            backwindow.InitListener();
            NBackPackWindowManager.GetInstance().ShowBackPack(null, null, 1);
        }
    }

    /// <summary>
    /// The base call sets m_aObj. If that is null no window is built, but OnOpenCallBack and the
    /// effect request below still run.
    /// </summary>
    protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if(null != m_aObj)
        {
            backwindow = new BackPackWindow();
            BackPackWindowData backPackWindowData = null;
            ShuXingWindowData sDatas = null;
            LoocOtherWindowData loocDatas = null;
            // Each UIObject on the root is matched by targetName to the data class it binds to,
            // and BackPackWindowData also binds its two shop item templates. A data class with no
            // matching component leaves its variable null.
            UIObject[] m_uiObject = m_aObj.GetComponents<UIObject>();
            for (int j = 0; j < m_uiObject.Length; j++)
            {
                if (m_uiObject[j].targetName == "BackPackWindowData")
                {
                    backPackWindowData = UIObject.AddAndCreateConnection<BackPackWindowData>(m_aObj, m_uiObject[j]);
                    UIObject.AddAndCreateConnection<ShopItemMod>(backPackWindowData.ShopItemMod, null);
                    UIObject.AddAndCreateConnection<ShopItemMod>(backPackWindowData.ShopItemMod1, null);
                }
                if (m_uiObject[j].targetName == "ShuXingWindowData")
                {
                    sDatas = UIObject.AddAndCreateConnection<ShuXingWindowData>(m_aObj, m_uiObject[j]);
                }
                if (m_uiObject[j].targetName == "LoocOtherWindowData")
                {
                    loocDatas = UIObject.AddAndCreateConnection<LoocOtherWindowData>(m_aObj, m_uiObject[j]);
                }
            }

            // Hides the first two opShowHide entries and shows all the others, skipping null
            // entries. This loop requires the BackPackWindowData component to have been found.
            for (int i = 0; i < backPackWindowData.opShowHide.Length; i++)
            {
                if (i < 2 && backPackWindowData.opShowHide[i] != null)
                {
                    backPackWindowData.opShowHide[i].gameObject.SetActive(false);
                }
                else if (backPackWindowData.opShowHide[i] != null)
                {
                    backPackWindowData.opShowHide[i].gameObject.SetActive(true); 
                }
            }

            // Init with data runs before the window is registered and before the sub-window data
            // is assigned, so the parameterless Init and SetShowPanelType see both data objects
            // set.
            this.backwindow.Init(backPackWindowData);
            AddWindowToList(backwindow);
            this.backwindow.shuXingWindowData = sDatas;
            this.backwindow.lookOtherWindowData = loocDatas;

            TTools.SetLayer(m_aObj.transform, (int)Layer.NGUI);
            this.backwindow.Init();
            this.backwindow.SetShowPanelType(this.openPanelType);
            // Routes the bottom frame's back button to OnClickBackEvent.
            DiKuangWindowManager.GetInstance().backOnClick = OnClickBackEvent;
            // If the bag panel is already open, it is closed for the other-player view or reshown
            // otherwise, and listeners are bound here. If it is closed, it is opened unless
            // another player is being viewed. After OpenBackPack, listener binding is left to
            // NewBackPackLoadOK; in the other-player case listeners are bound directly.
            if (NBackPackWindowManager.GetInstance().IsOpen)
            {
                if (openPanelType == (int)BackPackType.OTHER_PLAYER)
                {
                    NBackPackWindowManager.GetInstance().Close();
                }
                else
                {
                    NBackPackWindowManager.GetInstance().ShowBackPack(null, null, 1);
                }
                this.backwindow.InitListener();
            }
            else if(openPanelType != (int)BackPackType.OTHER_PLAYER)
            {
                NBackPackWindowManager.GetInstance().OpenBackPack();
            }
            else
            {
                backwindow.InitListener();
            }
            //箭头指向人物装备
            ShortCutArrowWindowManager.GetInstance().ShowOrOpen(ShortCutArrowWindowManager.FromWindow.BeiBao);
        }

        OnOpenCallBack();
        // Requests effect model 23518 only when it is not already in effIndex. The path is
        // recorded before the asynchronous load starts, and OnLoadProgressEffOver attaches the
        // result.
        if (!BackPackManager.GetInstance().effIndex.ContainsKey(23518))
        {
            Table_ModelInfo info = TableManager.GetModelInfo(23518);
            if (info != null)
            {
                BackPackManager.GetInstance().effIndex.Add(23518, info.strFileName);
                ResourceLoad.Load(info.strFileName, OnLoadProgressEffOver, null, false, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
            }
        }
    }

    /// <summary>
    /// In the SHI_LIAN and RONG_LIAN modes the back button only returns to the player panel inside
    /// this window. In every other mode it closes the bag panel and the bottom frame and opens the
    /// role-info window.
    /// </summary>
    public void OnClickBackEvent()
    {
        switch (openPanelType)
        {
            case (int)BackPackType.SHI_LIAN:
            case (int)BackPackType.RONG_LIAN:       
                backwindow.showPlayerPanel(); 
                break;
            default:
                NBackPackWindowManager.GetInstance().Close();
                DiKuangWindowManager.GetInstance().OnClickClose(false);
                RoleInfoWindowManager.GetInst().Open();
                break;
        }
    }

    public override void Open(CallBackDelegate openCallBack = null, object parameter = null, LoadWindowInfo info = null)
    {
        base.Open(openCallBack, parameter, info);
    }
    
    /// <summary>
    /// Does nothing if no window was built. Otherwise it unloads each cached effect bundle and
    /// releases backpack icons and sounds. It then closes the base window, unregisters and drops
    /// the window, deletes the actors with ids 99999 and 99998, and resets the static state on
    /// ShuXingWindow and LoocOtherWindow.
    /// </summary>
    public override void Close()
    {
        if (backwindow == null)
            return;

        openPanelType = (int)BackPackType.ALL;

        if (this.effIndex.Count > 0)
        {
            List<string> list = new List<string>(this.effIndex.Values);
            for (int j = 0; j < list.Count; j++)
            {
                ResourceLoad.UnLoadAssetBundle(list[j], null);
            }
            this.effIndex.Clear();
        }

        IconManager.UnLoadResources(ResourcesReferenceTypeEnum.BackPack);
        SoundManager.UnLoadSoundRes(WindowSoundSource.BeiBao);
        base.Close();
        openPanelType = (int)BackPackType.ALL;
        RemoveWindowFromList(backwindow);
        backwindow = null;
        ActorsManager.Instance.DelActor((int)ActorType.PLAYER, 99999);
        ActorsManager.Instance.DelActor((int)ActorType.PLAYER, 99998);
        
        ShuXingWindow.isAdd = false;
        LoocOtherWindow.lopInfo = null;
        // Closes the bag panel's lot-selection view as part of teardown.
        CloseLotItemSelect(true);
    }
    /// <summary>
    /// 清空道具列表
    /// </summary>
    public void ClearItemList()
    {
        PlayerGameInfo.GetInst().GoodsInfo.ClearAllGoods();
    }
    /// <summary>
    /// 玩家自己身体穿上了装备
    /// </summary>
    public void AddPlayerEquip(ItemInfo item, bool playsound)
    {
        // Equipping marks the item as bound.
        item.ItemIsBinding = true;
        if (playsound)
        {
            PlayUseEquipSound(item.ModelID);
        }
    }

    /// <summary>
    /// Looks up the item's useSoundId, parses it as an int and plays that sound on actor 99999.
    /// Nothing plays if the item entry, the sound entry, that actor or its PawnModule is missing,
    /// and int.Parse throws if useSoundId is not a valid integer.
    /// </summary>
    public void PlayUseEquipSound(int id)
    {
        Table_ItemContent itemContent = TableManager.GetItemContent(id);
        if (itemContent != null)
        {
            int soundId = int.Parse(itemContent.useSoundId);
            Table_SoundListInfo info = TableManager.GetSoundInfo(soundId);
            PlayerPawn player = (PlayerPawn)ActorsManager.Instance.GetActorById(99999);
            if (info != null && player != null && player.PawnModule != null)
            {
                player.PawnModule.VPlaySound(info.filename);
            }
        }
    }
    /// <summary>
    /// 修改物品列表中的某一个物品
    /// </summary>
    public void UpdateItemList(ItemInfo item)
    {
        // Null items are ignored. An item at position 14 or lower makes an open window redraw its
        // worn equipment.
        if (item == null)
        {
            return;
        }
        if (backwindow != null)
        {
            if (item.ItemPos <= 14)//等于身上道具
            {
                backwindow.InitPlayerWearEquip();
            }
        }
        Table_ItemContent ic = TableManager.GetItemContent(item.ModelID);
        if(ic != null && true == ic.use_suggest && item.ItemType != (int)ItemType.EXP_CARD)
        {
            NewEquipYinDaoVo cEquipInfo = new NewEquipYinDaoVo();
            cEquipInfo.uuid = item.IndexID;
            cEquipInfo.mid = item.ModelID;
            cEquipInfo.fightNum = -1;
            List<NewEquipYinDaoVo> itemList = new List<NewEquipYinDaoVo>();
            itemList.Add(cEquipInfo);
        }
    }
    
    /// <summary>
    /// Closes normal windows and stores the info where LoocOtherWindow reads it. The mode is set to
    /// OTHER_PLAYER before Open because LoadResObjOk reads it when the window loads.
    /// </summary>
    public void receive_25006(LookOtherPlayerInfo info)
    {
        UIWindowContorl.GetInstance().CloseNormalWindow();
        LoocOtherWindow.lopInfo = info;
        openPanelType = (int)BackPackType.OTHER_PLAYER;
        this.Open();
    }
    /// <summary>
    /// 排序后物品列表数据
    /// </summary>
    public void SortItemBackPack(List<SortItemInfo> sortItemList)
    {
        // Empty input changes nothing. Each listed item found by uuid is removed from its old slot
        // and given its new position, count and new flag; uuids not found are skipped. Slots 101
        // to 599 are then cleared and the collected items are re-added, so an item in that range
        // that is not listed is dropped. Example: A at 105 and B at 110, sorted to 101 and 102,
        // end up only at 101 and 102.
        if (sortItemList.Count > 0)
        {
            List<ItemInfo> m_List = new List<ItemInfo>();
            List<string> mlist = new List<string>();
            for (int i = 0; i < sortItemList.Count; i++)
            {
                ItemInfo item = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByUuid(sortItemList[i].ItemIndex);
                if (item != null)
                {
                    PlayerGameInfo.GetInst().GoodsInfo.DeleteGoodsByPos(item.ItemPos);
                    item.ItemPos = sortItemList[i].itemPos;
                    item.ItemNum = sortItemList[i].itemNum;
                    item.isNewItem = sortItemList[i].isNewItem;
                    m_List.Add(item);
                }
            }
            PlayerGameInfo.GetInst().GoodsInfo.DeleteItemRange(101, 599);
            for (int i = 0; i < m_List.Count; i++)
            {
                PlayerGameInfo.GetInst().GoodsInfo.AddOrUpdateGoodsOfList(m_List[i]);
            }
            mlist.Clear();
            m_List.Clear();
        }
    }
    /// <summary>
    /// Redraws worn equipment after an item moves, if the window is built.
    /// </summary>
    public void ChangeItemPos()
    {
        if (backwindow != null)
        {
            backwindow.InitPlayerWearEquip();
        }
    }

    /// <summary>
    /// Returns early if the item, player data or actor 99999 is missing, or if this window is
    /// closed. Otherwise the item's model gives an avatar id (0 when ModelID is 0), which replaces
    /// one body slot while the other three come from the actor's data. The new id is then stored in
    /// the player data. Example: a YI_FU item with avatar 7 calls ChangeAvatarAndWeapon(head, 7,
    /// pants, outfit) and sets DressId to 7. Items in other slots change nothing.
    /// </summary>
    public void ChangeAvate(ItemInfo OneItem)
    {
        if (OneItem == null || PlayerGameInfo.GetInst().Data == null)
        {
            return;
        }
        Actor player = ActorsManager.Instance.GetActorById((int)ActorType.PLAYER, 99999);
        if (player == null)
        {
            return;
        }
        int modelID = 0;
        if (OneItem.ModelID != 0)
        {
            modelID = TableManager.GetItemContent(OneItem.ModelID).avatar_id;
        }
        if (GetInstance().IsOpen == false)
        {
            return;
        }

        switch (OneItem.ItemPos)
        {
            case (short)EquipPlace.MIAN_SHA:
                (player as PlayerPawn).ChangeAvatarAndWeapon(player.Data.HeadWearId, player.Data.DressId, player.Data.PantsId, modelID);
                PlayerGameInfo.GetInst().Data.OutfitAvatarId = modelID;
                break;
            case (short)EquipPlace.MAO_ZI:
                (player as PlayerPawn).ChangeAvatarAndWeapon(modelID, player.Data.DressId, player.Data.PantsId, player.Data.OutfitAvatarId);
                PlayerGameInfo.GetInst().Data.HeadWearId = modelID;
                break;
            case (short)EquipPlace.YI_FU:
                (player as PlayerPawn).ChangeAvatarAndWeapon(player.Data.HeadWearId, modelID, player.Data.PantsId, player.Data.OutfitAvatarId);
                PlayerGameInfo.GetInst().Data.DressId = modelID;
                break;
            case (short)EquipPlace.KU_ZI:
                (player as PlayerPawn).ChangeAvatarAndWeapon(player.Data.HeadWearId, player.Data.DressId, modelID, player.Data.OutfitAvatarId);
                PlayerGameInfo.GetInst().Data.PantsId = modelID;
                break;
        }
    }
    
    /// <summary>
    /// Builds the move command through TEngineFactory and queues it on CommandManager instead of
    /// sending it directly.
    /// </summary>
    public void SendChangeItemPosServer(short oldPos, short newPos)
    {
        Send_UpdateItemPos cmd = (Send_UpdateItemPos)TEngineFactory.CreateCommand(CommandType.eCmdType_UpdateItemPos);
        cmd.olditemPos = oldPos;
        cmd.newitemPos = newPos;
        CommandManager.GetIns().VQueueCommand(cmd);
    }
    
    /// <summary>
    /// Returns silently while FengYunBangWindowManager.battleFlag is set, and shows a message and
    /// returns when MainWindowManager disallows goods use. Otherwise it queues a command to use num
    /// items at pos.
    /// </summary>
    public void SendUseItemServer(short pos, int num = 1)
    {
        if (FengYunBangWindowManager.battleFlag)
        {
            return;
        }
        if(!MainWindowManager.GetInstance().isCanUseGoods)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("被禁止使用物品"));
            return;
        }
        Send_UseItem cmd = (Send_UseItem)TEngineFactory.CreateCommand(CommandType.eCmdType_EnterUseItem);
        cmd.itemPos = pos;
        cmd.useNum = num;
        CommandManager.GetIns().VQueueCommand(cmd);
    }

    /// <summary>
    /// 购买商铺的道具
    /// </summary>
    public void sendShopTrade(byte type, byte shopType, int item, int num, byte moneyType)
    {
        // Fields go out in this order: message id, type, shopType, item, num, moneyType.
        RequestCommand rc = new RequestCommand();
        rc.add((int)CommandID.MSG_SHOP_TRADE_REQUEST);
        rc.add(type);
        rc.add(shopType);
        rc.add(item);
        rc.add(num);
        rc.add(moneyType);
        Net.VSendMessage(rc);
    }

    /// <summary>
    /// 请求商铺的服务器商品数据
    /// </summary>
    public void RequestShopGoodsList(byte shopType)
    {
        RequestCommand rc = new RequestCommand();
        rc.add((int)CommandID.MSG_NEW_SHOP_OPEN);
        rc.add(shopType);
        Net.VSendMessage(rc);
    }
    /// <summary>
    /// 请求刷新商铺物品
    /// </summary>
    public void RequestRefreshItems(byte refreshType)
    {
        RequestCommand rc = new RequestCommand();
        rc.add((int)CommandID.MSG_REQUEST_REFRESH_ITEMS);
        rc.add(refreshType);
        Net.VSendMessage(rc);
    }
    /// <summary>
    /// 创建玩家头像
    /// </summary>
    public void CreatePlayerPhoto(int creatMe = 0)
    {
        // Deletes the existing actor before queueing the photo command. creatMe 1 targets actor
        // 99998 and any other value targets 99999; creatMe is also passed as the command's
        // identity.
        int modeID = 99999;
        if(creatMe == 1)
        {
            modeID = 99998;
        }
        ActorsManager.Instance.DelActor((int)ActorType.PLAYER, modeID);
        AddSelfPhotoCommand commandign = (AddSelfPhotoCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_AddSelfPhoto);
        commandign.identity = creatMe;
        CommandManager.GetIns().VQueueCommand(commandign);
    }
    public void CloseLotItemSelect(bool isCloseWindow = false)
    {
        NBackPackWindowManager.GetInstance().OpenOrCloseLotSelect( false, null );
    }
}
