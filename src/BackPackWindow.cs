/*
 * Drives a backpack window whose right-hand tab strip switches between an attribute panel, a
 * character-and-equipment panel and, through SetShowPanelType, a shop layout and a view of another
 * player. Each show method writes a panel code into BackPackManager.openPanelType and toggles the
 * same set of child objects on backBackWindwoData. Init must run first, because it assigns
 * backBackWindwoData, which every other method reads. Shop, storage and stall buttons check the
 * player's level before handing off to other window managers. OnToggle and isChangePage together
 * put the previous tab back when a tab that is not yet open is clicked.
 */
using MelroLix.ARpg.Game;
using UnityEngine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.GameInfo;
public class BackPackWindow : UIWindow
{
    public MelroLix.ARpg.Game.Actor m_Photo;//人物背景头像
    public BackPackWindowData backBackWindwoData;
    public ShuXingWindowData shuXingWindowData;
    public ShuXingWindow shuXingWindow = null;

    /// <summary>
    /// Created on first use by showLookOtherPlayerPanel and then reused, so the same instance is
    /// refreshed each time.
    /// </summary>
    public LoocOtherWindow lookOtherWindow = null;
    public LoocOtherWindowData lookOtherWindowData;

    /// <summary>
    /// Starts null; OnToggle sets it to tab 1 (backpack) on its first call, so there is always a
    /// tab to fall back to.
    /// </summary>
    private UIToggle nut;//右侧标签页保留当前选择的UIToggle
    /// <summary>
    /// Set just before OnToggle switches tabs itself, so the callback that follows is swallowed and
    /// does not show a panel again.
    /// </summary>
    private bool isChangePage = false;//防止切换标签出现死循环

    /// <summary>
    /// Call after Init, because it reads button and tab references from backBackWindwoData. Every
    /// tab child must carry a UIToggle, or GetComponent returns null and EventDelegate.Add fails.
    /// </summary>
    public void InitListener()
    {
        UIEventListener.Get(backBackWindwoData.storageBtn).onClick += OnClickStorageBtn;
        UIEventListener.Get(backBackWindwoData.shopBtn).onClick += OnClickShopBtn;
        UIEventListener.Get(backBackWindwoData.baiTanBtn).onClick += OnClickBaiTan;

        for (int j = 0; j < backBackWindwoData.playerPageTable.children.Count; j++)//注册右侧UIToggle
        {
            UIToggle cur_uiToggle = backBackWindwoData.playerPageTable.children[j].GetComponent<UIToggle>();
            EventDelegate.Add(cur_uiToggle.onChange, OnToggle);
        }
    }

