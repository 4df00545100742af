/*
 * Drives the family boss window: it shows the boss list and entry panel, the in-fight boss HP bar,
 * player damage and blessing data, the top-five damage list, and the end-of-fight reward or
 * failure panels. JiaZuBossWindowManager pushes data in through callback fields that
 * AddListenerEvent assigns, and button clicks go back to it as requests such as entering, opening
 * a boss, buying a blessing or leaving the scene. ShowOrHidePanel switches between the enter,
 * reward, boss-data and player-data panels. Three countdowns run on the shared TDelayInvok
 * instance and are keyed by method name, so each restart cancels the earlier run of the same name,
 * and Close cancels all three.
 */
using System.Collections.Generic;

using UnityEngine;

using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;

/// <summary>
/// Window class whose display is fed entirely by the manager's callbacks; the only data it keeps is
/// the countdown counters and the cached top-five row components.
/// </summary>
public class JiaZuBossWindow: UIWindow
{
    // 家族Boss
	public JiaZuBossWindowData windowData;
    /// <summary>
    /// Set only in Init, so every null check on it means "Init has not run yet"; AddListenerEvent
    /// wires manager callbacks only when it is already set.
    /// </summary>
    private JiaZuBossWindowManager _windowManager	= null;

	private int _eventOverCountDownSeconds = 0;
	/// <summary>
	/// Seconds left on the enter panel's boss-over countdown, taken from milliseconds in
	/// ShowEnterJiaZuBossPanel and decremented once per OnLoopEventOverCountDown tick.
	/// </summary>
	private long _loopEventOverCountDownSeconds = 0;

	/// <summary>
	/// One counter shared by all boss plates, so only one plate's countdown can tick at a time.
	/// </summary>
	private int _bossLiveCountDown = 0;
    /// <summary>
    /// Built lazily on the first UpdateTopFiveRankingList call and reused afterwards, so rows added
    /// to topFivePlayers later are not picked up.
    /// </summary>
    private List<BossOverAttackRankingData> _topFivePlayerInfos = null;

	/// <summary>
	/// Seconds for the event-end label, paired with _isBossLiving, which picks the label's wording.
	/// </summary>
	private int _countDownSeconds = 0;
	private bool _isBossLiving = false;

    /// <summary>
    /// Timers are registered and cancelled by string name; the names here must match the ones used
    /// in Close and in each callback's self-cancel.
    /// </summary>
    private TDelayInvok m_cInvok = TDelayInvok.Instance;

	/// <summary>
	/// Button handlers are attached with +=, so calling this again adds duplicate handlers. The
	/// manager callbacks below are plain assignments, and each one replaces whatever the manager
	/// held before.
	/// </summary>
	public override void AddListenerEvent(){
      base.AddListenerEvent();
	//家族Boss
	if(windowData!=null){
		       if(windowData.jiaZuBossEnterPanel!=null && windowData.jiaZuBossEnterPanel.startButton!=null){
			         UIEventListener.Get(windowData.jiaZuBossEnterPanel.startButton).onClick += this.OnEnterJiaZuBossScene;
		        }
				
			if(windowData.jiaZuBossEnterPanel!=null && windowData.jiaZuBossEnterPanel.OpenDescriptionButton!=null){
				UIEventListener.Get(windowData.jiaZuBossEnterPanel.OpenDescriptionButton).onClick += this.OnOpenEventDescriptionPanel;
			}
			
			if(windowData.playerDataPanel!=null && windowData.playerDataPanel.purchaseButton!=null){
				UIEventListener.Get(windowData.playerDataPanel.purchaseButton).onClick += this.OnPurchaseStrengthenAttackBlessing;
			}
			
			if(windowData.jiaZuBossHpBar!=null &&windowData.jiaZuBossHpBar.hpBarBackground!=null){
				UIEventListener.Get(windowData.jiaZuBossHpBar.hpBarBackground).onClick += this.OnShowHideTopFiveSign;
			}
			
			if(windowData.jiaZuBossOverRewardPanel!=null){
				if(windowData.jiaZuBossOverRewardPanel.rewardInfoButton!=null){
					UIEventListener.Get(windowData.jiaZuBossOverRewardPanel.rewardInfoButton).onClick += OpenRewardInfo;
				}
				
				if(windowData.jiaZuBossOverRewardPanel.closeButton!=null){
					UIEventListener.Get(windowData.jiaZuBossOverRewardPanel.closeButton).onClick += OnCloseRewardPanel;
				}
			}
		}
		
		// Hands the manager every display method it can call back; without this the window never
		// receives boss, HP, ranking or reward data.
		if(_windowManager!=null){
			_windowManager.SetBossNameCallBack        = SetBossName;           // 设置boss名称
			_windowManager.UpdateBossHpCallBack       = UpdateBossHp;          // 更新血量
			_windowManager.SetEventEndCountDownTimeCallBack = setEventEndCountDownTime; // 玩法结束倒计时时间
			_windowManager.UpdateTopFiveRankListCallBack    = UpdateTopFiveRankingList; // 玩法前5个玩家伤害排行
			_windowManager.UpdatePlayerHurtInfoCallBack     = UpdatePlayerHurtInfo; // 玩家伤害积累
			_windowManager.UpdateBlessingInfoCallBack       = UpdateBlessingInfo;   // 祝福相关数据
			
			_windowManager.ShowEnterJiaZuBossPanelCallBack = ShowEnterJiaZuBossPanel;
			_windowManager.ShowOpenedPanelCallBack         = ShowOpenedPanel;
			_windowManager.ShowJiaZuBossLiveingPanelCallBack = ShowJiaZuBossLivingMainPanel; // 战斗场景面板
			
			_windowManager.ShowJiaZuBossEndRewardInfoCallBack = ShowJiaZuBossEndRewardInfo; // 显示Boss结束后奖励信息
			
			_windowManager.UpdateBossInfoListCallBack = SetBossListInfoBy; // 刷新boss列表信息
        }
	}
	
