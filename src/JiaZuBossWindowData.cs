/*
 * Groups the scene references of a boss window into serializable panels: an entry panel, an
 * end-of-event reward panel, a player attack panel, a boss health bar and a top-five list. Each
 * panel keeps its own container object. Because the nested classes carry [System.Serializable],
 * Unity shows their fields as foldouts in the Inspector and stores them with the window.
 * ConfirmPanel is the shared shape (a panel, a close button and a confirm button) for the entry
 * panel's tips, the reward info panel and the challenge-fail prompt.
 */
using UnityEngine;
using System.Collections.Generic;

public class JiaZuBossWindowData : Window
{
	[System.Serializable]
    public class JiaZuBossEnterPanel
    {
        public GameObject panelContainer;
        public UILabel BossOverCountDownTime;
        public UITable bossListContainer;
        public GameObject OpenDescriptionButton;
        public GameObject startButton;
        public ConfirmPanel eventTipsPanel;
    }
	/// <summary>
	/// Created by the field initializer, so the reference is non-null from construction onward; the
	/// same holds for the other panel groups built inline below.
	/// </summary>
	public JiaZuBossEnterPanel jiaZuBossEnterPanel = new JiaZuBossEnterPanel();
	

    [System.Serializable]
    public class JiaZuBossOverRewardPanel
    {
        public GameObject panelContainer;
        public UITable rankingList;
        public UIMix playerTotalAttack;
        public GameObject lastAttackContainer;
        public UILabel lastAttackPlayerNameLabel;
        public GameObject rewardInfoButton;
        public ConfirmPanel rewardInfoPanel;
        public GameObject closeButton;
    }
	public JiaZuBossOverRewardPanel jiaZuBossOverRewardPanel = new JiaZuBossOverRewardPanel();
	

    [System.Serializable]
    public class PlayerAttackDataPanel
    {
        public GameObject panelContainer;
        public UILabel eventEndCountDownTimeLabel;
        public UILabel totalAttackLabel;
        public UILabel strengthenAttackPercentLabel;
        public UILabel costCurrencyCount;
        /// <summary>
        /// One cost count label sits beside two currency icons, gold and diamond, plus an object
        /// for the whole cost display.
        /// </summary>
        public GameObject blessCostDisplayObject;
        public GameObject costGoldIcon;
        public GameObject costDiamondIcon;
        public GameObject purchaseButton;
        public GameObject notEnoughBlessingTimesSign;
    }
    public PlayerAttackDataPanel playerDataPanel = new PlayerAttackDataPanel();
	

    [System.Serializable]
    public class JiaZuBossHpBar
    {
        /// <summary>
        /// Constructed inline as well, which needs MultiHpBarManagerComponent to have an accessible
        /// parameterless constructor.
        /// </summary>
        public MultiHpBarManagerComponent hpBar = new MultiHpBarManagerComponent();
        public GameObject hpBarBackground;
        public UILabel jiaZuBossNameLabel;
    }
    public JiaZuBossHpBar jiaZuBossHpBar = new JiaZuBossHpBar();
	

    [System.Serializable]
    public class JiaZuBossItemHpBarData
    {
        public UISprite foreground;
        public float percentage;
    }
	

    [System.Serializable]
    public class TopFivePlayersPanel
    {
        public GameObject openPlayerRankingListSign;
        /// <summary>
        /// Starts as an empty list rather than null, so it can be iterated or counted straight
        /// after construction.
        /// </summary>
        public List<GameObject> topFivePlayers = new List<GameObject>();
    }
    public TopFivePlayersPanel topFivePlayersPanel = new TopFivePlayersPanel();
	
	
	[System.Serializable]
    public class ConfirmPanel
    {
        public GameObject panel;
        public GameObject closeButton;
        public GameObject confirmButton;
    }


    public ConfirmPanel challengeFailConfirmPanel;
    public GameObject mainPanelBossDataPanel;
    public GameObject mainPanelPlayerDataPanel;
    public GameObject jiaZuBossOverRewardAttackModel;
    public GameObject fuBenModel;
}