    /// <summary>
    /// Stall button: below level 30 it only shows a message. Otherwise it closes both backpack
    /// managers before opening the stall window.
    /// </summary>
    private void OnClickBaiTan(GameObject go)
    {
        if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.Level < 30)
        {
            MelroLix.ARpg.Game.SystemMessageManager.GetInst().Msg(StringUtil.GetText("30级开启"));
            return;
        }
        NBackPackWindowManager.GetInstance().Close();
        BackPackManager.GetInstance().Close();
        BaiTanWindowManage.GetInstance().Open();
    }
    /// <summary>
    /// 右侧标签页事件回调
    /// </summary>
    private void OnToggle()
    {
        if (nut == null)
        {
           
            nut = backBackWindwoData.playerPageTable.children[1].GetComponent<UIToggle>();
        }
        // IndexOf returns -1 when the toggle that fired is not a direct child of the tab table,
        // and the check below then ignores it.
        int index=backBackWindwoData.playerPageTable.children.IndexOf(UIToggle.current.transform);


        // Turn-off events are ignored; only the tab being switched on decides what to show.
        if (UIToggle.current.value && index >= 0)
        {
            if (isChangePage)
            {
                isChangePage = false;
                return;
            }
            // Tab 0 maps to panel code 6 and tab 1 to code 5. Only these two tabs are remembered
            // in nut.
            if (index == 0)// 点击属性
            {
                SetShowPanelType(6);
                nut = UIToggle.current;
            }
            else if (index == 1)//背包
            {
                SetShowPanelType(5);
                nut = UIToggle.current;
            }
            else
            {
                // Any other tab shows a message. The flag is raised, the clicked tab is switched
                // off and nut is switched back on, so the next turn-on callback (nut's) only
                // clears the flag.
                MelroLix.ARpg.Game.SystemMessageManager.GetInst().Msg(StringUtil.GetText("暂未开启"));
                isChangePage = true;
                UIToggle.current.value = false;
                nut.value = true;
                return;
            }
        }
    }

   
    /// <summary>
    /// The go argument is not read, so SetShowPanelType(1) can pass null. Below level 20 this only
    /// shows a message.
    /// </summary>
    private void OnClickShopBtn(GameObject go)
    {
        if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.Level < 20)
        {
            MelroLix.ARpg.Game.SystemMessageManager.GetInst().Msg(StringUtil.GetText("普通商店20级开启"));
            return;
        }
        ItemTipsWindowManager.GetInstance.CloseAllTips();
        BackPackManager.GetInstance().Close();
        // The backpack manager is handed to the shop, which may use it to return here.
        SuiShenShopManager.GetInstance().OpenShop(BackPackManager.GetInstance());
    }

    /// <summary>
    /// 显示商店面板
    /// </summary>
    private void ShowShopPanel()
    {
        DiKuangWindowManager.GetInstance().ChangeBtn(true);
        // Shop layout: panel code 9. Shop buttons replace backpack buttons, and the character,
        // attribute and other-player views are hidden.
        BackPackManager.GetInstance().openPanelType = 9;
        BackPackManager.GetInstance().CloseLotItemSelect();
        backBackWindwoData.otherPlayerPanel.gameObject.SetActive(false);
        backBackWindwoData.gongNemgBtn.gameObject.SetActive(false);
        backBackWindwoData.characterPlane.gameObject.SetActive(false);
        backBackWindwoData.shopButtons.SetActive(true);
        backBackWindwoData.backpackButtons.SetActive(false);
        backBackWindwoData.shuXingPanel.gameObject.SetActive(false);
        backBackWindwoData.transform.FindChild("Anchor/Offset/ page").gameObject.SetActive(false);
        ItemTipsWindowManager.GetInstance.CloseAllTips();
    }

    //仓库
    private void OnClickStorageBtn(GameObject go)
    {
        if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.Level < 15)
        {
            MelroLix.ARpg.Game.SystemMessageManager.GetInst().Msg(StringUtil.GetText("该功能15级开启！"));
            return;
        }
        BackPackManager.GetInstance().Close();
        MoHeWindowManager.GetInstance().Open();
    }

    /// <summary>
    /// 显示人物和装备面板
    /// </summary>
    public void showPlayerPanel()
    {
               
        // Panel code 5. Backpack buttons are switched on only when the other-player panel is
        // inactive.
        BackPackManager.GetInstance().openPanelType = 5;
        BackPackManager.GetInstance().CloseLotItemSelect();
        if (!backBackWindwoData.otherPlayerPanel.gameObject.activeSelf)
        {
            backBackWindwoData.otherPlayerPanel.gameObject.SetActive(false);
            backBackWindwoData.backpackButtons.SetActive(true);
        }
        backBackWindwoData.storageButtons.SetActive(false);
        backBackWindwoData.shopButtons.SetActive(false);
        backBackWindwoData.playerPageTable.gameObject.SetActive(true);
        backBackWindwoData.shuXingPanel.gameObject.SetActive(false);
        backBackWindwoData.characterPlane.SetActive(true);
        backBackWindwoData.transform.FindChild("Anchor/Offset/ page").gameObject.SetActive(true);
        BackPackManager.GetInstance().CreatePlayerPhoto();
        // Marks tab 1 (backpack) as selected and clears the others, so the tab strip matches the
        // panel.
        SetPlayPageTableToggleValue(1, true);
        // Drops the attribute window, so showShuXingPanel builds a new one next time.
        shuXingWindow = null;

        ItemTipsWindowManager.GetInstance.CloseAllTips();
    }

    private void SetPlayPageTableToggleValue(int index, bool show)
    {
        // Index 0 is rejected along with out-of-range values, so the attribute tab can't be
        // selected this way. Example with 3 tabs: index 1, show true sets tab 1 on and tabs 0 and
        // 2 off; show false inverts all three.
        if ((index > 0) && (index < backBackWindwoData.playerPageTable.children.Count))
        {
            int count =
            backBackWindwoData.playerPageTable.children.Count;
            for (int i = 0; i < count; i++)
            {
                if (i == index)
                {
                    backBackWindwoData.playerPageTable.children[i]. 
                    GetComponent<UIToggle>().value = show;
                }
                else
                {
                    backBackWindwoData.playerPageTable.children[i].
                    GetComponent<UIToggle>().value = !show;
                }
            }
        }
    }

    /// <summary>
    /// 展示属性界面
    /// </summary>
    private void showShuXingPanel()
    {
        // Panel code 6. Hides the character model and shows the attribute panel.
        BackPackManager.GetInstance().openPanelType = 6;
        BackPackManager.GetInstance().CloseLotItemSelect();
        if (!backBackWindwoData.otherPlayerPanel.gameObject.activeSelf)
        {
            backBackWindwoData.otherPlayerPanel.gameObject.SetActive(false);
            backBackWindwoData.backpackButtons.SetActive(true);
        }
        backBackWindwoData.storageButtons.SetActive(false);
        backBackWindwoData.shopButtons.SetActive(false);
        backBackWindwoData.playerPageTable.gameObject.SetActive(true);
        backBackWindwoData.shuXingPanel.gameObject.SetActive(true);
        backBackWindwoData.characterPlane.SetActive(false);
        // The window is created lazily and refreshed with shuXingWindowData on every call, so
        // shuXingWindowData must be set before this runs.
        if (shuXingWindow == null)
        {
            shuXingWindow = new ShuXingWindow();
        }
        shuXingWindow.refresh(shuXingWindowData);
    }

    /// <summary>
    /// 显示查看他人面板
    /// </summary>
    private void showLookOtherPlayerPanel()
    {
        DiKuangWindowManager.GetInstance().ChangeBtn(true);
        // Panel code 7. Unlike the other layouts, the other-player panel is shown, and the
        // shortcut-arrow manager is told that another player is being viewed.
        BackPackManager.GetInstance().openPanelType = 7;
        BackPackManager.GetInstance().CloseLotItemSelect();
        backBackWindwoData.storageButtons.SetActive(false);
        backBackWindwoData.shopButtons.SetActive(false);
        backBackWindwoData.playerPageTable.gameObject.SetActive(true);
        backBackWindwoData.shuXingPanel.gameObject.SetActive(false);
        backBackWindwoData.characterPlane.SetActive(true);
        backBackWindwoData.backpackButtons.SetActive(true);
        backBackWindwoData.otherPlayerPanel.gameObject.SetActive(true);
        backBackWindwoData.gongNemgBtn.gameObject.SetActive(false);
        BackPackManager.GetInstance().CreatePlayerPhoto();
        if (lookOtherWindow == null)
        {
            lookOtherWindow = new LoocOtherWindow();
        }
        lookOtherWindow.refresh(lookOtherWindowData);
        shuXingWindow = null;
        ShortCutArrowWindowManager.GetInstance().isLookOther = true;
    }

    /// <summary>
    /// Dispatch by panel code: 1 shop button (with level check), 2 storage, 5 character, 6
    /// attributes, 7 other player, 9 shop layout. The default 0 and any other code only close item
    /// tips.
    /// </summary>
    public void SetShowPanelType(int showPanelType=0)
    {
        if (showPanelType == 1)//显示商店面板
        {
            OnClickShopBtn(null);
        }
        else if (showPanelType == 2)//显示仓库面板
        {
           
                MoHeWindowManager.GetInstance().Open();

           
        }
        else if (showPanelType == 6)//显示属性面板
        {
            showShuXingPanel();
        }
        else if (showPanelType == 5)//显示人物和装备面板
        {
            showPlayerPanel();
        }
        else if (showPanelType == 7)//显示查看他人面板
        {
            showLookOtherPlayerPanel();
        }
        else if (showPanelType == 9) //显示商店面板
        {
            ShowShopPanel();
        }
        ItemTipsWindowManager.GetInstance.CloseAllTips();
    }


    public override void Init(Window data)
    {
        // A null argument returns before base.Init, leaving the window uninitialised.
        if (data == null)
        {
            return;
        }
        base.Init();
        // The argument must be a BackPackWindowData, or the cast throws.
        backBackWindwoData = (BackPackWindowData)data;
        backBackWindwoData.lotIn.value = true;
        // Re-activates the tab table's grandparent, the container two levels up.
        backBackWindwoData.playerPageTable.transform.parent.parent.gameObject.SetActive(true);
        backBackWindwoData.characterPlane.SetActive(true);

        InitPlayerWearEquip();
    }

    /// <summary>
    /// Fills each equipment slot from the item stored at that slot's itemPos, narrowed to short for
    /// the lookup. The ring slot lives outside equipItemList and is filled separately.
    /// </summary>
    public void InitPlayerWearEquip()
    {
        if (backBackWindwoData == null || backBackWindwoData.equipItemList == null)
        {
            return;
        }
        for (int i = 0; i < backBackWindwoData.equipItemList.Count; i++)
        {
            GameObject curItem = backBackWindwoData.equipItemList[i];
            if (curItem != null)
            {
                // Null slots and slots without an itemSprite are skipped.
                itemSprite curSprite = curItem.GetComponent<itemSprite>();
                if (curSprite)
                {
                    ItemInfo curInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)curSprite.itemPos);
                    curSprite.SetItemInfo(curInfo, true, true);
                }
            }
        }
        itemSprite jieZhiSprite = backBackWindwoData.jieZhi.GetComponent<itemSprite>();
        if (jieZhiSprite)
        {
            ItemInfo jieZhiInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)jieZhiSprite.itemPos);
            jieZhiSprite.SetItemInfo(jieZhiInfo, true,true);
        }
    }
    /// <summary>
    /// 创建人物头像并添加缩放组件
    /// </summary>
    public void OnCreatePlayerModle()
    {
        //人物展示头像
        m_Photo = ActorsManager.Instance.GetActorById(99999);
        // The actor is renamed so that GameObject.Find on the next lines can locate its object.
        // Find returns the first active object with that name.
        m_Photo.ActorModule.VShow();
        (m_Photo as PlayerPawn).Stand(false);
        m_Photo.SetActorName("playerPhoto");
        backBackWindwoData.photo = GameObject.Find("playerPhoto");
        // Reparented under the photo anchor, then scaled and centred in local space there.
        backBackWindwoData.photo.transform.parent = backBackWindwoData.playerPhoto.transform;
        m_Photo.Rotation = new Quaternion(0, 180, 0, 0);
        backBackWindwoData.photo.transform.localScale = new Vector3(160, 160, 160);
        backBackWindwoData.photo.transform.localPosition = Vector3.zero;

        Transform[] trans = backBackWindwoData.photo.GetComponentsInChildren<Transform>();
        // Moves the model and all its children onto layer 19. GetComponentsInChildren includes the
        // root transform too.
        backBackWindwoData.photo.layer = 19;
        for (int i = 0; i < trans.Length; i++)
        {
            trans[i].gameObject.layer = 19;
        }
        // Lets the drag control on the photo button act on the model.
        backBackWindwoData.photoButton.GetComponent<DragPhotoContorl>().target = backBackWindwoData.photo.transform;
    }




    public override void Close(bool byuser)
    {
        base.Close(byuser);
    }

}
