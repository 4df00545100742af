/*
 * Holds the queue of new item and equipment notices and steps LeftNoticeWindow through it one
 * entry at a time. ShowNotices opens the window after a half-second delay. When the prefab loads,
 * the window is built once and ShowNoticesOneByOne shows the head entry and schedules act to skip
 * it after ten seconds. Before each display, queued equipment no better than what is worn, or than
 * what was last equipped from these notices, is discarded. Close clears the queue, the per-slot GS
 * record and the window.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using UnityEngine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using ZLib;

public class LeftNoticeWindowManager : BaseUIWindowManager
{
    private LeftNoticeWindow window;
    /// <summary>
    /// The auto-advance delegate built in InitDel. The same instance must be passed to
    /// RemoveCallback, otherwise a pending timer cannot be cancelled.
    /// </summary>
    private Action act;
    /// <summary>
    /// The pending notices. Index 0 is the entry currently on screen, and each path that finishes
    /// with an entry removes it with RemoveAt(0).
    /// </summary>
    public List<NewItemAndEquipInfoBack> itemsList = new List<NewItemAndEquipInfoBack>();
    
    //Dictionary<equipPos,gsvalue>
    public Dictionary<int, int> lastEquipedGsValues = new Dictionary<int, int>();
    
    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/ZuocetishiWindow";
        CanShowFullScreen = true;
        LoadDiKuangWindow = false;
        nUIdepth = 109;
        WindowType = UIWindowType.LEFT_NOTICE;
    }
    
    /// <summary>
    /// Lazily creates the singleton, stores it on UIManager and runs VInit once.
    /// </summary>
    public static LeftNoticeWindowManager GetInst()
    {
        if (UIManager.leftNoticeWindowManager == null)
        {
            UIManager.leftNoticeWindowManager = new LeftNoticeWindowManager();
            UIManager.leftNoticeWindowManager.VInit();
        }
        return UIManager.leftNoticeWindowManager;
    }
    
    public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (m_aObj != null)
        {   
            LeftNoticeWindowData data = UIObject.AddAndCreateConnection<LeftNoticeWindowData>(m_aObj);
            if (window == null)
            {
                window = new LeftNoticeWindow();
                window.Init(data);
                AddWindowToList(window);
            }
            InitDel();
            ShowNoticesOneByOne();
        }
    }

    public void ShowNotices()
    {
        // Returns early when the window is already open, because the open window keeps working
        // through the queue, or when the CreateAndSelectWindowManager window is open.
        if (LeftNoticeWindowManager.GetInst().IsOpen)
        {
            return;
        }
        
        if (CreateAndSelectWindowManager.GetInstance().IsOpen)
        {
            return;
        }
        
        // The open is deferred by half a second. A second call made before the delay ends is not
        // blocked by the IsOpen check above.
        Tick.AddDelayCallback(0.5f, () =>
        {
            GetInst().Open();
        });
    }
    
    private void InitDel()
    {
        // Drops the head entry and moves on. This is the same path as a tap, but without any equip
        // or use request.
        act = () =>
        {
            itemsList.RemoveAt(0);
            ShowNoticesOneByOne();
        };
    }

    public void ShowNoticesOneByOne()
    {
        // Any pending auto-advance is cancelled first so timers never stack. Each displayed entry
        // gets its own fresh ten seconds.
        ZLib.Tick.RemoveCallback(act);
        RemoveWorseEquipsInQueue();
        if (itemsList.Count > 0)
        {
            window.InitNoticeUI(itemsList[0]);
            ZLib.Tick.AddDelayCallback(10.0f, act);
        }
        else
        {
            ZLib.Tick.RemoveCallback(act);
            // With nothing left, the window closes, and Close also clears the GS record.
            Close();
        }
    }

    /// <summary>
    /// 在还没来得及展示之前就被移除队列的物品
    /// </summary>
    private void RemoveWorseEquipsInQueue()
    {
        // Only the head entry is examined, so the loop stops at the first non-equipment entry, at
        // the first equipment that passes the comparison, or when a lookup fails. Example: slot GS
        // recorded as 500 and head GS 480, so the head is dropped and the next entry is examined.
        // A head GS of 520 would stay.
        while (itemsList.Count > 0)
        {
            NewItemAndEquipInfoBack items = itemsList[0];

            if (items.type == 1)
            {
                Table_ItemContent ItemContent = TableManager.GetItemContent(items.modelID);
                // The bag item is looked up by model id, not by unique id.
                ItemInfo validationItem = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(items.modelID);
                if (validationItem == null || ItemContent == null)
                {
                    return;
                }

                ItemInfo currItemInfo =
                    PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short) ItemContent.position);
                
                //上次和本次的装备有时差，应该以客户端已经展示的装备gsvalues为准
                if (lastEquipedGsValues.ContainsKey(ItemContent.position))
                {
                    if (validationItem.GSValue <= lastEquipedGsValues[ItemContent.position])
                    {   
                        itemsList.RemoveAt(0);
                        continue;
                    }
                    else
                    {
                        return;
                    }
                }
                
                // With no record for the slot, the item is compared with the one currently worn
                // there. An empty slot or a strictly higher GS keeps the notice.
                if (currItemInfo == null || validationItem.GSValue > currItemInfo.GSValue)
                {
                    return;
                }

                if (validationItem.GSValue <= currItemInfo.GSValue)
                {
                    itemsList.RemoveAt(0);
                    continue;
                }
            }
            else
            {
                return;
            }

        }
    }

    public override void Close()
    {
        base.Close();
        // Clearing both collections means a later session compares only against worn equipment.
        ZLib.Tick.RemoveCallback(act);
        itemsList.Clear();
        lastEquipedGsValues.Clear();
        RemoveWindowFromList(window);
        if (window != null)
        {
            window.Clean();
            window = null;
        }
    }
}
