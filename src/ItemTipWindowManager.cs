/*
 * Owns the item tip window. Its singleton lives in UIManager.itemTipWindowManager, its view is
 * built when the resource loads, and the joystick is hidden while it is open and shown again on
 * Close. Each public Show method records a TipsType and a payload. ShowTips then either shows the
 * payload at once or passes OpenTipsWIndow to Open, and OpenTipsWIndow casts the payload back to
 * the type its Show method put in.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Config;
using UnityEngine;

public class ItemTipWindowManager : BaseUIWindowManager
{
    private ItemTipsWindow _window;

    /// <summary>
    /// Must be set before ShowTips is called, because OpenTipsWIndow reads it when it runs, which
    /// can be after the load finishes.
    /// </summary>
    private TipsType type;
    enum TipsType
    {
        REWARD_GOOD,
        MOUNT_ITEM,
        YUN_BIAO_ITEM,
        NORMAL_ITEM,
    }
    private bool _isMountItemTips = false;

    #region 工具

    public static ItemTipWindowManager GetInstance()
    {
        if (UIManager.itemTipWindowManager == null)
        {
            UIManager.itemTipWindowManager = new ItemTipWindowManager();
            UIManager.itemTipWindowManager.VInit();
        }
        return UIManager.itemTipWindowManager;
    }


    public override void VInit()
    {

        base.VInit();
        strWindowName = "UI/WupintipsWindow";
        LoadDiKuangWindow = false;
        nUIdepth = 10;
        CanShowFullScreen = true;
        ShowWaitAnim = false;
        this.disPoseAllUI = false;
        WindowType = UIWindowType.ITEM_TIPS;
    }

   


    public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);
    }

    /// <summary>
    /// A new ItemTipsWindow is created on every load, and OnOpenCallBack runs even when m_aObj is
    /// null.
    /// </summary>
    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);

        if (null != m_aObj)
        {
            ItemTipWindowData itemTipWindowData = UIObject.AddAndCreateConnection<ItemTipWindowData>(m_aObj);

            _window = new ItemTipsWindow();
            _window.Init(itemTipWindowData);
            AddWindowToList(_window);

            // [UI] アイテムTips表示時のジョイスティック制御
            MainWindowManager.GetInstance().JoystickActive = false;
        }

        OnOpenCallBack();
    }

    public override void Close()
    {
        // Does nothing when the window is already closed, so a repeated call does not unload the
        // tip icons or re-enable the joystick a second time.
        if (!IsOpen)
            return;

        IconManager.UnLoadResources(ResourcesReferenceTypeEnum.Tips);

        base.Close();
        RemoveWindowFromList(_window);
        if (_window != null)
        {
            _window.Clean();
            _window = null;
        }

        // [UI] 閉じる時に、ジョイスティック再度表示
        MainWindowManager.GetInstance().JoystickActive = true;
    }

    public void ShowRewardGoodTips(int goodsId)
    {
        type = TipsType.REWARD_GOOD;
        ShowTips(goodsId);
    }

    public void ShowMountItemTips(ItemInfo info)
    {
        type = TipsType.MOUNT_ITEM;
        _isMountItemTips = true;
        ShowTips(info);
    }

    public void ShowYunBiaoItemTips(ItemInfo info,int price)
    {
        type = TipsType.YUN_BIAO_ITEM;
        _isMountItemTips = true;
        // The info goes at index 0 and the price at index 1; OpenTipsWIndow reads them back in
        // that order and casts them to ItemInfo and int.
        List<object> list = new List<object>();
        list.Add(info);
        list.Add(price);
        ShowTips(list);
    }
    public void ShowItemTips(ItemInfo info)
    {
        type = TipsType.NORMAL_ITEM;
        ShowTips(info);
    }

    /// <summary>
    /// Closes any tips held by ItemTipsWindowManager first. Once loaded, the payload goes straight
    /// to OpenTipsWIndow; otherwise Open carries it as the parameter.
    /// </summary>
    private void ShowTips(object info)
    {
        //提示Tips前，先判断是否有tipsWindow打开，有先Close
        if (ItemTipsWindowManager.GetInstance.HasTipsOpen())
            ItemTipsWindowManager.GetInstance.CloseAllTips();

        if (LoadOver)
            OpenTipsWIndow(info);
        else
            Open(OpenTipsWIndow, info);
    }

    void OpenTipsWIndow(object itemInfo)
    {
        // Returns when no view exists yet; the default branch serves NORMAL_ITEM, and REWARD_GOOD
        // expects a boxed int goods id.
        if (_window == null) return;

        switch (type)
        {
            case TipsType.MOUNT_ITEM:
                _window.ShowMountItemTips((ItemInfo)itemInfo);
                break;
            case TipsType.REWARD_GOOD:
                _window.ShowRewardTips((int)itemInfo);
                break;
            case TipsType.YUN_BIAO_ITEM:
                List<object> childInfo = itemInfo as List<object >;
                _window.ShowYunBiaoItemTips((ItemInfo)childInfo[0],(int)childInfo[1]);
                break;
            default:
                _window.ShowItemTips((ItemInfo)itemInfo);
                break;
        }
    }
    #endregion

}
