/*
 * Singleton controller for the box window: it loads the window prefab, binds the MoHeWindow to its
 * data, coordinates with the backpack window, filters which items the box accepts, and relays the
 * compound request and result between the window and the network. The effect-load record effIndex
 * and the busy flag isCanMoHe live here, so they outlast a single window instance. Setup depends
 * on order: the data is attached before the window's listeners are wired, and when the backpack is
 * not yet open that wiring waits for the backpack-loaded command.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Lib;
using UnityEngine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;


public class MoHeWindowManager : BaseUIWindowManager
{
    private static MoHeWindowManager instance;
    private MoHeWindow window;
    public bool isCanMoHe = true;

    public int moheFinalModelId = -1;
    /// <summary>
    /// Maps effect model ids to file names for loads already requested; see ShowMoHePanel.
    /// </summary>
    public Dictionary<int, string> effIndex = new Dictionary<int, string>();

    public MoHeWindowManager()
    {
    }

    /// <summary>
    /// Created lazily on first use, with VInit run once on that instance.
    /// </summary>
    public static MoHeWindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new MoHeWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/DuanluWindow";
        FullScreen = true;
        LoadDiKuangWindow = true;
        nUIdepth = 3;
        WindowType = UIWindowType.MO_HE;
    }

    protected override void VAddListenerToICommandManagerPtr()
    {
        base.VAddListenerToICommandManagerPtr();
        CommandManager.GetIns().VAddListener(NewBackPackLoadOK, 50); //new backpack
    }

    protected override void VRemoveListenerToICommandManagerPtr()
    {
        base.VRemoveListenerToICommandManagerPtr();
        CommandManager.GetIns().VRemoveListener(NewBackPackLoadOK, 50); //new backpack
    }

    /// <summary>
    /// When the backpack is already open, the panel is set up now with MoHeSelectItem as the
    /// backpack's filter; otherwise the backpack is opened and NewBackPackLoadOK completes the same
    /// setup when the listened command arrives.
    /// </summary>
    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            MoHeWindowData data = UIObject.AddAndCreateConnection<MoHeWindowData>(m_aObj);
            // A window kept from earlier is reused; Close sets it to null, so after a close a new
            // one is made.
            if (window == null)
            {
                window = new MoHeWindow();
            }
            AddWindowToList(window);
            window.moheWindowData = data;
            TTools.SetLayer(m_aObj.transform, 19);
        }

        OnOpenCallBack();
        if (NBackPackWindowManager.GetInstance().IsOpen)
        {
            NBackPackWindowManager.GetInstance().ShowBackPack(MoHeSelectItem, null, 1, null, 1, 1);
            window.InitMoHeListener();
            window.ShowMoHePanel();
        }
        else
        {
            NBackPackWindowManager.GetInstance().OpenBackPack();
            window.Init();
        }
    }

    public override void Open(CallBackDelegate openCallBack = null, object parameter = null, LoadWindowInfo info = null)
    {
        base.Open(openCallBack, parameter, info);
        DiKuangWindowManager.GetInstance().ChangeBtn(true, Back);
    }

    public void Back()
    {
        DiKuangWindowManager.GetInstance().ChangeBtn(true, null);
        Close();
        BackPackManager.GetInstance().Open();
    }

    /// <summary>
    /// effIndex is replaced so the next opening loads the effects again, and window is cleared
    /// last, so later manager calls that check it do nothing.
    /// </summary>
    public override void Close()
    {
        if (window == null)
        {
            return;
        }
        effIndex = new Dictionary<int, string>();
        if (window != null)
        {
            RemoveWindowFromList(window);
        }
        base.Close();
        window = null;
    }

    private void NewBackPackLoadOK(IEngineCommandDataPtr cmd)
    {
        if (window != null)
        {
            window.InitMoHeListener();
            window.ShowMoHePanel();
            NBackPackWindowManager.GetInstance().ShowBackPack(MoHeSelectItem, null, 1, null, 1, 1);
        }
    }

    /// <summary>
    /// Returns the item only if the box accepts it, else null. Items with an inserted gem id, a
    /// positive refine value, a strength grade, a nonzero ItemType, a grade_limit under 15, or
    /// grade 0 or 9 are rejected; for example, grade_limit 14 fails and 15 passes that check.
    /// </summary>
    public ItemInfo MoHeSelectItem(int pos)
    {

        ItemInfo info = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)pos);
        if (info == null)
            return null;

        //宝石
        for (int i = 0; i < info.mItemInsertInfo.Count; i++)
        {
            if (info.mItemInsertInfo[i].id > 0)
            {
                return null;
            }
        }
        //强化
        for (int i = 0; i < info.fRefineValue.Count; i++)
        {
            if (info.GetRefineValue((ENUM_ITEM_PROP)info.fRefineValue[i].nKey) > 0)
            {
                return null;
            }
        }

		if (info.StrengthGrade > 0)
		{
			return null;
		}

        if (info != null)
        {
            if (info.ItemType != 0)
                return null;
        }

        Table_ItemContent item = TableManager.GetItemContent(info.ModelID);
        if (item.grade_limit < 15)
            return null;

        if (item.grade == 0 || item.grade == 9)
            return null;

        return info;
    }

    public void ReadyCompoundEquip()
    {
        if (window != null)
        {
            window.ReadyCompoundEquip();
        }
    }

    /// <summary>
    /// isCanMoHe stays false from sending until CompoundResult. The packet holds the command id,
    /// the slot count, then for each slot its position as a short and its index id string, in slot
    /// order.
    /// </summary>
    public void SendCompoundEquip(List<itemSpriteData> list)
    {
        isCanMoHe = false;
        RequestCommand packet = new RequestCommand();
        packet.add(16083);
        packet.add(list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            packet.add((short)list[i].itemPos); //item pos
            packet.add(list[i].itemIndexId.ToString());
        }
        Net.VSendMessage(packet);
    }

    /// <summary>
    /// isCanMoHe is reset only while a window exists; state 0 returns before the window sees it, so
    /// the slots stay filled.
    /// </summary>
    public void CompoundResult(byte state, int countOrPos)
    {
        if (window != null)
        {
            isCanMoHe = true;
            if (state == 0) //无效操作
                return;

            window.CompoundResult(state, countOrPos);
        }
    }
}