	/// <summary>
	/// Shows the description panel and hooks both its close and confirm buttons to the same hide
	/// handler.
	/// </summary>
	private void OnOpenEventDescriptionPanel(GameObject go){
		if(windowData!=null && windowData.jiaZuBossEnterPanel!=null && windowData.jiaZuBossEnterPanel.eventTipsPanel!=null && windowData.jiaZuBossEnterPanel.eventTipsPanel.panel!=null){
			windowData.jiaZuBossEnterPanel.eventTipsPanel.panel.SetActive(true);
			
			UIEventListener.Get(windowData.jiaZuBossEnterPanel.eventTipsPanel.closeButton).onClick += OnCloseEventDescriptionPanel;
			UIEventListener.Get(windowData.jiaZuBossEnterPanel.eventTipsPanel.confirmButton).onClick += OnCloseEventDescriptionPanel;
		}
	}
	
	private void OnCloseEventDescriptionPanel(GameObject go){
		windowData.jiaZuBossEnterPanel.eventTipsPanel.panel.SetActive(false);
	}
	
	/// <summary>
	/// Flips the ranking-list sign between visible and hidden each time the HP bar background is
	/// clicked.
	/// </summary>
	private void OnShowHideTopFiveSign(GameObject go){
		if(windowData == null || windowData.topFivePlayersPanel == null || windowData.topFivePlayersPanel.openPlayerRankingListSign == null){
			 return;
		}
		if(windowData.topFivePlayersPanel.openPlayerRankingListSign.activeSelf){
			windowData.topFivePlayersPanel.openPlayerRankingListSign.SetActive(false);
		}else{
			windowData.topFivePlayersPanel.openPlayerRankingListSign.SetActive(true);
		}
	}
	
	/// <summary>
	/// Closes the window first, then leaves the boss scene only when the current map's mID is 5057;
	/// on any other map it just closes.
	/// </summary>
	private void OnCloseRewardPanel(GameObject go){
		this.OnClose(go);
		
		if(TableManager.curMap != null && TableManager.curMap.mID == 5057 && _windowManager != null){
			_windowManager.LeaveJiaZuBossScene();
		}
	}

    /// <summary>
    /// Cancels all three countdown timers before closing, so none of them fires against a closed
    /// window.
    /// </summary>
    public override void Close(bool byuser)
    {
        if (null != m_cInvok)
        {
            m_cInvok.CancelInvoke("OnLoopEventOverCountDown");
            m_cInvok.CancelInvoke("OnEventEndCountDown");
            m_cInvok.CancelInvoke("OnBossLiveCountDown");
        }
        base.Close(byuser);
    }
	
	// Override Methods
	public override void Init(Window data){
		windowData              = (JiaZuBossWindowData)data;
		
		/*设置数据将放置在Manager里*/
		_windowManager          = JiaZuBossWindowManager.GetInstance();
		
		base.Init();
	}
	
	private void OnEnterJiaZuBossScene(GameObject go){
		if(_windowManager != null){
			_windowManager.SendEnterJiaZuBoss();
        }
	}
	
	/// <summary>
	/// Closes the DiKuang window as well as this one; the true argument marks the close as
	/// user-initiated.
	/// </summary>
	private void OnClose(GameObject go){
		DiKuangWindowManager.GetInstance().Close();
		Close(true);
	}
	
	private void OnPurchaseStrengthenAttackBlessing(GameObject go){
		if(_windowManager != null){
			_windowManager.PurchaseStrengthenAttackBlessing();
		}
	}
	
	/// <summary>
	/// Uses plain assignment, not +=, so repeated opens keep a single handler on each button;
	/// CloseRewardInfo clears them again.
	/// </summary>
	private void OpenRewardInfo(GameObject go){
		if(windowData != null && windowData.jiaZuBossOverRewardPanel != null && windowData.jiaZuBossOverRewardPanel.rewardInfoPanel != null && windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.panel != null){
			windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.panel.SetActive(true);
			if(windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.closeButton != null && windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.confirmButton != null){
			   UIEventListener.Get(windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.closeButton).onClick   = CloseRewardInfo;
			   UIEventListener.Get(windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.confirmButton).onClick = CloseRewardInfo;
			}
		}
	}
	
	/// <summary>
	/// Clears both button handlers only when the close button still has one, so the next
	/// OpenRewardInfo rebinds a fresh pair.
	/// </summary>
	private void CloseRewardInfo(GameObject go){
		if(windowData != null && windowData.jiaZuBossOverRewardPanel != null && windowData.jiaZuBossOverRewardPanel.rewardInfoPanel != null && windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.panel != null){
			
			windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.panel.SetActive(false);
			if(windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.closeButton != null && windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.confirmButton!=null
			   && UIEventListener.Get(windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.closeButton).onClick != null){
			   UIEventListener.Get(windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.closeButton).onClick   = null;
			   UIEventListener.Get(windowData.jiaZuBossOverRewardPanel.rewardInfoPanel.confirmButton).onClick = null;
			}
			
		}
	}
	
