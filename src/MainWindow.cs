using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

/// <summary>
/// The main window (HUD) logic that MainWindowManager does not hold itself: the skill buttons and
/// their cooldowns, the auto-fight, path-finding and escort marks, the joystick moves, the chat
/// lines and the ring's opening countdown (najieTimeCounting until endTime).
/// </summary>
public class MainWindow : UIWindow
{
    private const int MaxChatLines = 4;

    public MainWindowData windowData;
    public bool najieTimeCounting;
    public DateTime endTime;

    public override void Init(Window data)
    {
        windowData = (MainWindowData)data;
        base.Init();
    }

    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
        InitMountListeren();
        // Each function button reports its index (MainWindowBtnType) to the manager.
        for (int i = 0; i < windowData.mainUIFunctionButtons.Length; i++)
        {
            int index = i;
            UIEventListener.Get(windowData.mainUIFunctionButtons[i]).onClick = delegate(GameObject go)
            {
                MainWindowManager.GetInstance().OnClickMainUIFunctionBtn(index, go);
            };
        }
        // The small map opens the map window, as the map guide (NetTaskBack) hands it.
        UIEventListener.Get(windowData.smallMapPlane).onClick = MapWindowTools.OnClickOpenSmalSlgMap;
        // The ring button opens the ring window.
        UIEventListener.Get(windowData.najieBtnObj).onClick = go => NaJieWindowManager.GetInstance().Open(FromWindow.DEFAULT);
        // Each skill button uses the skill it holds.
        for (int i = 0; i < windowData.skillButtons.Length; i++)
        {
            SkillPropertys sp = windowData.skillButtons[i].GetComponent<SkillPropertys>();
            UIEventListener.Get(windowData.skillButtons[i]).onClick = delegate(GameObject go)
            {
                if (sp.skillId > 0)
                {
                    MainWindowManager.GetInstance().OnClickSkillButton(sp.skillId);
                }
            };
        }
    }

    /// <summary>
    /// Sets the skill buttons from the player's skill layouts: the normal attack on button 0, the
    /// first layout on buttons 1-4, the second on 5-8 (the side SetSkillEuler turns to).
    /// </summary>
    public void InitMainUI()
    {
        Command_SkillListInit skillData = SkillWindowManager.GetInstance().SkillData;
        if (skillData == null)
        {
            return;
        }
        for (int i = 0; i < windowData.skillButtons.Length; i++)
        {
            List<int> template = i <= 4 ? skillData.SkillTemplate1 : skillData.SkillTemplate2;
            int skillId = i == 0 ? skillData.NormalAttackID : template[(i - 1) % 4];
            SetSkillButton(windowData.skillButtons[i], skillId);
        }
        SetSkillEuler();
    }

    private void SetSkillButton(GameObject button, int skillId)
    {
        if (button == null)
        {
            return;
        }
        SkillPropertys sp = button.GetComponent<SkillPropertys>();
        if (sp != null)
        {
            sp.skillId = skillId;
        }
        // The icon is looked up hidden or not: a button whose slot was empty has it hidden.
        UISprite[] sprites = button.GetComponentsInChildren<UISprite>(true);
        UISprite icon = sprites.Length > 0 ? sprites[0] : null;
        Table_SkillContent content = skillId > 0 ? TableManager.GetSkillContent(skillId) : null;
        if (icon != null)
        {
            icon.gameObject.SetActive(content != null);
            if (content != null)
            {
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Main, icon, content.iconID);
            }
        }
    }

    /// <summary>
    /// Turns the skill panel to the active layout: 0 degrees for layout 0, 179 for layout 1.
    /// </summary>
    public void SetSkillEuler()
    {
        Command_SkillListInit skillData = SkillWindowManager.GetInstance().SkillData;
        if (windowData.DragScroll == null || skillData == null)
        {
            return;
        }
        windowData.DragScroll.transform.localRotation = Quaternion.Euler(0f, 0f, skillData.curActTemplate == 1 ? 179f : 0f);
    }

    public void SetSkillCD(int skillId, int cdTimeLen)
    {
        for (int i = 0; i < windowData.skillButtons.Length; i++)
        {
            SkillPropertys sp = MainWindowManager.GetInstance().GetSkillProperty(i);
            if (sp != null && sp.skillId == skillId)
            {
                sp.ResetCDTime(cdTimeLen, false);
            }
        }
    }

    /// <summary>
    /// A debuff stops the skills for remainTime milliseconds.
    /// </summary>
    public void SetBuffCloseSkillCD(int remainTime)
    {
        for (int i = 1; i < windowData.skillButtons.Length; i++)
        {
            SkillPropertys sp = MainWindowManager.GetInstance().GetSkillProperty(i);
            if (sp != null && sp.GetCurrSurplusTime() * 1000 < remainTime)
            {
                sp.ResetCDTime(remainTime, true);
            }
        }
    }

    /// <summary>
    /// The skill-stopping debuff ended: the skills are free again.
    /// </summary>
    public void StopDebuffCD()
    {
        for (int i = 1; i < windowData.skillButtons.Length; i++)
        {
            SkillPropertys sp = MainWindowManager.GetInstance().GetSkillProperty(i);
            if (sp != null)
            {
                sp.ResetCDTime(0, true);
            }
        }
    }

    /// <summary>
    /// The auto-fight button shows whether auto-fight is on.
    /// </summary>
    public void InitAutoBtnUI()
    {
        windowData.autoEffParObj.SetActive(AutoFightManager.Instance.IsAutoFight);
    }

    public void showPlayAutoFight(bool flag)
    {
        windowData.autoFight.SetActive(flag);
    }

    public void showAutoFindRoad(bool flag)
    {
        windowData.findTarget.SetActive(flag);
        windowData.findLogic.SetActive(flag);
    }

    public void showHideConvoyTip(bool flag)
    {
        windowData.convoyTip.SetActive(flag);
    }

    public void showSmallMap(bool flag)
    {
        windowData.smallMapObj.SetActive(flag);
    }

    public void ShowOrHideTalkToNpc(bool flag)
    {
        windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_NPCTALKBTN].SetActive(flag);
    }

    public void ShowQiYuIcon(bool flag)
    {
        windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_QIYU].SetActive(flag);
    }

    /// <summary>
    /// On the cross-server battle server the objects not used in 3V3 are hidden.
    /// </summary>
    public void HideNot3v3ObjList()
    {
        for (int i = 0; i < windowData.NotShow3v3ObjList.Count; i++)
        {
            windowData.NotShow3v3ObjList[i].SetActive(false);
        }
    }

    /// <summary>
    /// The first top-up button shows its red point while the first top-up reward can be taken.
    /// </summary>
    public void CheckGiftCanGet()
    {
        windowData.firstButtonRed.SetActive(PlayerGameInfo.GetInst().AwardState == 0);
    }

    /// <summary>
    /// Shows the achievement notice while achievements wait to be shown.
    /// </summary>
    public void InitAchievementUI()
    {
        windowData.achievementCtrlObj.SetActive(PlayerGameInfo.GetInst().AchevementInfo.waitingShowAchievementList.Count > 0);
    }

    /// <summary>
    /// The mount button gets on the mount (state 1) or off it (state 2) and shows the other label.
    /// </summary>
    public void InitMountListeren()
    {
        UIEventListener.Get(windowData.mountBtn).onClick = delegate(GameObject go)
        {
            bool riding = PlayerGameInfo.GetInst().Data.AircraftAvatarId > 0;
            MountWindowManager.GetInstance().SendMountState(riding ? (byte)2 : (byte)1);
        };
        if (PlayerGameInfo.GetInst().Data != null && PlayerGameInfo.GetInst().Data.AircraftAvatarId > 0)
        {
            ShowMountDownLbl();
        }
        else
        {
            ShowMountUpLbl();
        }
    }

    public void ShowMountUpLbl()
    {
        windowData.mountUpLbl.SetActive(true);
        windowData.mountDownLbl.SetActive(false);
    }

    public void ShowMountDownLbl()
    {
        windowData.mountUpLbl.SetActive(false);
        windowData.mountDownLbl.SetActive(true);
    }

    /// <summary>
    /// The effects shown on the big skill button, the task frame, the full fighting-energy bar and
    /// the server power button.
    /// </summary>
    public void LoadQBigSkillEffect()
    {
        windowData.qSkillEffParObj.SetActive(true);
    }

    public void LoadTaskSurEffect()
    {
        windowData.surTaskEffPos.SetActive(true);
    }

    public void LoadDouQiFullEffect()
    {
        windowData.douQiEffPos.SetActive(true);
    }

    public void LoadServerPowerEffect()
    {
        windowData.ServerPowerBtn.SetActive(true);
    }

    /// <summary>
    /// The task frame's effect takes the frame's size (in hundreds of pixels).
    /// </summary>
    public void SetSurWidthHeight(int width, int height)
    {
        windowData.surTaskEffPos.transform.localScale = new Vector3(width / 100f, height / 100f, 1f);
    }

    /// <summary>
    /// The map's music starts again, as after a voice chat.
    /// </summary>
    public void OpenBgSound()
    {
        HumanPawn self = ActorsManager.Instance.SelfPawn;
        if (self != null && self.PawnModule != null && TableManager.curMap != null)
        {
            self.PawnModule.VPlayMusic(TableManager.curMap.musicname, true);
        }
    }

    /// <summary>
    /// Adds a line to the chat lines, keeping the last MaxChatLines.
    /// </summary>
    public void UpdateChatContent(string content)
    {
        GameObject line = windowData.chatTable.AddItemToTable(Time.frameCount.ToString());
        UILabel label = line.GetComponentInChildren<UILabel>();
        if (label != null)
        {
            label.text = content;
        }
        while (windowData.chatTable.children.Count > MaxChatLines)
        {
            Transform first = windowData.chatTable.children[0];
            first.parent = null;
            UnityEngine.Object.Destroy(first.gameObject);
        }
        windowData.chatTable.Reposition();
    }

    /// <summary>
    /// The on-screen stick moves the player in dir (ground x and z).
    /// </summary>
    public void playerMoveEvent(Vector3 dir)
    {
        if (dir.x == 0 && dir.z == 0)
        {
            return;
        }
        MainWindowManager.GetInstance().PlayerMoveContorl(Quaternion.LookRotation(dir), dir);
    }

    public void PlayerMoveDirStop()
    {
        MainWindowManager.GetInstance().PlayerMoveToDirStop();
    }

    /// <summary>
    /// Counts the ring's opening time down until endTime, then shows the ring as open.
    /// </summary>
    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
        if (!najieTimeCounting)
        {
            return;
        }
        TimeSpan left = endTime - DateTime.Now;
        if (left.TotalSeconds > 0)
        {
            windowData.najieTimeLeftBeforeOpen.text = string.Format("{0:D2}:{1:D2}", left.Minutes, left.Seconds);
            return;
        }
        najieTimeCounting = false;
        windowData.najieTimeLeftBeforeOpen.text = string.Empty;
        windowData.najieOpenStatus.transform.FindChild("已开启").gameObject.SetActive(true);
        windowData.najieOpenStatus.transform.FindChild("未开启").gameObject.SetActive(false);
        windowData.najieEffect.SetActive(true);
    }
}
