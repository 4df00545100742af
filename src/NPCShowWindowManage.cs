/*
 * Singleton that loads, opens and closes the NPC shop window and carries its network traffic.
 * OpenShop stores the NPC id and shop type before Open; when the prefab loads, LoadResObjOk binds
 * NpcShopWindowData to an NPCShowWindow, opens the backpack, requests the shop contents and calls
 * Init. Server data is passed to SetShopData and SetShopGoBackData, which store it in the ShopData
 * singleton and redraw only if a window exists. Commands 50, 51 and 99 forward backpack-loaded,
 * backpack-item-click and currency events to the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;

/// <summary>
/// npc交易
/// </summary>
public class NPCShowWindowManage : BaseUIWindowManager
{
	public Dictionary<int,string> effInfo = new Dictionary<int, string>();
	/// <summary>
	/// `new` hides the base class's instance; GetInstance creates the manager on first use and runs
	/// VInit once.
	/// </summary>
	new static NPCShowWindowManage instance = null;
	NPCShowWindow window;
	int shopNpcID;
	int shopShellType;

	#region 重写父方法
	public NPCShowWindowManage (): base()
	{
	}

	public static NPCShowWindowManage GetInstance()
	{
		if(instance == null)
		{
			instance = new NPCShowWindowManage();
			instance.VInit();
		}
		return instance;
	}

	public override void  VInit()
	{
		base.VInit();
		strWindowName = "UI/ShopWindow";
		FullScreen = true;//是否地框类型//新窗口选择权在ＵＩ
		LoadDiKuangWindow = true;
		nUIdepth = 3;
		WindowType = UIWindowType.NPC_SHOP;
	}

	/// <summary>
	/// 注册监听
	/// </summary>
	protected override void  VAddListenerToICommandManagerPtr()
	{
		base.VAddListenerToICommandManagerPtr();
		CommandManager.GetIns().VAddListener(NewBackPackLoadOK,50);
		CommandManager.GetIns().VAddListener(NewBackPackItemClick,51);
		CommandManager.GetIns().VAddListener(upDataCopper,99);
	}

	/// <summary>
	/// 移除监听
	/// </summary>
	protected override void VRemoveListenerToICommandManagerPtr()
	{
		base.VRemoveListenerToICommandManagerPtr();
		CommandManager.GetIns().VRemoveListener(NewBackPackLoadOK,50);
		CommandManager.GetIns().VRemoveListener(NewBackPackItemClick,51);
		CommandManager.GetIns().VRemoveListener(upDataCopper,99);
	}
	protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
	{
		base.LoadResObjOk( path, obj, parameter,isPoolRes);
		if (null != m_aObj)
		{
			NpcShopWindowData dataNpc = UIObject.AddAndCreateConnection<NpcShopWindowData>(m_aObj);
			UIObject.AddAndCreateConnection<ShopItemMod> (dataNpc.ShopItemMod);
			// An existing window object is reused, but its shopWindowData is replaced with the
			// newly loaded one each time.
			if(window == null) window = new NPCShowWindow ();
			AddWindowToList(window);
			window.shopWindowData = dataNpc;
			TTools.SetLayer (m_aObj.transform, 19);
		}
		OnOpenCallBack();
		NBackPackWindowManager.GetInstance().OpenBackPack();
		// The request uses the NPC id and shop type stored by OpenShop.
		GetInstance ().sendShopOpen (shopNpcID,(byte)shopShellType);
		window.Init ();
	}

	/// <summary>
	/// 打开UI
	/// </summary>
	/// <param name="openCallBack"></param>
	public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
	{
		base.Open(openCallBack, parameter, info);
	}

	/// <summary>
	/// 关闭
	/// </summary>
	public override void Close()
	{
		// The backpack is closed and the window detached before the base close, and window is
		// cleared so the next load creates a new one.
		NBackPackWindowManager.GetInstance ().Close ();
		if(window != null)RemoveWindowFromList(window);
		if(window != null)window.Close ();
		base.Close();
		window = null;
	}

	/// <summary>
	/// 加载好新的背包
	/// </summary>
	private void NewBackPackLoadOK(IEngineCommandDataPtr cmd)
	{
		// Tab and sell listeners are attached only after the backpack reports it has loaded, and
		// the backpack is shown at the same moment.
		if(window != null){window.InitLis();
			NBackPackWindowManager.GetInstance().ShowBackPack(null,null,1,null,1,-1);
		}
	}
	/// <summary>
	/// 点击背包道具
	/// </summary>
	private void NewBackPackItemClick(IEngineCommandDataPtr cmd)
	{
		if(window != null)window.UpDataShopLotShellBtn();
	}
	private void upDataCopper(IEngineCommandDataPtr cmd)
	{
		if(window != null)window.upDataCopper();
	}
	#endregion

	#region datas
	/// <summary>
	/// 打开商店
	/// </summary>
	public void OpenShop(int npcID,byte shopType)
	{
		shopNpcID = npcID;
		shopShellType = shopType;
		Open();
	}

	/// <summary>
	/// 设置回购数据
	/// </summary>
	public void SetShopGoBackData(ArrayList lst)
	{
		// The list is replaced on every call; an element that is not an ItemInfo is added as null
		// by the `as` cast.
		ShopData.GetInstance().goBackItemList = new List<MelroLix.ARpg.GameInfo.ItemInfo> ();
		for (int i = 0; i < lst.Count; i++) {
			ShopData.GetInstance().goBackItemList.Add (lst[i] as MelroLix.ARpg.GameInfo.ItemInfo);
		}
		if(window != null)window.SetShopGoBackData ();
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="sd">商店数据对象</param>
	public void SetShopData(ShopData sd)
	{
		if (sd == null ) {
			return;
		}
		ShopData.GetInstance ().npcID = sd.npcID;
		ShopData.GetInstance ().npcType = sd.npcType;
		ShopData.GetInstance().zItem = sd.zItem;
		// npcType 1 shows tab 0 and any other type shows tab 1, with isRev left true so the
		// single-group rule in NPCShowWindow.SetShopData applies.
		if(window != null)window.SetShopData (sd.npcType == 1 ? 0 : 1);
	}
	#endregion

	#region//向服务器发送消息

	/// <summary>
	/// 打开商店
	/// </summary>
	public void sendShopOpen(int npcID = 1012,byte type = 2)
	{
		RequestCommand data = new RequestCommand();
		// The first value is the message id, and the fields follow in the order the server reads
		// them.
		data.add(25000);
		data.add(npcID);
		data.add(type);
		Net.VSendMessage(data);
	}

	/// <summary>
	/// 交易
	/// </summary>
	/// <param name="type">0：购买  1：批量出售</param>
	/// <param name="item">itemModleId</param>
	/// <param name="num">数量</param>
	/// <param name="moneyType">1:使用绑定金子   2：使用普通金子</param>
	public void sendShopTrade(byte type, byte shopType, int item,int num, byte moneyType)
	{
		RequestCommand data = new RequestCommand();
		data.add(25002);
		data.add (type);
		data.add (shopType);
		data.add(item);
		data.add (num);
		data.add (moneyType);
		Net.VSendMessage(data);
	}

	/// <summary>
	/// 回购物品
	/// </summary>
	public void sendShopGoBackBuy(string uuid)
	{
		RequestCommand data = new RequestCommand();
		data.add(25105);
		data.add (uuid);
		Net.VSendMessage(data);
	}
	#endregion
}
