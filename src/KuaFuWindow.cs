/*
 * Drives the cross-server 3V3 arena window, which has a main panel, a reward panel, a buy-times
 * popup, a battle overlay and a result screen. Player clicks start or cancel matches, buy entry
 * times, open rewards or leave battle, and each of these calls KuaFuWindowManager. The manager
 * calls back through static delegates set in AddListenerEvent to refresh data, report match
 * results, tick timers and show the result. Shared state lives on the manager singleton: the
 * OneSelfMatch and TeamMatch flags, CurrView and the timer fields. Callbacks can arrive after
 * Clean has nulled data, so most of them check data first.
 */
using System;
using UnityEngine;
using ZLib;
using System.Text;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;
using static MelroLix.ARpg.Engine.ResourceLoad;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Config;

public class KuaFuWindow : UIWindow
{
    public KuaFuWindowData data = null;

    public int today_times = 0;
    public int has_buy_times = 0;
    public int buy_times_cost = 0;

    /// <summary>
    /// Public so other code can raise it; VTick sees it on the next tick, reconnects to the game
    /// server once and clears it.
    /// </summary>
    public bool is_break_server;

    /// <summary>
    /// Sprite name for reward rows in state 0 or state 2.
    /// </summary>
    string background_cannot = "n-货币按钮-直边-常态";
    /// <summary>
    /// Sprite name used only for reward rows in state 1.
    /// </summary>
    string background_can = "n-一级按钮-蓝色";

    /// <summary>
    /// Path of the last win or lose effect requested by ShowResultView.
    /// </summary>
    public string currEffPath = string.Empty;

	/// <summary>
	/// Read once when the window object is built. ShowBuyTimesView and UpdateMainViewData read it,
	/// but OnBuyTimes reads the manager's UIData directly.
	/// </summary>
	public KuaFuUIData uiData = KuaFuWindowManager.GetInst().UIData;

	/// <summary>
	/// Item id captured when a reward icon is pressed; -1 means no press is pending, so
	/// ShowItemTips does nothing.
	/// </summary>
	int itemId = -1;
	/// <summary>
	/// Seconds a reward icon must be held before its tips appear.
	/// </summary>
	float presstime = 0.2f;

    public KuaFuWindow()
    {

    }

    public override void Init(Window dat)
    {
        // The cast assumes the caller passes a KuaFuWindowData; any other Window type throws here.
        data = (KuaFuWindowData)dat;
		this.hideChildren = data.hideChildren;

        base.Init();
    }