	/// <summary>
	/// True only when the local member's duty byte is zhuZhang or fuZhuZhang; with no family info
	/// or no member entry it returns false.
	/// </summary>
	private bool isJiaZuLeader{
		get{
			if(JiaZuWindowManager.GetInstance().myJiaZuInfo != null && JiaZuWindowManager.GetInstance().myJiaZuInfo.GetMemberOfMyInfo() != null){
				byte myDuty = JiaZuWindowManager.GetInstance().myJiaZuInfo.GetMemberOfMyInfo().duty;
				if(myDuty == (byte)JiaZuMemberDutyEnum.zhuZhang || myDuty == (byte)JiaZuMemberDutyEnum.fuZhuZhang){
					return true;
				}
			}
			
			return false;
		}
	}
	
	/// <summary>
	/// Shows only the enter panel and rebuilds the boss list. It then restarts the loop countdown
	/// from milliseconds: 90000 ms becomes 90 seconds, shown as day/hour/minute/second text.
	/// </summary>
	private void ShowEnterJiaZuBossPanel(JiaZuBossEventInfo jiaZuBossEventInfo, long loopBossOverCountDown){
		if(windowData != null){
			ShowOrHidePanel(true, false, false, false);
		    if(windowData.jiaZuBossEnterPanel != null && windowData.jiaZuBossEnterPanel.startButton != null){
				windowData.jiaZuBossEnterPanel.startButton.SetActive(true);
		    }
		}

		// 设置boss列表显示情况
		SetBossListInfoBy(jiaZuBossEventInfo);

		_loopEventOverCountDownSeconds = loopBossOverCountDown / 1000;
		if(null != m_cInvok){
            m_cInvok.CancelInvoke("OnLoopEventOverCountDown");
            m_cInvok.InvokeRepeating("OnLoopEventOverCountDown", OnLoopEventOverCountDown, 0f,1f);
        }
	}
	
