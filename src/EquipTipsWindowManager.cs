/*
 * Shows equipment item tips in a window whose manager is created lazily and kept in a UIManager
 * field. GetInstance builds and configures the manager on first use. ShowEquipTips closes any open
 * item tips, then shows the item at once if the window is loaded, or calls Open with
 * OpenTipsWIndow as the callback and the item as the parameter. LoadResObjOk connects data
 * components to the loaded object before creating the window, and Close releases tip icons and
 * drops the window and data.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;

public class EquipTipsWindowManager : BaseUIWindowManager
{
	private EquipTipsWindow _window;
	private EquipTipsWindowData data;

	#region init
	public EquipTipsWindowManager ()
	{

	}


	/// <summary>
	/// The manager is created and VInit is run only while the UIManager field is null, so later
	/// calls return the same instance.
	/// </summary>
	public static EquipTipsWindowManager GetInstance()
	{
		if(UIManager.equipTipsWindowManager == null)
		{
			UIManager.equipTipsWindowManager = new EquipTipsWindowManager();
			UIManager.equipTipsWindowManager.VInit();
		}
		return UIManager.equipTipsWindowManager;
	}
	
	public override void VInit()
	{
		base.VInit();

		// These settings are assigned after base.VInit, so they replace any defaults it gives the
		// same fields.
		strWindowName = "UI/ZhuangbeitipsWindow";
		LoadDiKuangWindow = false;
		nUIdepth = 10;
		CanShowFullScreen = true;
		ShowWaitAnim = false;
		
		disPoseAllUI = false;	
		WindowType =  UIWindowType.EQUIP_TIPS;
	}
	
	public override void Open (CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
	{
		base.Open (openCallBack, parameter, info);
	}

	protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
	{
		base.LoadResObjOk (path, obj, parameter, isPoolRes);
		
		// If no object was loaded, no window is created but the open callback still runs;
		// OpenTipsWIndow then returns early because _window is null.
		if (null != this.m_aObj)
		{										
			data = UIObject.AddAndCreateConnection<EquipTipsWindowData> (this.m_aObj, null);
			this.tm = data;
			
			// Cell templates go on the five row models, then attribute templates go on the same
			// five groups in both equipTipsData and equipDuibiTipsData.
			UIObject.AddAndCreateConnection<ItemTipsCellTemp>(data.baseAttributeModel, null);
			UIObject.AddAndCreateConnection<ItemTipsCellTemp>(data.jinglianAttributeAddModel, null);
            UIObject.AddAndCreateConnection<ItemTipsCellTemp>(data.hideAttributeAddModel, null);
            UIObject.AddAndCreateConnection<ItemTipsCellTemp>(data.moheAttributeAddModel, null);
            UIObject.AddAndCreateConnection<ItemTipsCellTemp>(data.qianzhuiAttributeModel, null);
            
            UIObject.AddAndCreateConnection<ItemTipsAttributeTemp>(data.equipTipsData.baseAttributeAdd, null);
            UIObject.AddAndCreateConnection<ItemTipsAttributeTemp>(data.equipTipsData.jinglianAttributeAdd, null);
            UIObject.AddAndCreateConnection<ItemTipsAttributeTemp>(data.equipTipsData.hideAttributeAdd, null);
            UIObject.AddAndCreateConnection<ItemTipsAttributeTemp>(data.equipTipsData.moheAttributeAdd, null);
            UIObject.AddAndCreateConnection<ItemTipsAttributeTemp>(data.equipTipsData.qianzhuiAttribute, null);
            
            UIObject.AddAndCreateConnection<ItemTipsAttributeTemp>(data.equipDuibiTipsData.baseAttributeAdd, null);
            UIObject.AddAndCreateConnection<ItemTipsAttributeTemp>(data.equipDuibiTipsData.jinglianAttributeAdd, null);
            UIObject.AddAndCreateConnection<ItemTipsAttributeTemp>(data.equipDuibiTipsData.hideAttributeAdd, null);
            UIObject.AddAndCreateConnection<ItemTipsAttributeTemp>(data.equipDuibiTipsData.moheAttributeAdd, null);
            UIObject.AddAndCreateConnection<ItemTipsAttributeTemp>(data.equipDuibiTipsData.qianzhuiAttribute, null);
            
            // The window is built only after every connection exists, because Init receives this
            // data.
            _window = new EquipTipsWindow();
			_window.Init(data);
			
			AddWindowToList(_window);
		}
		
		OnOpenCallBack();
	}
	
	
	public override void Close()
    {
        // Returning when not open keeps a repeated Close from unloading tip resources again.
        if (!IsOpen) return;

        IconManager.UnLoadResources(ResourcesReferenceTypeEnum.Tips);

        base.Close();
        RemoveWindowFromList(_window);
		
		// _window can be null here if loading produced no window.
		if(_window != null)
		{
			_window.Clean();
			_window = null;
		}
		// Cleared so the next load connects a new data instance.
		data = null;
    }
	#endregion
	
	public void ShowEquipTips(ItemInfo info)
	{
        // Other item tips are closed first, so they are not left open alongside this one.
        if (ItemTipsWindowManager.GetInstance.HasTipsOpen())
            ItemTipsWindowManager.GetInstance.CloseAllTips();

        if (this.LoadOver)
            this.OpenTipsWIndow(info);
        else
            this.Open(OpenTipsWIndow, info);
	}

	private void OpenTipsWIndow(object itemInfo)
	{
        if (this._window == null) return;
		
		this._window.showEquipTips((ItemInfo)itemInfo);
	}

}