    public override void Open(bool byuser)
    {
        base.Open(byuser);

        // After showing the main view, both button pairs are synced to the manager's flags, so
        // reopening during a match still shows the cancel buttons.
        ShowView(KuaFuWindowManager.SHOW_VIEW_TYPE.MAIN_VIWE);

		if (KuaFuWindowManager.GetInst().OneSelfMatch)
		{
			data.mainView.personalMatchLabel.gameObject.SetActive(false);
			data.mainView.cancelPersonalMatch.gameObject.SetActive(true);
		}
		else
		{
			data.mainView.personalMatchLabel.gameObject.SetActive(true);
			data.mainView.cancelPersonalMatch.gameObject.SetActive(false);
		}

		if (KuaFuWindowManager.GetInst().TeamMatch)
		{
			data.mainView.teamMatchLabel.gameObject.SetActive(false);
			data.mainView.cancelTeamMatch.gameObject.SetActive(true);
		}
		else
		{
			data.mainView.teamMatchLabel.gameObject.SetActive(true);
			data.mainView.cancelTeamMatch.gameObject.SetActive(false);
		}
    }
    
    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);

        if (is_break_server)
        {
            // Runs at most once per raise, because ReccontGameServer clears the flag.
            ReccontGameServer();
        }
    }

    public override void AddListenerEvent()
    {
        base.AddListenerEvent();

		UIEventListener.Get(data.mainView.personalMatchObj).onClick = OnPersionMatch;					//匹配为个人
		UIEventListener.Get(data.mainView.teamMatchObj).onClick = OnTeamMatch;							//匹配为组队
        UIEventListener.Get(data.mainView.buyTimesObj).onClick = OnBuyTimes;
		UIEventListener.Get(data.mainView.shopObj).onClick = OnOpenShop;
		UIEventListener.Get(data.mainView.receiveRewardObj).onClick = OnOpenRewardView;
		UIEventListener.Get(data.mainView.closeObj).onClick = OnCloseWindow;
		UIEventListener.Get(data.mainView.returnObj).onClick = OnReturnWindow;
        UIEventListener.Get(data.mainView.instruction_3V3_btn).onClick = OnClickInstruction;
        UIEventListener.Get(data.mainView.exit_instruction).onClick = OnClickExitInstruction;
        UIEventListener.Get(data.mainView.know_btn).onClick = OnClickExitInstruction;

        UIEventListener.Get(data.mainView.buyCount.buyObj).onClick = OnBuyTimesOK;
		UIEventListener.Get(data.mainView.buyCount.closeObj).onClick = CloseBuyTimesView;
		UIEventListener.Get(data.mainView.buyCount.cancelBuyObj).onClick = CloseBuyTimesView;

		UIEventListener.Get(data.rewardView.closeObj).onClick = OnColseRewardView;
        UIEventListener.Get(data.resultView.leavelBtn).onClick = OnColseBattleResultView;

        UIEventListener.Get(data.battleView.exit_btn).onClick = OnCloseBattleViewInBattle;
        UIEventListener.Get(data.battleView.show_dead_icon).onClick = OnClickShowVS;

		// These are static hooks on the manager, so each assignment replaces whatever handler was
		// there before. The manager drives the window through them, and they can still fire after
		// Clean, which is why the handlers check data.
		KuaFuWindowManager.OnMatchResult = OnMatchResult;
		KuaFuWindowManager.UpdateView = OnUpdateView;
		KuaFuWindowManager.ShowResultView = OnShowResultView;
		KuaFuWindowManager.OnMatchTime = OnMatchTime;
		KuaFuWindowManager.TeamWaitTime = TeamWaitTime;
    }

	/// <summary>
	/// Rebuilds minutes and seconds from the time elapsed since CurrentTime and writes them to the
	/// team countdown. Example: 125.7 s elapsed gives Second 125, then Minute 2 and Second 5, then
	/// 6 after the increment, shown as [00:02:06]. Below 60 s, Minute is not recomputed here;
	/// UpdateMainViewData resets it to 0 before starting the timer.
	/// </summary>
	private void TeamWaitTime()
	{
		KuaFuWindowManager.GetInst().Second = (int)(Time.time - KuaFuWindowManager.GetInst().CurrentTime);

		if (KuaFuWindowManager.GetInst().Second >= 60)
		{
			KuaFuWindowManager.GetInst().Minute = KuaFuWindowManager.GetInst().Second / 60;
			KuaFuWindowManager.GetInst().Second = KuaFuWindowManager.GetInst().Second % 60;
		}

		// The extra increment can push Second to 60 (for example 59 s elapsed), and the next block
		// rolls it over into Minute.
		KuaFuWindowManager.GetInst().Second++;

		if (KuaFuWindowManager.GetInst().Second >= 60)
		{
			KuaFuWindowManager.GetInst().Minute++;

			KuaFuWindowManager.GetInst().Second = 0;
		}

		if (data != null && data.mainView != null && data.mainView.personalCountDown.gameObject != null)
		{
			// Pads single digits with a leading zero, so 7 becomes "07".
			KuaFuWindowManager.GetInst().MinuetLabel = KuaFuWindowManager.GetInst().Minute < 10 ? string.Format("0{0}", KuaFuWindowManager.GetInst().Minute) : KuaFuWindowManager.GetInst().Minute.ToString();
			KuaFuWindowManager.GetInst().SecondLabel = KuaFuWindowManager.GetInst().Second < 10 ? string.Format("0{0}", KuaFuWindowManager.GetInst().Second) : KuaFuWindowManager.GetInst().Second.ToString();
			data.mainView.teamCountDown.text = string.Format("[00:{0}:{1}]", KuaFuWindowManager.GetInst().MinuetLabel, KuaFuWindowManager.GetInst().SecondLabel);
		}
	}

    public void ReccontGameServer()
    {
        // Reconnects to the game-server type through the manager. Clearing the flag afterwards
        // keeps VTick from calling this again.
        KuaFuWindowManager.GetInst().LoginTo(SERVER_TYPE.SERVER_TYPE_GAME);
        is_break_server = false;
    }

	private void OnCloseWindow(GameObject go)
	{
		// CurrView is reset to INIT before closing, so the next ShowView compares against INIT
		// rather than a stale view.
		KuaFuWindowManager.GetInst().CurrView = KuaFuWindowManager.SHOW_VIEW_TYPE.INIT;
		KuaFuWindowManager.GetInst().Close();
	}

	private void OnReturnWindow(GameObject go)
	{
		KuaFuWindowManager.GetInst().CurrView = KuaFuWindowManager.SHOW_VIEW_TYPE.INIT;
		KuaFuWindowManager.GetInst().Close();
		// Same as closing, then opens the activity window in place of this one.
		ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.haveNoKinds);
	}

    //点开关于3v3的面板
    private void OnClickInstruction(GameObject go)
    {
        if (data != null && data.mainView != null && data.mainView.panel_instruction != null)
        {
            data.mainView.panel_instruction.SetActive(true);
        }
    }
    private void OnClickExitInstruction(GameObject go)
    {
        if (data != null)
        {
            // Unlike OnClickInstruction, this only checks data.
            data.mainView.panel_instruction.SetActive(false);
        }
    }

	/// <summary>
	/// Toggles a personal match. In this file the first KuaFu_Match argument is 0 for personal and
	/// 1 for team, and the third is 0 to start and 1 to cancel. A personal match is refused while a
	/// team match runs. It is allowed when not in a team or in a team of one. A larger team gets a
	/// message, and an empty member list does nothing.
	/// </summary>
	private void OnPersionMatch(GameObject go)
	{
		if (KuaFuWindowManager.GetInst().TeamMatch)
		{
			SystemMessageManager.GetInst().Msg(StringUtil.GetText("组队匹配正在进行中，请稍候！"));
			return;
		}
		if (!KuaFuWindowManager.GetInst().OneSelfMatch)
		{
			if (TeamManager.isInteam)
			{
				if (TeamManager.teamMemberList.Count == 1)
				{
					// The flag is set before the request, so Open and OnMatchTime treat the match
					// as running straight away.
					KuaFuWindowManager.GetInst().OneSelfMatch = true;

					KuaFuWindowManager.GetInst().KuaFu_Match(0, 0, 0);

					if (data != null)
					{
						data.mainView.personalMatchLabel.gameObject.SetActive(false);
						data.mainView.cancelPersonalMatch.gameObject.SetActive(true);
						data.mainView.personalCountDown.text = string.Empty;
					}
				}
				else if (TeamManager.teamMemberList.Count > 1)
				{
					SystemMessageManager.GetInst().Msg(StringUtil.GetText("当前参与匹配的人数不对，请调整有重新匹配！"));
				}
			}
			else
			{
				KuaFuWindowManager.GetInst().OneSelfMatch = true;

				KuaFuWindowManager.GetInst().KuaFu_Match(0, 0, 0);

				if (data != null)
				{
					data.mainView.personalMatchLabel.gameObject.SetActive(false);
					data.mainView.cancelPersonalMatch.gameObject.SetActive(true);
					data.mainView.personalCountDown.text = string.Empty;
				}
			}
		}
		else
		{
			// Cancel path: restores the start button, clears the flag and sends the cancel
			// request.
			if (data != null)
			{
				data.mainView.personalMatchLabel.gameObject.SetActive(true);
				data.mainView.cancelPersonalMatch.gameObject.SetActive(false);
			}
			KuaFuWindowManager.GetInst().OneSelfMatch = false;

			KuaFuWindowManager.GetInst().KuaFu_Match(0, 0, 1);

			data.mainView.personalCountDown.text = string.Empty;
		}
	}

	/// <summary>
	/// Toggles a team match, which needs a team of exactly three members. Any other size, or no
	/// team, shows a message and sends nothing. It is refused while a personal match runs.
	/// </summary>
	private void OnTeamMatch(GameObject go)
	{
		if (data == null)
		{
			return;
		}
		if (KuaFuWindowManager.GetInst().OneSelfMatch)
		{
			SystemMessageManager.GetInst().Msg(StringUtil.GetText("个人匹配正在进行中，请稍候！"));
			return;
		}
		if (!KuaFuWindowManager.GetInst().TeamMatch)
		{
			if (TeamManager.isInteam)
			{
				if (TeamManager.teamMemberList.Count == 3)
				{
					KuaFuWindowManager.GetInst().TeamMatch = true;

					KuaFuWindowManager.GetInst().KuaFu_Match(1, 0, 0);
					
					data.mainView.teamMatchLabel.gameObject.SetActive(false);
					data.mainView.cancelTeamMatch.gameObject.SetActive(true);
					data.mainView.teamCountDown.text = string.Empty;
				}
				else
				{
					SystemMessageManager.GetInst().Msg(StringUtil.GetText("参与匹配的玩家数量过少或者过多…………"));
					return;
				}
			}
			else
			{
				SystemMessageManager.GetInst().Msg(StringUtil.GetText("不在队伍中…………"));
				return;
			}
		}
		else
		{
			data.mainView.teamMatchLabel.gameObject.SetActive(true);
			data.mainView.cancelTeamMatch.gameObject.SetActive(false);

			KuaFuWindowManager.GetInst().TeamMatch = false;

			KuaFuWindowManager.GetInst().KuaFu_Match(1, 0, 1);

			data.mainView.teamCountDown.text = string.Empty;
		}
	}

    /// <summary>
    /// Opens the purchase popup only while today's purchases are below the maximum. Equality shows
    /// a message, and a count above the maximum does nothing.
    /// </summary>
    private void OnBuyTimes(GameObject go)
    {
		if (KuaFuWindowManager.GetInst().UIData.TodayBuyTimes == KuaFuWindowManager.GetInst().UIData.MaxTimes)
		{
			SystemMessageManager.GetInst().Msg(StringUtil.GetText("您今天的购买次数已用尽！"));
			return;
		}
        if (KuaFuWindowManager.GetInst().UIData.TodayBuyTimes < KuaFuWindowManager.GetInst().UIData.MaxTimes)
        {
            ShowBuyTimesView();
        }
    }

	private void CloseBuyTimesView(GameObject go)
	{
		if (data != null)
		{
			Activity(data.mainView.buyCount.panelObj, false);
		}
	}

	private void OnBuyTimesOK(GameObject go)
	{
		// Sends the purchase request, then asks for fresh data 0.02 s later through AfterBuyOk, so
		// the counts shown come from a new fetch rather than a local guess.
		KuaFuWindowManager.GetInst().KuaFu_BuyTimes_Vip();
		
		Tick.AddDelayCallback(AfterBuyOk, 0.02f);

		CloseBuyTimesView(null);
    }

	private void AfterBuyOk()
	{
		// Unregisters itself before acting. ShowItemTips and HideShowOfHeadIcon follow the same
		// pattern.
		Tick.RemoveCallback(AfterBuyOk);
		KuaFuWindowManager.GetInst().KuaFu_GetData();
	}

    private void OnOpenShop(GameObject go)
    {
		SystemMessageManager.GetInst().Msg(StringUtil.GetText("功能尚未开启，敬请期待！"));
    }

    private void OnOpenRewardView(GameObject go)
    {
		ShowView(KuaFuWindowManager.SHOW_VIEW_TYPE.RECEIVE_REWARD_VIEW);
    }

    private void OnRecevieReward(GameObject go)
	{
		// The button's name holds the reward's item id, set in UpdateRewardViewData, so parsing it
		// tells the manager which reward to claim.
		KuaFuWindowManager.GetInst().KuaFu_GetReward(int.Parse(go.name));
    }

    private void OnColseRewardView(GameObject go)
    {
		Activity(data.rewardView.panelObj, false);
    }

    private void OnColseBattleResultView(GameObject go)
    {
        if (data != null)
        {
            Activity(data.resultView.panelObj, false);
        }

        // Passes true here, while ShowCountTime passes false when a battle starts.
        MainWindowManager.GetInstance().Hide3V3Btn(true);
		
		KuaFuWindowManager.GetInst().LeaveBattle();
    }

	private void OnCloseBattleViewInBattle(GameObject go)
	{
		// OnClickBattleExitBack runs with the user's answer. Only a confirmed exit (state true)
		// does anything.
		ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("退出"), StringUtil.GetText("是否退出3V3竞技场"), OnClickBattleExitBack);
	}

    void OnClickBattleExitBack(bool state, object obj)
    {
        if (state)
        {
            Activity(data.battleView.panelObj, false);
			// Both match flags are cleared here.
			if (KuaFuWindowManager.GetInst().OneSelfMatch)
			{
				KuaFuWindowManager.GetInst().OneSelfMatch = false;
			}
			KuaFuWindowManager.GetInst().TeamMatch = false;
            // Hides the battle overlay, clears both match flags, leaves the battle and tells the
            // manager the match timed out.
            KuaFuWindowManager.GetInst().LeaveBattle();
            KuaFuWindowManager.GetInst().KuaFuMatchTimeOut();
        }
    }

    /// <summary>
    /// Shows the battle overlay with both kill counts and the current score, then hides it after 2
    /// s. Removing the pending callback first restarts the 2 s on each click instead of stacking
    /// callbacks.
    /// </summary>
    private void OnClickShowVS(GameObject go)
    {
        data.battleView.panelObj.SetActive(true);
        ChangeCountNum(KuaFuWindowManager.GetInst().a_kill_num, KuaFuWindowManager.GetInst().b_kill_num);
        KuaFuWindowManager.GetInst().ShowCurrIntegral();
        Tick.RemoveCallback(HideShowOfHeadIcon);
        Tick.AddDelayCallback(HideShowOfHeadIcon, 2f);
    }

    public override void Clean()
    {
        base.Clean();
        // The pending hide is cancelled before data is nulled. HideShowOfHeadIcon still guards
        // against null in case it runs anyway.
        Tick.RemoveCallback(HideShowOfHeadIcon);
        data = null;
    }

	/// <summary>
	/// Only successes change the buttons, switching the matching pair to its cancel state. Other
	/// MATCH_TYPE values are ignored.
	/// </summary>
	private void OnMatchResult(KuaFuWindowManager.MATCH_TYPE type)
	{
		if (data == null || data.mainView == null)
		{
			return;
		}

		if (type == KuaFuWindowManager.MATCH_TYPE.Personal_Success)
		{
			data.mainView.personalMatchLabel.gameObject.SetActive(false);
			data.mainView.cancelPersonalMatch.gameObject.SetActive(true);
		}
		else if (type == KuaFuWindowManager.MATCH_TYPE.Team_Success)
		{
			data.mainView.teamMatchLabel.gameObject.SetActive(false);
			data.mainView.cancelTeamMatch.gameObject.SetActive(true);
		}
	}

	private void OnUpdateView()
	{
		if (data == null)
		{
			return;
		}
		UpdateMainViewData();
		// UpdateRewardViewData rebuilds the list only when CurrView is the reward view, so this
		// refresh is cheap otherwise.
		UpdateRewardViewData();
	}

	private void OnShowResultView()
	{
		if (data == null)
		{
			return;
		}
		// The in-battle score and exit buttons are hidden before the result screen takes over.
		data.battleView.check_count_btn.SetActive(false);
		data.battleView.exit_btn.SetActive(false);
		ShowView(KuaFuWindowManager.SHOW_VIEW_TYPE.RESULT_VIEW);
	}

	/// <summary>
	/// Writes the manager's formatted elapsed time to one countdown label. When both flags are set,
	/// personal takes precedence.
	/// </summary>
	private void OnMatchTime()
	{
		if (KuaFuWindowManager.GetInst().OneSelfMatch)
		{
			if (data != null && data.mainView != null && data.mainView.personalCountDown.gameObject != null)
			{
				data.mainView.personalCountDown.text = KuaFuWindowManager.GetInst().GetHMS();
			}
		}
		else if (KuaFuWindowManager.GetInst().TeamMatch)
		{
			if (data != null && data.mainView != null && data.mainView.teamCountDown.gameObject != null)
			{
				data.mainView.teamCountDown.text = KuaFuWindowManager.GetInst().GetHMS();
			}
		}
	}

	/// <summary>
	/// Hides the main, result and reward panels before another view shows. It returns early if the
	/// target is already current. It also returns early when going from main to reward, because the
	/// reward panel sits over the main panel, which ShowReceiveRewardView keeps active. The battle
	/// overlay is never touched here.
	/// </summary>
	private void CloseAllView(KuaFuWindowManager.SHOW_VIEW_TYPE view)
	{
		KuaFuWindowManager.SHOW_VIEW_TYPE currView = KuaFuWindowManager.GetInst().CurrView;

		if (currView == view)
		{
			return;
		}
		
		if (currView == KuaFuWindowManager.SHOW_VIEW_TYPE.MAIN_VIWE && view == KuaFuWindowManager.SHOW_VIEW_TYPE.RECEIVE_REWARD_VIEW)
		{
			return;
		}
		if (data == null)
		{
			return;
		}
		
		if (data.mainView != null && data.mainView.paenlObj.activeInHierarchy)
		{
			Activity(data.mainView.paenlObj, false);
		}
		
		if (data.resultView != null && data.resultView.panelObj.activeInHierarchy)
		{
			Activity(data.resultView.panelObj, false);
		}
		
		if (data.rewardView != null && data.rewardView.panelObj.activeInHierarchy)
		{
			Activity(data.rewardView.panelObj, false);
		}
	}

    /// <summary>
    /// MAIN delegates to the manager's ShowMainView, SHOP does nothing, and unknown values only run
    /// CloseAllView.
    /// </summary>
    public void ShowView(KuaFuWindowManager.SHOW_VIEW_TYPE view)
	{
		CloseAllView(view);
	    switch (view) 
	    {
            case KuaFuWindowManager.SHOW_VIEW_TYPE.MAIN_VIWE:
			    KuaFuWindowManager.GetInst().ShowMainView();
				break;
            case KuaFuWindowManager.SHOW_VIEW_TYPE.BATTLE_VIEW:
			    ShowBattleView();
				break;
            case KuaFuWindowManager.SHOW_VIEW_TYPE.RESULT_VIEW:
			    ShowResultView();
				break;
            case KuaFuWindowManager.SHOW_VIEW_TYPE.SHOP_VIEW:
			    ShowShopView();
				break;
            case KuaFuWindowManager.SHOW_VIEW_TYPE.RECEIVE_REWARD_VIEW:
			    ShowReceiveRewardView();
				break;
            default:
			    
				break;
	    }
    }

    public void ShowBattleView()
    {
        //切换界面
		data.battleView.panelObj.SetActive(true);

        //注册事件
        UIEventListener.Get(data.battleView.exit_btn).onClick = OnCloseBattleViewInBattle;
        
		if (data.rewardView.panelObj.activeInHierarchy)
        {
            Activity(data.rewardView.panelObj, false);
        }
    }

    /// <summary>
    /// Builds the result screen, decides win or lose, shows the reward numbers, clears both match
    /// flags and loads the matching effect and sound.
    /// </summary>
    private void ShowResultView()
    {
        ////聊天区域的问题
        if (ChatWindowManager.GetInstance().IsShowing == true)
        {
            ChatWindowManager.GetInstance().DisplayUI(false);
        }
        
        //1切换界面
		Activity(data.resultView.panelObj, true);
        Activity(data.battleView.panelObj, false);

        //2设计玩家的数据
        List<KuaFuPlayerData> PlayerDataList = KuaFuWindowManager.GetInst().LeftPlayerDataList;
        sbyte result = -1;
        bool is_win = false;

        // Each side returns 1 or 0 if the local player is in that list, otherwise -1. The right
        // side is checked last and wins a tie. Example: the player is found only on the right with
        // IsWin true, so left gives -1, right gives 1 and is_win is true. If the player is on
        // neither side, is_win stays false and the lose layout shows.
        result = ShowResultPlayerView(PlayerDataList, true);

        if (result != -1)
        {
            is_win = result == 1 ? true : false;
        }
        
        PlayerDataList = KuaFuWindowManager.GetInst().RightPlayerDataList;
        result = ShowResultPlayerView(PlayerDataList, false);
        
        if (result != -1)
        {
            is_win = result == 1 ? true : false;
        }

        //3是否胜利（设计奖励表）
        data.resultView.infoView.winObj.SetActive(is_win);
        data.resultView.infoView.loseObj.SetActive(!is_win);

        data.resultView.infoView.integral.text = StringUtil.GetText("[b0f5ff]积分{0}", KuaFuWindowManager.GetInst().JiFen.ToString());
        data.resultView.infoView.honor.text = StringUtil.GetText("[b0f5ff]荣誉{0}", KuaFuWindowManager.GetInst().RongYu.ToString());
        data.resultView.infoView.prestige.text = StringUtil.GetText("[b0f5ff]威望{0}", KuaFuWindowManager.GetInst().WeiWang.ToString());

		KuaFuWindowManager.GetInst().OneSelfMatch = false;
		KuaFuWindowManager.GetInst().TeamMatch = false;

		// The effect manager is opened on demand before it is asked to show.
		if (!PlayEffectManager.GetInstance().IsOpen)
		{
			PlayEffectManager.GetInstance().Open();
		}
	
		PlayEffectManager.GetInstance().ShowAndHide(true);

		if (is_win)
		{
			MelroLix.ARpg.Game.SoundManager.Play(10021, WindowSoundSource.KuaFu, true);
			// A missing table row ends the method early, so no effect loads. In the win branch the
			// win sound has already played; in the lose branch the lose sound is skipped too.
			Table_ModelInfo win_effObj = TableManager.GetModelInfo(23507);
			if (win_effObj == null)
			{
				return;
			}
			currEffPath = win_effObj.strFileName;
			// The model id passed as the load parameter is how OnLoadEffectOver tells the win
			// effect from the lose effect.
			ResourceLoad.Load(currEffPath, OnLoadEffectOver, null, 23507, ResourceLoad.LoadResEnum.ASSETBUNDLE);
		}
		else
		{
			Table_ModelInfo win_effObj = TableManager.GetModelInfo(23508);

			if (win_effObj == null)
			{
				return;
			}
			
			currEffPath = win_effObj.strFileName;
			ResourceLoad.Load(currEffPath, OnLoadEffectOver, null, 23508, ResourceLoad.LoadResEnum.ASSETBUNDLE);
			MelroLix.ARpg.Game.SoundManager.Play(10022, WindowSoundSource.KuaFu, true);
		}
    }

    /// <summary>
    /// Load callback. A parameter of 23507 puts the effect under the win object's child, and any
    /// other value puts it under the lose object's child. It is then scaled to 320 and centred on
    /// that parent.
    /// </summary>
    private void OnLoadEffectOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null || data == null || data.resultView == null)
        {
            return;
        }
        //生成特效
        GameObject objEff = null;
		if (data != null)
		{
			if ((int)parameter == 23507)
			{
				GameObject par = data.resultView.infoView.winObj.transform.FindChild("Shenglieffect").gameObject;
				if (par == null)
				{
					return;
				}
                objEff = UnityEngine.Object.Instantiate(obj) as GameObject;
                objEff.SetParent(par);
			}
			else
			{
				GameObject par = data.resultView.infoView.loseObj.transform.FindChild("Shibaiffect").gameObject;
				if (par == null)
				{
					return;
				}
                objEff = UnityEngine.Object.Instantiate(obj) as GameObject;
                objEff.SetParent(par);
			}
            objEff.transform.localScale = new Vector3(320, 320, 0);
            objEff.transform.localPosition = new Vector3(0, 0, 0);
		}
    }

    /// <summary>
    /// Fills the three result slots for one side. Slots past the end of the list are hidden, so a
    /// two-player list hides slot 3. The local player's entry is marked as self and sets the return
    /// value.
    /// </summary>
    private sbyte ShowResultPlayerView(List<KuaFuPlayerData> list, bool isLeft)
    {
        sbyte result = -1;

        for (int i = 0; i < 3; i++)
        {
            if (list.Count > i)
            {
                if (list[i].RoleId == PlayerGameInfo.GetInst().Data.IndexID)
                {
                    result = list[i].IsWin == true ? (sbyte)1 : (sbyte)0;
                    //设置基本信息
                    SetPlayerDataInfo(i, list[i], isLeft, true);
                }
                else
                {
                    SetPlayerDataInfo(i, list[i], isLeft, false);
                }
            }
            else
            {
                SetPlayerDataInfo(i, null, isLeft, false);
            }
        }
        return result;
    }

    /// <summary>
    /// Picks the slot object by side and index, so an index outside 0 to 2 changes nothing. A null
    /// info hides the slot. Otherwise it shows the name with kills and deaths, in a different
    /// colour for the local player.
    /// </summary>
    private void SetPlayerDataInfo(int index, KuaFuPlayerData info, bool isLeft, bool isSelf)
    {
        KuaFuWindowData.KuaFuResultPlayerData obj = null;

        if (isLeft)
        {
            switch (index)
            {
                case 0:
                    obj = data.resultView.playerInfo.left1;
                    break;
                case 1:
                    obj = data.resultView.playerInfo.left2;
                    break;
                case 2:
                    obj = data.resultView.playerInfo.left3;
                    break;
            }
        }
        else
        {
            switch (index)
            {
                case 0:
                    obj = data.resultView.playerInfo.right1;
                    break;
                case 1:
                    obj = data.resultView.playerInfo.right2;
                    break;
                case 2:
                    obj = data.resultView.playerInfo.right3;
                    break;
            }
        }

        if (obj != null)
        {
            if (info == null)
            {
                obj.panelObj.SetActive(false);
            }
            else
            {
                obj.panelObj.SetActive(true);
                obj.name.text = string.Format(isSelf == true ? "[00ffff]{0}{1}{2}{3}{4}" : "[3cadd2]{0}{1}{2}{3}{4}", info.Name, StringUtil.GetText("[7fffb2]击杀"), info.KillNum, StringUtil.GetText("[ff4242]死亡"), info.DieNum);
                obj.selfSprite.gameObject.SetActive(true);
                // The class icon is set only if the actor is still known to ActorsManager. If not,
                // the sprite is shown with whatever icon it had before.
                Actor actor = ActorsManager.Instance.GetActorById(info.RoleId);
                if (actor != null)
                {
					IconManager.SetIcon(ResourcesReferenceTypeEnum.KuaFu, obj.selfSprite, ConstantConfig.GetRoleTotemIconId((byte)actor.Data.Occupation, isSelf));
			    }
            }
        }

    }

    private void ShowShopView()
    {
    }

    private void ShowReceiveRewardView()
    {
		Activity(data.mainView.paenlObj, true);
		Activity(data.rewardView.panelObj, true);
		
		// CurrView is set before data is requested, so the OnUpdateView that follows rebuilds the
		// reward list.
		KuaFuWindowManager.GetInst().CurrView = KuaFuWindowManager.SHOW_VIEW_TYPE.RECEIVE_REWARD_VIEW;
		KuaFuWindowManager.GetInst().KuaFu_GetData();
    }

    private void ShowBuyTimesView()
    {
		Activity(data.mainView.buyCount.panelObj, true);
		// Price comes from the uiData captured when the window was built.
		data.mainView.buyCount.price.text = this.uiData.BuyFare.ToString();
    }
    //激活
    private void Activity(GameObject go, bool activity = true)
    {
        KuaFuWindowManager.GetInst().Activity(go, activity);
    }

    //数据
    public  void UpdateMainViewData()
	{
		data.mainView.battleData.weekIntegral.text = StringUtil.GetText("[b0f5ff]本周积分：{0}", this.uiData.Jifen.ToString());
		data.mainView.battleData.integralRank.text = StringUtil.GetText("[b0f5ff]积分排名：{0}", this.uiData.Ranking.ToString());
		data.mainView.battleData.enterCount.text = StringUtil.GetText("[b0f5ff]参加场次：{0}", this.uiData.TodayTimes);
		data.mainView.battleData.winVictoryCount.text = StringUtil.GetText("[b0f5ff]累计胜场：{0}", this.uiData.WinTimesCountOfWeek.ToString());
		data.mainView.battleData.winTotalCount.text = StringUtil.GetText("[b0f5ff]连胜场次：{0}", this.uiData.WinTimesOfWeek.ToString());
		
		data.mainView.prestige.prestige.text = StringUtil.GetText("[b0f5ff]威望：{0}", this.uiData.Weiwang);

		data.mainView.personalCountDown.text = string.Empty;
		data.mainView.teamCountDown.text = string.Empty;

		if (KuaFuWindowManager.GetInst().TeamMatch)
		{
			data.mainView.teamMatchLabel.gameObject.SetActive(false);
			data.mainView.cancelTeamMatch.gameObject.SetActive(true);

			// Minute is reset and the wait timer restarted only when neither named delayed invoke
			// is pending, so an existing timer is not started twice.
			if (!TDelayInvok.Instance.IsInvoking("ShowTeamWaitTime") && !TDelayInvok.Instance.IsInvoking("MatchTime"))
			{
				KuaFuWindowManager.GetInst().Minute = 0;
				KuaFuWindowManager.GetInst().AddTeamWaitTimeEvent();
			}
		}

		// Shows purchases as used/maximum, for example 1/3.
		data.mainView.buyTimesObj.transform.Find("Label").GetComponent<UILabel>().text = StringUtil.GetText("[3cadd2][购买次数：{0}/{1}]", this.uiData.TodayBuyTimes, this.uiData.MaxTimes);

		// Re-lays out the stats container after its label texts change.
		data.mainView.battleData.dataParent.Reposition();
    }

    /// <summary>
    /// Clears the reward table and rebuilds one row per manager entry, with rows named by index.
    /// </summary>
    private  void UpdateRewardViewData()
    {
        if (KuaFuWindowManager.GetInst().CurrView != KuaFuWindowManager.SHOW_VIEW_TYPE.RECEIVE_REWARD_VIEW) 
        {
            return;
        }
		if (data == null || data.rewardView == null)
		{
			return;
		}
        data.rewardView.table.DestroyChildren();
        List<KuaFuRewardData> list = KuaFuWindowManager.GetInst().RewardDataList;

        for (int i = 0; i < list.Count; i++)
        {
            GameObject item = data.rewardView.table.AddItemToTable(i.ToString(), -1);
            KuaFuRewardMod temp = item.GetComponent<KuaFuRewardMod>();
            temp.btnObj.name = list[i].ItemId.ToString();

            Table_ItemContent item_data = TableManager.GetItemContent(list[i].ItemId);

			// Rows 0 to 8 use vecIcon and one title, and rows from index 9 on use icon and
			// another. Rows with no item table entry get neither, and they skip the state styling
			// below.
			if (item_data != null && i < 9)
            {
                temp.icon.gameObject.SetActive(false);
                temp.vecIcon.gameObject.SetActive(true);
                temp.title.text = StringUtil.GetText("[3cadd2]连胜奖励");
                temp.desc.text = string.Format("[b0f5ff]{0}", item_data.name);
                temp.vecIcon.name = item_data.id.ToString();

                // Press and release on the icon drive the long-press tips in OnPressRewardItem.
                UIEventListener.Get(temp.vecIcon.gameObject).onPress = OnPressRewardItem;
            }
            else if(item_data != null && i >= 9)
            {
                temp.icon.gameObject.SetActive(true);
                temp.vecIcon.gameObject.SetActive(false);
                temp.title.text = StringUtil.GetText("[3cadd2]赛季奖励");
                temp.desc.text = string.Format("[b0f5ff]{0}", item_data.name);
                temp.icon.name = item_data.id.ToString();

                UIEventListener.Get(temp.icon.gameObject).onPress = OnPressRewardItem;
            }

            UIEventListener.Get(temp.btnObj).onClick = OnRecevieReward;

            if (item_data != null)
            {
				// State 0 and 2 use the disabled background and state 1 the active one. The button
				// is activated in all three; other state values leave it as the row was created.
				if (list[i].state == 0)
                {
                    temp.stateLbl.text = StringUtil.GetText("未达到");
                    temp.bgSpt.spriteName = background_cannot;
                    Activity(temp.btnObj);
                }
				else if (list[i].state == 2)
                {
                    temp.stateLbl.text = StringUtil.GetText("已领取");
                    temp.bgSpt.spriteName = background_cannot;
                    Activity(temp.btnObj);
                }
				else if (list[i].state == 1)
                {
                    temp.stateLbl.text = StringUtil.GetText("领取");
                    temp.bgSpt.spriteName = background_can;
                    Activity(temp.btnObj);
                }
            }
        }
    }

	/// <summary>
	/// On press, the icon's name is parsed into itemId and tips are scheduled after presstime. A
	/// release before then clears itemId and cancels them, so a quick tap shows nothing. A name
	/// that fails to parse leaves itemId at 0 under TryParse.
	/// </summary>
	private void OnPressRewardItem(GameObject go, bool isPressed)
	{
		if (isPressed)
		{
			int.TryParse(go.name, out itemId);
			Tick.AddDelayCallback(ShowItemTips, presstime);
		}
		else
		{
			itemId = -1;
			Tick.RemoveCallback(ShowItemTips);
			ItemTipsWindowManager.GetInstance.CloseAllTips();
		}
	}

	private void ShowItemTips()
	{
		Tick.RemoveCallback(ShowItemTips);
		if(itemId != -1)
		{
			ItemTipsWindowManager.GetInstance.ShowRewardGoodTips(itemId);
		}
	}

    /// <summary>
    /// Hides the main panel and starts a countdown of count. When isShowLabel is true it is the
    /// pre-battle countdown: the battle buttons appear and the main-window 3V3 button and
    /// btn_parent are hidden. Otherwise only a different description is set.
    /// </summary>
    public void ShowCountTime(int count, bool isShowLabel)
    {
        Activity(data.mainView.paenlObj, false);
        Activity(data.mainView.timeCountDown.gameObject, true);

        if (isShowLabel)
        {
            data.mainView.timeCountDown.descriptionLabel.text = StringUtil.GetText("3V3战斗即将开始：");
            Activity(data.battleView.check_count_btn.gameObject);
            Activity(data.battleView.exit_btn);
            MainWindowManager.GetInstance().Hide3V3Btn(false);
            data.mainView.btn_parent.SetActive(false);
        }
        else
        {
            data.mainView.timeCountDown.descriptionLabel.text = StringUtil.GetText("自动复活倒计时：");
        }

		data.mainView.timeCountDown.startCountLabelNum(count);
    }

    /// <summary>
    /// Each count picks a sprite whose name is a prefix plus the number, so a count of 3 needs a
    /// sprite ending in "3" in the atlas.
    /// </summary>
    public void ChangeCountNum(int num_a, int num_b)
    {
        StringBuilder str = new StringBuilder();
        str.Append("n-战力数字-");
        str.Append(num_a.ToString());
        data.battleView.my_head_count.spriteName = str.ToString();

        StringBuilder str_2 = new StringBuilder();
        str_2.Append("n-战力数字-");
        str_2.Append(num_b.ToString());
        data.battleView.their_head_count.spriteName = str_2.ToString();
    }

    private void HideShowOfHeadIcon()
    {
        Tick.RemoveCallback(HideShowOfHeadIcon);
        if (data == null)
        {
            return;
        }
        // Hides the overlay that OnClickShowVS opened, resets hs_not_in_count to 0 and removes the
        // manager's rotation effect.
        data.battleView.panelObj.SetActive(false);
        KuaFuWindowManager.GetInst().hs_not_in_count = 0;
        KuaFuWindowManager.GetInst().RemoveRotationEff();
    }
}