	/// <summary>
	/// Rebuilds the boss plates from scratch: it destroys the old children, adds one plate per boss
	/// at index i, resets every state marker, then turns on exactly one marker that matches the
	/// boss state.
	/// </summary>
	private void  SetBossListInfoBy(JiaZuBossEventInfo eventInfo){
		if(windowData == null || eventInfo == null || eventInfo.bossList == null){
			 return;
		}
		
		List<EnterPanelBossPlateInfo> list = eventInfo.bossList;
		if(windowData.jiaZuBossEnterPanel != null && windowData.jiaZuBossEnterPanel.bossListContainer != null){
		    windowData.jiaZuBossEnterPanel.bossListContainer.DestroyChildren();
		}
		
		// 当活动结束或者活动还未开启时,关闭开始按钮
		if(windowData.jiaZuBossEnterPanel.startButton != null){
			// The shared start button is shown only while the event is OPENED or BOSS_LIVEING; in
			// every other event state it is hidden.
			if(eventInfo.state == JiaZuBossEventInfo.EventState.OPENED || eventInfo.state == JiaZuBossEventInfo.EventState.BOSS_LIVEING){
				windowData.jiaZuBossEnterPanel.startButton.SetActive(true);
			}else{
				windowData.jiaZuBossEnterPanel.startButton.SetActive(false);
			}
		}
		
		if(list == null){
			return;
		}
		
		for(int i = 0; i < list.Count; i++){
			
			// A plate whose prefab lacks EnterPanelJiaZuBossPlate, or whose list entry is null, is
			// skipped and left as created, with nothing filled in.
			GameObject tmpGameObject                 = null;
			if(windowData.jiaZuBossEnterPanel != null && windowData.jiaZuBossEnterPanel.bossListContainer != null){
			    tmpGameObject                        = windowData.jiaZuBossEnterPanel.bossListContainer.AddItemToTable(i.ToString(), -1);
			}
			
			EnterPanelJiaZuBossPlate enterPanelJiaZuBossPlate = null;
			if(tmpGameObject != null){
			   enterPanelJiaZuBossPlate   = tmpGameObject.GetComponent<EnterPanelJiaZuBossPlate>();
			}
			
			if(enterPanelJiaZuBossPlate == null){
				continue;
			}
			
			EnterPanelBossPlateInfo bossPlateInfo          = list[i];
			if(bossPlateInfo == null){
				continue;
			}
			
			if(enterPanelJiaZuBossPlate.name != null && bossPlateInfo.bossInfo != null){
				enterPanelJiaZuBossPlate.name.text     = bossPlateInfo.bossInfo.name;
			}
			
			if(enterPanelJiaZuBossPlate.icon != null && bossPlateInfo.bossInfo != null){
				IconManager.SetIcon(ResourcesReferenceTypeEnum.JiaZuBoss, enterPanelJiaZuBossPlate.icon, bossPlateInfo.bossInfo.iconId);
			}
			
			// All five state markers are hidden first so a rebuilt plate never shows a marker left
			// over from a previous state.
			if(enterPanelJiaZuBossPlate.lockStateLabel != null){
				enterPanelJiaZuBossPlate.lockStateLabel.gameObject.SetActive(false);
			}
			
			if(enterPanelJiaZuBossPlate.unlockState != null){
			    enterPanelJiaZuBossPlate.unlockState.SetActive(false);
			}
			
			if(enterPanelJiaZuBossPlate.combatState != null){
			    enterPanelJiaZuBossPlate.combatState.SetActive(false);
			}
			
			if(enterPanelJiaZuBossPlate.killedState != null){
			    enterPanelJiaZuBossPlate.killedState.SetActive(false);
			}
			
			if(enterPanelJiaZuBossPlate.waitBossLiveState != null){
				enterPanelJiaZuBossPlate.waitBossLiveState.SetActive(false);
			}
			
			switch(bossPlateInfo.state){
			  case JiaZuBossState.LOCK:
				  if(enterPanelJiaZuBossPlate.lockStateLabel != null && bossPlateInfo.bossInfo != null){
					  // 家族*级开启
					  enterPanelJiaZuBossPlate.lockStateLabel.gameObject.SetActive(true);
					  // "家族{0}级开启"
					  enterPanelJiaZuBossPlate.lockStateLabel.text   = StringUtil.GetText("家族{0}级开启", bossPlateInfo.bossInfo.unlockLevel);
				  }
				  break;
			  case JiaZuBossState.UNLOCK:
				  if(enterPanelJiaZuBossPlate.unlockState != null){
				      enterPanelJiaZuBossPlate.unlockState.SetActive(true);
				  }
				  break;
			  // A challenged boss shows "waiting" while the event is only OPENED and "in combat"
			  // otherwise; its icon is tinted red in both cases.
			  case JiaZuBossState.CHALLENGE:
				  if(eventInfo.state == JiaZuBossEventInfo.EventState.OPENED && enterPanelJiaZuBossPlate.waitBossLiveState != null){
					  enterPanelJiaZuBossPlate.waitBossLiveState.SetActive(true);
				  }else if(enterPanelJiaZuBossPlate.combatState != null){
				      enterPanelJiaZuBossPlate.combatState.SetActive(true);
				  }
				  if(enterPanelJiaZuBossPlate.icon != null){
					  enterPanelJiaZuBossPlate.icon.color = Color.red;
				  }
				  break;
			  case JiaZuBossState.KILLED:
				  if(enterPanelJiaZuBossPlate.killedState != null){
				      enterPanelJiaZuBossPlate.killedState.SetActive(true);
				  }
				  break;
			  default:
				  break;
			}
			
			if(enterPanelJiaZuBossPlate.combatPower != null && bossPlateInfo.bossInfo != null){
			    enterPanelJiaZuBossPlate.combatPower.text = bossPlateInfo.bossInfo.combatPower.ToString();
			}
			
			if(enterPanelJiaZuBossPlate.reward != null){
			    enterPanelJiaZuBossPlate.reward.text      = bossPlateInfo.rewardCount.ToString();
			}
			
			if(enterPanelJiaZuBossPlate.firstKillBossJiaZu != null){
				
				// Only an exact empty string counts as "no first-kill family"; any other value,
				// null included, goes through the format branch.
				if(bossPlateInfo.firstKillBossJiaZuName == string.Empty){
					enterPanelJiaZuBossPlate.firstKillBossJiaZu.text = StringUtil.GetText("[ffdc73]暂无首杀家族");
				}else{
					enterPanelJiaZuBossPlate.firstKillBossJiaZu.text = StringUtil.GetText("[ffdc73]{0}", bossPlateInfo.firstKillBossJiaZuName);
				}
			}
			
			if(enterPanelJiaZuBossPlate.countDownTimeObject != null){
				enterPanelJiaZuBossPlate.countDownTimeObject.SetActive(false);
			}
			
			// The countdown appears only for a CHALLENGE boss while the event is OPENED. If
			// several plates match, each one restarts the single shared timer, so only the last
			// such plate keeps ticking.
			int countDownTime = 0;
			if(bossPlateInfo.state == JiaZuBossState.CHALLENGE && eventInfo.state == JiaZuBossEventInfo.EventState.OPENED){
				if(enterPanelJiaZuBossPlate.countDownTimeObject != null){
					enterPanelJiaZuBossPlate.countDownTimeObject.SetActive(true);
				}

				countDownTime     = (int)eventInfo.countDownTime;
				// Milliseconds to whole seconds: 125000 becomes 125. The matching plate is passed
				// to the timer as its argument so the tick knows which label to update.
				_bossLiveCountDown       = countDownTime / 1000;
				if(null != m_cInvok){
                    m_cInvok.CancelInvoke("OnBossLiveCountDown");
                    m_cInvok.InvokeRepeating("OnBossLiveCountDown", OnBossLiveCountDown, 0f, 1f, enterPanelJiaZuBossPlate);
                }
			}
			
			if(enterPanelJiaZuBossPlate.StartButton != null){
				// The per-boss open button is offered only to a leader, only for an UNLOCK boss,
				// and only while the event is CLOSSED. Its GameObject name carries the boss id
				// that OnOpenBossEvent parses back.
				if(isJiaZuLeader && bossPlateInfo.state == JiaZuBossState.UNLOCK && eventInfo.state == JiaZuBossEventInfo.EventState.CLOSSED){
					enterPanelJiaZuBossPlate.StartButton.SetActive(true);
					
					enterPanelJiaZuBossPlate.StartButton.name    = bossPlateInfo.id.ToString();
					
	                // Assigns the click handler only when none is set, so rebuilt or revisited
	                // plates do not stack handlers.
	                if(UIEventListener.Get(enterPanelJiaZuBossPlate.StartButton).onClick == null){
						UIEventListener.Get(enterPanelJiaZuBossPlate.StartButton).onClick   = OnOpenBossEvent;
					}
				}else{
					enterPanelJiaZuBossPlate.StartButton.SetActive(false);
					
					// Clears the handler on hidden buttons so a stale id cannot be sent from a
					// button that should not be usable.
					if(UIEventListener.Get(enterPanelJiaZuBossPlate.StartButton).onClick != null){
	                    UIEventListener.Get(enterPanelJiaZuBossPlate.StartButton).onClick = null;
					}
				}
			}
			
		}
		
		// Repositions the table once after all plates are added, so their layout reflects the new
		// list.
		if(windowData.jiaZuBossEnterPanel != null && windowData.jiaZuBossEnterPanel.bossListContainer != null){
		   windowData.jiaZuBossEnterPanel.bossListContainer.Reposition();
		}
	}

