/*
 * Manages the full-screen shop window and relays shop network traffic to it. A lazily created
 * singleton configures the window in VInit. Open or OpenShop starts loading, and LoadResObjOk
 * binds the loaded object's ShopWindowData to a SuiShenShopWindow. Setup then finishes at once if
 * the backpack is already open, or later in NewBackPackLoadOK after the backpack reports its load
 * through command 50. Goods and buyback lists are passed to the window only while it exists, and
 * list, refresh and purchase requests go out through Net. Close tears the window down and clears
 * the reference, so the next load builds a fresh one.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;
using System.Collections.Generic;

public class SuiShenShopManager :BaseUIWindowManager
{
	/// <summary>
	/// Created and initialised on the first GetInstance call.
	/// </summary>
	static SuiShenShopManager instance = null;
    /// <summary>
    /// Set in LoadResObjOk and cleared in Close; most methods here do nothing while it is null.
    /// </summary>
    public SuiShenShopWindow window = null;

    /// <summary>
    /// Set by OpenShop and read once loading finishes, to decide whether the window starts in
    /// lot-sell selection mode.
    /// </summary>
    bool isOpenLotShell = false;

    #region 唯一访问互调方法
    /// <summary>
    /// Returns null before the resource has loaded and after Close.
    /// </summary>
    public SuiShenShopWindow GetWindow()
    {
        if (null == window)
        {

            return null;
        }
        return window;
    }
    public static SuiShenShopManager GetInstance()
    {
        if (null == instance)
        {
            instance = new SuiShenShopManager();
            // VInit runs only here, so the window settings are in place before any Open.
            instance.VInit();
        }
        return instance;
    }
    #endregion

    public override void VInit()
    {
        base.VInit();

        strWindowName = "UI/SuishenshopWindow";
        FullScreen = true;

        LoadDiKuangWindow = true;
        nUIdepth = 3;
        WindowType = UIWindowType.SUI_SHEN_SHOP;
    }

    #region 添加指令
    protected override void VAddListenerToICommandManagerPtr()
    {
        base.VAddListenerToICommandManagerPtr();

        // The same handlers and ids are removed in VRemoveListenerToICommandManagerPtr; both lists
        // must stay in step or a handler stays registered.
        CommandManager.GetIns().VAddListener(NewBackPackLoadOK, 50);
        CommandManager.GetIns().VAddListener(NewBackPackItemClick, 51);
    }
    protected override void VRemoveListenerToICommandManagerPtr()
    {
        base.VRemoveListenerToICommandManagerPtr();

        CommandManager.GetIns().VRemoveListener(NewBackPackLoadOK, 50);
        CommandManager.GetIns().VRemoveListener(NewBackPackItemClick, 51);
    }

    #endregion
    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        // m_aObj is the object produced by the base load; without it no window is bound, but the
        // open callback and backpack handling below still run.
        if (null!=m_aObj)
        {

            ShopWindowData data = UIObject.AddAndCreateConnection<ShopWindowData>(m_aObj);

            UIObject.AddAndCreateConnection<ShopItemMod>(data.ShopItemMod);
            // A window left from an earlier load is reused rather than replaced.
            if (window == null) 
            {
                window = new SuiShenShopWindow();
            }
            AddWindowToList(window);
            window.shopWindowData = data;
            MelroLix.ARpg.Engine.TTools.SetLayer(m_aObj.transform, (int)GameParamConfig.ELayers.Elayers_UI);

        }

        OnOpenCallBack();
        
        // When the backpack is already open the full setup runs here; otherwise the backpack is
        // opened and InitLis, lot-sell mode and the white-equipment prompt wait for
        // NewBackPackLoadOK.
        if (NBackPackWindowManager.GetInstance().IsOpen)
        {
            NBackPackWindowManager.GetInstance().ShowBackPack(null,null, 1);

            if (window!=null)
            {
                window.Init();
                // InitLis registers OnChange on the lot-sell toggle, so it must run before
                // OnChangeLotShell for that toggle change to open lot selection in the backpack.
                window.InitLis();
                if (isOpenLotShell) 
                {
                    window.OnChangeLotShell();
                }
                // Offers to sell every white-quality item; ShellWhite receives the answer.
                if (PlayerGameInfo.GetInst().GoodsInfo.isItemPosByColor(EQUIP_QUALITY.WHITE_QUALITY))
                {
                    ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("出售白装"), StringUtil.GetText("是否自动出售全部白色品质装备"), ShellWhite);
                }
               
            }
        }
        else
        {
            NBackPackWindowManager.GetInstance().OpenBackPack();

            if (window != null)
            {
                window.Init();
            }
        }
            
    }

    public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);
        // Points the frame's back button at Back while the shop is open.
        DiKuangWindowManager.GetInstance().ChangeBtn(true, Back);
    }
    public void Back()
    {
        // Clears the back button before closing so it no longer routes here.
        DiKuangWindowManager.GetInstance().ChangeBtn(true, null);
        Close();
        BackPackManager.GetInstance().Open();
    }
    /// <summary>
    /// man is closed only when isClose is true and man is not null; isLotShell is stored before
    /// Open so the load path can read it.
    /// </summary>
    public void OpenShop(BaseUIWindowManager man = null,bool isClose = true, bool isLotShell = false)
    {
        if (isClose && man != null)
        {
            man.Close();
        }
        isOpenLotShell = isLotShell;
        Open();
    }
    public void OnChangeLotShell() 
    {
        if (window != null) 
        {
            window.OnChangeLotShell();
        }
    }

	public override void Close ()
	{
		if(null == window)
		{
			return;
		}
		if (null != window)
		{
			RemoveWindowFromList(window);
		}
		if(null != window)
		{
			window.Close();
		}
		
		base.Close ();	
		// With the window nulled, a repeated Close returns early and the next load creates a new
		// window.
		window = null;
	}

    void NewBackPackLoadOK(IEngineCommandDataPtr cmd)
    {

        if (null != window)
        {
            // Deferred setup for the case where LoadResObjOk had to open the backpack first; it
            // matches the already-open branch there.
            window.InitLis();
            NBackPackWindowManager.GetInstance().ShowBackPack(null,null, 1);

            if (isOpenLotShell)
            {
                window.OnChangeLotShell();
            }
            if (PlayerGameInfo.GetInst().GoodsInfo.isItemPosByColor(EQUIP_QUALITY.WHITE_QUALITY))
            {
                ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("出售白装"), StringUtil.GetText("是否自动出售全部白色品质装备"), ShellWhite);
            }
        }
    }

    void ShellWhite(bool state,object data)
    {
        // A declined prompt sends nothing.
        if (state) 
        {
            List<int> shellItemPosLst = PlayerGameInfo.GetInst().GoodsInfo.GetItemPosByColor(EQUIP_QUALITY.WHITE_QUALITY);
            for (int i = 0; i < shellItemPosLst.Count; i++)
            {
                // Sends one sell trade per white-quality position, using the list as it stands
                // when the answer arrives.
                NPCShowWindowManage.GetInstance().sendShopTrade(1, (byte)ShopData.GetInstance().npcType, shellItemPosLst[i], 1, 1);
            }
        }
    }

    //选择物品
    void NewBackPackItemClick(IEngineCommandDataPtr cmd) 
    {
        if (null != window)
        {
            // Selection changes in the backpack re-tint the lot-sell button.
            window.UpDataShopLotShellBtn();
        }
    }

	public void OnReceiveGoodsList(Command_ShopGoodsListBack cmdData) 
	{
		if(null != window)
		{
			window.OnReceiveGoodsList(cmdData);
		}
	}
	public void SetShopGoBackData(System.Collections.ArrayList lst) 
	{
		// The previous buyback list is replaced, not merged; entries that are not ItemInfo become
		// null through the as cast.
		ShopData.GetInstance().goBackItemList = new List<ItemInfo>();
		for (int i = 0; i < lst.Count; i++) 
		{
			ShopData.GetInstance().goBackItemList.Add(lst[i] as ItemInfo);
		}
		if(null != window)
		{
			// The window redraws only if the buyback tab is showing.
			window.ShowPurchaseBackList();
		}
	}


	public void RequestShopGoodsList(byte shopType)
	{
		RequestCommand cmd = new RequestCommand();
		// The first field is the request code, followed by the shop type.
		cmd.add(100400);
		cmd.add(shopType);
        Net.VSendMessage(cmd);
	}


	public void RequestRefreshItems(byte refreshType)
	{
		RequestCommand cmd = new RequestCommand();
		cmd.add(100401);
		cmd.add(refreshType);
        Net.VSendMessage(cmd);
	}


	public void RequestPurchaseGoods(int gridID, int itemID, byte purchaseType)
	{
		// Nothing is sent unless the window data exists and gridID is 1 to 9 or 101 to 109; for
		// example, 105 passes while 10 is dropped without notice.
		if(null != window && null != window.shopWindowData && ((gridID >= 1 && gridID <= 9)||
            (gridID >= 101 && gridID <= 109)))
		{
			RequestCommand cmd = new RequestCommand();
			cmd.add(100404);
			cmd.add(gridID);
			cmd.add(itemID);
			// 个人0 普通商城 1(金币购买)  vip商城 2(晶钻购买)
			if(window.shopWindowData.currShopOnShow == 0)
			{
				cmd.add((byte)1);
			} else
			{
				// Every tab other than 0 takes this branch.
				cmd.add((byte)PurchaseType.VipBuy);
			}
            Net.VSendMessage(cmd);
		}
	}

}