    // @param go is the StartButton
	private void OnOpenBossEvent(GameObject go){
		if(go==null){
			return;
		}

        
		// The name was set to bossPlateInfo.id in SetBossListInfoBy; int.Parse throws on any name
		// that is not an integer.
		int bossId = int.Parse(go.name);
		
		JiaZuBossWindowManager.GetInstance().SendOpenJiaZuBoss(bossId);
	}

	public void HideAllPanel(){
		ShowOrHidePanel(false, false, false, false);
	}
	
	private void ShowOpenedPanel(){
		ShowOrHidePanel(false, false, false, true);
	}
	
	private void ShowJiaZuBossLivingMainPanel(){
		ShowOrHidePanel(false, false, true, true);
	}
	
	/// <summary>
	/// Each flag drives one panel, and panels whose references are missing are skipped. Showing the
	/// reward panel also re-activates every child of playerTotalAttack, because those children may
	/// have been hidden earlier.
	/// </summary>
	private void ShowOrHidePanel(bool isShowEnterPanel, bool isShowRewardPanel, bool isShowBossDataPanel, bool isShowPlayerData){
		if(windowData == null){
			 return;
		}
		
		if(windowData.jiaZuBossEnterPanel != null && windowData.jiaZuBossEnterPanel.panelContainer != null){
		    windowData.jiaZuBossEnterPanel.panelContainer.SetActive(isShowEnterPanel);
		}
		
		if(windowData.jiaZuBossOverRewardPanel != null && windowData.jiaZuBossOverRewardPanel.panelContainer != null){
		    windowData.jiaZuBossOverRewardPanel.panelContainer.SetActive(isShowRewardPanel);
		    if(isShowRewardPanel){
				// 显示所有隐藏的对象
				for(int i = 0; i < windowData.jiaZuBossOverRewardPanel.playerTotalAttack.transform.childCount; i ++){
					windowData.jiaZuBossOverRewardPanel.playerTotalAttack.transform.GetChild(i).gameObject.SetActive(true);
				}
		    }
		}
		
		if(windowData.mainPanelBossDataPanel != null){
		    windowData.mainPanelBossDataPanel.SetActive(isShowBossDataPanel);
		}
		
		if(windowData.mainPanelPlayerDataPanel != null){
		    windowData.mainPanelPlayerDataPanel.SetActive(isShowPlayerData);
		}
	}

    /// <summary>
    /// Each tick subtracts one second before testing, so a 5-second start shows 4 on the first
    /// tick. At zero it stops itself and hides the plate's countdown object without writing a final
    /// text.
    /// </summary>
    private void OnBossLiveCountDown(object obj, ref bool cancelCallBack)
    {
        EnterPanelJiaZuBossPlate enterPanelJiaZuBossPlate = (EnterPanelJiaZuBossPlate)obj;
        // Stops the timer if the plate, panel or manager is gone or the manager reports it is not
        // open, so ticks never run against a torn-down window.
        if (null == enterPanelJiaZuBossPlate || windowData == null || windowData.jiaZuBossEnterPanel == null || _windowManager == null || !_windowManager.IsOpen)
        {
            m_cInvok.CancelInvoke("OnBossLiveCountDown");
            return;
        }
        _bossLiveCountDown--;

        if (_bossLiveCountDown <= 0)
        {
            m_cInvok.CancelInvoke("OnBossLiveCountDown");
            if (enterPanelJiaZuBossPlate.countDownTimeObject != null)
            {
                enterPanelJiaZuBossPlate.countDownTimeObject.SetActive(false);
            }

            return;
        }

        if (enterPanelJiaZuBossPlate.countDownTime != null)
        {
            // Writes the remaining seconds as minutes and seconds through TTools.GetMS.
            enterPanelJiaZuBossPlate.countDownTime.text = string.Format("{0}", TTools.GetMS(_bossLiveCountDown));
        }
    }
	
	/// <summary>
	/// Bosses the over count down time.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="cancelCallBack">If set to <c>true</c> cancel call back.</param>
    private void OnLoopEventOverCountDown(object obj, ref bool cancelCallBack)
    {
        // Same teardown guard as the boss countdown; it stops this timer when the window's data or
        // manager is no longer usable.
        if (windowData == null || windowData.jiaZuBossEnterPanel == null || _windowManager == null || !_windowManager.IsOpen)
        {
            m_cInvok.CancelInvoke("OnLoopEventOverCountDown");
            return;
        }

        _loopEventOverCountDownSeconds--;

        // At zero or below the timer stops and the label keeps its last written value, for example
        // the text for 1 second.
        if (_loopEventOverCountDownSeconds <= 0 && null != m_cInvok)
        {
            m_cInvok.CancelInvoke("OnLoopEventOverCountDown");
            return;
        }

        if (windowData.jiaZuBossEnterPanel.BossOverCountDownTime != null)
        {
			windowData.jiaZuBossEnterPanel.BossOverCountDownTime.text = string.Format("{0}",TTools.GetDHMS(_loopEventOverCountDownSeconds));
        }

    }
	
	/// <summary>
	/// A zero total returns early and leaves the bar untouched, which also avoids dividing by zero.
	/// Zero or negative HP gives 0%, and 250 of 1000 gives 0.25.
	/// </summary>
	private void UpdateBossHp(long currentHp, long totalHp){
		if(totalHp == 0){
			 // 策划需求100%时不是满血
			 return;
		}
		float percent  = 0;
		if(currentHp > 0){
			percent  = (float)currentHp / (float)totalHp;
		}
		
		if(windowData != null && windowData.jiaZuBossHpBar != null && windowData.jiaZuBossHpBar.hpBar != null){
		    windowData.jiaZuBossHpBar.hpBar.SetCurrentPercent(percent);
		}
	}
	
	private void SetBossName(string name){
		if(windowData != null && windowData.jiaZuBossHpBar != null && windowData.jiaZuBossHpBar.jiaZuBossNameLabel != null){
		   windowData.jiaZuBossHpBar.jiaZuBossNameLabel.text    = name;
		}
	}
	
	/// <summary>
	/// Updates the top five rank list.
	/// 玩家伤害排行
	/// </summary>
	/// <param name="rankingList">Ranking list.</param>
	private void UpdateTopFiveRankingList(List<JiaZuRoleTotalAttackInfo> rankingList){
		// On the first call, collects the BossOverAttackRankingData component from each non-null
		// topFivePlayers object and keeps the list for all later updates.
		if(_topFivePlayerInfos == null){
			_topFivePlayerInfos    = new List<BossOverAttackRankingData>();
			
			if(windowData != null && windowData.topFivePlayersPanel != null && windowData.topFivePlayersPanel.topFivePlayers != null){
			    for(int i = 0; i < windowData.topFivePlayersPanel.topFivePlayers.Count; i ++){
			    	GameObject tmpObject                         = windowData.topFivePlayersPanel.topFivePlayers[i];
			    	
			    	if(tmpObject == null){
			    		continue;
			    	}
			    	
			    	_topFivePlayerInfos.Add(tmpObject.GetComponent<BossOverAttackRankingData>());
			    }
		    }
		}
		
		SetRankingListData(_topFivePlayerInfos, rankingList);
	}
	
	/// <summary>
	/// Fills row i from rankingList[i] and hides rows beyond the list's length. With three entries
	/// and five rows, rows 3 and 4 are deactivated.
	/// </summary>
	private void SetRankingListData(List<BossOverAttackRankingData> componentList, List<JiaZuRoleTotalAttackInfo> rankingList, bool indexIsRanking = true){
		if(componentList == null){
			return;
		}
		
		for(int i = 0; i < componentList.Count; i++){
			BossOverAttackRankingData bossOverAttackRankingData            = componentList[i];
			
			if(bossOverAttackRankingData == null){
				continue;
			}
			
			if(i >= rankingList.Count){
				bossOverAttackRankingData.SetActivate(false);
				continue;
			}else{
				if(!bossOverAttackRankingData.ActivateSlef()){
					 bossOverAttackRankingData.SetActivate(true);
				}
			}
			
			JiaZuRoleTotalAttackInfo info            = rankingList[i];
			// 名字
			string name      = info.roleName;
			// 名次
			int    paiMing   = indexIsRanking ? i + 1 : 0;
			
            long attack       = info.totalAttack;
			// 是否显示为万
			string    hurt  = string.Format (attack > 999999 ? "{0}" + "V" : "{0}", attack > 999999 ? attack / 10000 : attack);
			
			// The last argument marks the row whose role name equals the local player's name, so
			// that player's own row can be told apart.
			bossOverAttackRankingData.SetData(paiMing, name, hurt,info.rewardCount, info.positionScaleReward, (info.roleName == PlayerGameInfo.GetInst().Data.Name));
			
		}
	}
	
	/// <summary>
	/// Sets the event end count down time.
	/// </summary>
	/// <param name="countDownTime">Count down time.</param>
	private void setEventEndCountDownTime(long countDownTime, bool isBossLiving){
		_countDownSeconds   = (int)countDownTime / 1000;
		_isBossLiving       = isBossLiving;
        if (null != m_cInvok)
        {
            m_cInvok.CancelInvoke("OnEventEndCountDown");
            m_cInvok.InvokeRepeating("OnEventEndCountDown", OnEventEndCountDown, 0f, 1f);
        }
	}

	/// <summary>
	/// 活动结束倒计时
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="cancelCallBack">If set to <c>true</c> cancel call back.</param>
    private void OnEventEndCountDown(object obj, ref bool cancelCallBack)
    {
        // Decrements before the checks. When it drops below zero the timer stops and the label is
        // hidden, but the text is still written once more with the negative value.
        _countDownSeconds--;
        if (windowData == null || windowData.playerDataPanel == null || windowData.playerDataPanel.eventEndCountDownTimeLabel == null)
        {
            m_cInvok.CancelInvoke("OnEventEndCountDown");
            return;
        }

        if (_countDownSeconds < 0)
        {
            m_cInvok.CancelInvoke("OnEventEndCountDown");
            windowData.playerDataPanel.eventEndCountDownTimeLabel.gameObject.SetActive(false);
        }
        else if (!windowData.playerDataPanel.eventEndCountDownTimeLabel.gameObject.activeSelf)
        {
            windowData.playerDataPanel.eventEndCountDownTimeLabel.gameObject.SetActive(true);
        }
        string txtStr = null;
        // While the boss is alive the label reads as remaining time; otherwise it reads as opening
        // soon. Both use minutes and seconds.
        if (_isBossLiving)
        {
            txtStr = StringUtil.GetText("[7fffb2]剩余时间{0}", TTools.GetMS(_countDownSeconds));
        }
        else
        {
            txtStr = StringUtil.GetText("即将开启{0}", TTools.GetMS(_countDownSeconds));
        }

        windowData.playerDataPanel.eventEndCountDownTimeLabel.text = txtStr;
    }
	
	/// <summary>
	/// Updates the player hurt info.
	/// </summary>
	/// <param name="value">Value.</param>
	private void UpdatePlayerHurtInfo(long value){
		if(windowData == null){
			 return;
		}
		
		// Only windowData is checked here; playerDataPanel and totalAttackLabel are used as given.
		windowData.playerDataPanel.totalAttackLabel.text    = value.ToString();
	}
	
	/// <summary>
	/// Updates the blessing info.
	/// </summary>
	/// <param name="blessingInfo">Blessing info.</param>
	private void UpdateBlessingInfo(JiaZuBlessingInfo blessingInfo){
		if(windowData == null || windowData.playerDataPanel==null || blessingInfo == null){
			return;
		}
		
		// 荣耀鼓舞Lv
		if(windowData.playerDataPanel.strengthenAttackPercentLabel != null){
		   windowData.playerDataPanel.strengthenAttackPercentLabel.text  = string.Format("[ffdc73]{0}", blessingInfo.strengthenAttackPercent);
		}

		// 消耗数量
		if(windowData.playerDataPanel.costCurrencyCount != null){
			windowData.playerDataPanel.costCurrencyCount.text      = blessingInfo.nextCostCurrencyCount.ToString();
		}

		// A currency type of 0 shows the gold icon; any other value shows the diamond icon
		// instead.
		bool isGoldType     = blessingInfo.nextCostCurrencyType == 0 ? true:false;
		// 是否消耗的是金币
		if(windowData.playerDataPanel.costGoldIcon != null){
		   windowData.playerDataPanel.costGoldIcon.SetActive(isGoldType);
		}
		
		if(windowData.playerDataPanel.costDiamondIcon != null){
		   windowData.playerDataPanel.costDiamondIcon.SetActive(!isGoldType);
		}

		// 购买图标
		if(windowData.playerDataPanel.purchaseButton != null){
		   // The purchase button and the cost display follow hasEnoughBlessingTimes, and the "not
		   // enough / maxed" sign shows exactly when they are hidden.
		   windowData.playerDataPanel.purchaseButton.SetActive(blessingInfo.hasEnoughBlessingTimes);
		}
		
		// 购买
		if(windowData.playerDataPanel.blessCostDisplayObject != null){
			windowData.playerDataPanel.blessCostDisplayObject.SetActive(blessingInfo.hasEnoughBlessingTimes);
		}
		
		// 祝福次数不足 或者 祝福达到最大值 提示图标
		if(windowData.playerDataPanel.notEnoughBlessingTimesSign != null){
		   windowData.playerDataPanel.notEnoughBlessingTimesSign.SetActive(!blessingInfo.hasEnoughBlessingTimes);
		}
	}
	
	/// <summary>
	/// Returns count row components: it reuses existing children by index and appends new table
	/// items once the children run out. An item without the component adds a null entry, which
	/// SetRankingListData skips.
	/// </summary>
	private List<BossOverAttackRankingData> GetComponentListBy(UITable uiTable, int count){
		if(uiTable == null){
			return null;
		}
		
		List<BossOverAttackRankingData> list   = new List<BossOverAttackRankingData>(count);
		for(int i = 0; i < count; i ++){
			// 创建容器
			GameObject tmpObj        = null;
			
			 if(uiTable.transform.childCount > i){
				 if(uiTable.transform.GetChild(i) != null){
					 tmpObj = uiTable.transform.GetChild(i).gameObject;
				 }
			 }else{
				 tmpObj     = uiTable.AddItemToTable(uiTable.transform.childCount.ToString(), -1);
			 }
			
			BossOverAttackRankingData bossOverAttackRankingData = tmpObj.GetComponent<BossOverAttackRankingData>();
			list.Add(bossOverAttackRankingData);
		}
		
		return list;
	}
	
	/// <summary>
	/// Shows the jia zu boss end reward info.
	/// </summary>
	/// <param name="info">Info.</param>
	private void ShowJiaZuBossEndRewardInfo(JiaZuBossEndRewardInfo info){
		// A failed fight shows only the failure confirm panel, whose buttons leave the scene. A
		// successful fight switches to the reward panel, fills the ranking list and the player's
		// own total, and shows or hides the last-hit name.
		if(info == null || windowData==null){
			return;
		}
		
		if(!info.isSucceed && windowData.challengeFailConfirmPanel != null){
			if(windowData.challengeFailConfirmPanel.panel != null){
			   windowData.challengeFailConfirmPanel.panel.SetActive(true);
			}
			
			// Assigns the leave handler only when none is set, so repeated failure reports keep a
			// single handler.
			if(windowData.challengeFailConfirmPanel.closeButton != null && UIEventListener.Get(windowData.challengeFailConfirmPanel.closeButton).onClick == null){
			   UIEventListener.Get(windowData.challengeFailConfirmPanel.closeButton).onClick   = OnLeaveBossScene;
			}
			
			if(windowData.challengeFailConfirmPanel.confirmButton != null  && UIEventListener.Get(windowData.challengeFailConfirmPanel.confirmButton).onClick == null){
			   UIEventListener.Get(windowData.challengeFailConfirmPanel.confirmButton).onClick = OnLeaveBossScene;
			}
			
			return;
		}
		
		// 显示排行榜界面
		ShowBossOverRewardPanel();
		// 更新排行榜界面
		UpdateRankingList(info.rankingList);
		
		JiaZuBossWindowData.JiaZuBossOverRewardPanel jiaZuBossOverRewardPanel = windowData.jiaZuBossOverRewardPanel;
		
		if(jiaZuBossOverRewardPanel == null){
			return;
		}
		
		if(info != null && info.playerSelfAttackInfo != null){
			// The player's total attack is cast to int before it is displayed.
			jiaZuBossOverRewardPanel.playerTotalAttack.SetCombatPowerStr((int)info.playerSelfAttackInfo.totalAttack);
		}
		
		// 最后一击
		if(jiaZuBossOverRewardPanel.lastAttackContainer != null){
			// An exact empty name hides the last-hit block; any other value shows it with that
			// name.
			if(info.lastAttackBossRoleName == string.Empty){
				jiaZuBossOverRewardPanel.lastAttackContainer.SetActive(false);
			}else{
				jiaZuBossOverRewardPanel.lastAttackContainer.SetActive(true);
				if(jiaZuBossOverRewardPanel.lastAttackPlayerNameLabel != null){
					jiaZuBossOverRewardPanel.lastAttackPlayerNameLabel.text    = info.lastAttackBossRoleName;
				}
			}
		}

		// AddListenerEvent may already have attached OpenRewardInfo to this button with +=, in
		// which case this assignment is skipped.
		if(UIEventListener.Get(jiaZuBossOverRewardPanel.rewardInfoButton).onClick == null){
			UIEventListener.Get(jiaZuBossOverRewardPanel.rewardInfoButton).onClick  = OnShowRewardInfoPanel;
		}
	}
	
	private void OnLeaveBossScene(GameObject go){
		if(_windowManager != null){
			_windowManager.LeaveJiaZuBossScene();
		}
	}
	
	/// <summary>
	/// Opens the reward info panel and binds its close and confirm buttons only when they have no
	/// handler; OnCloseRewardInfoPanel clears the handlers again.
	/// </summary>
	private void OnShowRewardInfoPanel(GameObject go){
		if(windowData == null || windowData.jiaZuBossOverRewardPanel == null || windowData.jiaZuBossOverRewardPanel.rewardInfoPanel == null){
			return;
		}
		
		JiaZuBossWindowData.ConfirmPanel confirmPanel     = windowData.jiaZuBossOverRewardPanel.rewardInfoPanel;
		
		if(confirmPanel.panel != null){
    	   confirmPanel.panel.SetActive(true);
		}
		
		if(confirmPanel.closeButton != null && UIEventListener.Get(confirmPanel.closeButton).onClick == null){
		   UIEventListener.Get(confirmPanel.closeButton).onClick    = OnCloseRewardInfoPanel;
		}
		
		if(confirmPanel.confirmButton != null && UIEventListener.Get(confirmPanel.confirmButton).onClick == null){
		   UIEventListener.Get(confirmPanel.confirmButton).onClick  = OnCloseRewardInfoPanel;
		}
	}
	
	private void OnCloseRewardInfoPanel(GameObject go){
		if(windowData == null || windowData.jiaZuBossOverRewardPanel == null || windowData.jiaZuBossOverRewardPanel.rewardInfoPanel == null){
			return;
		}
		
		JiaZuBossWindowData.ConfirmPanel confirmPanel          = windowData.jiaZuBossOverRewardPanel.rewardInfoPanel;
		
		if(confirmPanel.panel != null){
    	   confirmPanel.panel.SetActive(false);
		}
		
		if(confirmPanel.closeButton != null){
		   UIEventListener.Get(confirmPanel.closeButton).onClick    = null;
		}
		
		if(confirmPanel.confirmButton != null){
		   UIEventListener.Get(confirmPanel.confirmButton).onClick  = null;
		}
	}
	
	/// <summary>
	/// Destroys the old rows, then requests one row component per ranking entry and fills them in
	/// order.
	/// </summary>
	private void UpdateRankingList(List<JiaZuRoleTotalAttackInfo> list){
		
		if(windowData == null || windowData.jiaZuBossOverRewardPanel == null || windowData.jiaZuBossOverRewardPanel.rankingList == null){
			return;
		}
		
		windowData.jiaZuBossOverRewardPanel.rankingList.DestroyChildren();
		
		List<BossOverAttackRankingData> componentList = GetComponentListBy(windowData.jiaZuBossOverRewardPanel.rankingList, list.Count);
		
		SetRankingListData(componentList, list);
	}
	
	/// <summary>
	/// Disables the joystick before showing only the reward panel, so the player cannot move while
	/// the results are on screen.
	/// </summary>
	private void ShowBossOverRewardPanel(){
      MainWindowManager.GetInstance().JoystickActive = false;
      ShowOrHidePanel(false, true, false, false);
	}
}
