/*
 * Holds the world boss window's widgets, grouped in [Serializable] panel classes.
 * UIObject.AddAndCreateConnection fills it: each empty panel field gets a new instance, and that
 * panel's widget fields are looked up below the node named like the panel field, or below the
 * window root when there is no such node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the world boss window: the entry panel, the boss health bar, the player's data and
/// the ranking lists, and the reward panel at the end.
/// </summary>
public class WorldBossWindowData : Window
{
    [Serializable]
    public class WorldBossEnterPanel
    {
        /// <summary>
        /// panelContainer and closeButton recur in several panels, but each panel's copy is
        /// searched for only below that panel's own node, so the first match in depth-first order
        /// inside that node wins.
        /// </summary>
        public GameObject panelContainer;
        public GameObject openWorldBossButton;
        public GameObject closeButton;
        public GameObject topRightCloseButton;
        public GameObject returnButton;
        public UILabel openTime1;
        public UILabel openTime2;
        public UILabel openTime3;
        public UILabel eventOpenCountDownLabel;
        public GameObject killedLabel;
        public UITable rewardsTable;
    }

    [Serializable]
    public class WorldBossHpBar
    {
        public GameObject hpBarBackground;
        public UILabel worldBossNameLabel;
        public MultiHpBarManagerComponent hpBar = new MultiHpBarManagerComponent();
    }

    [Serializable]
    public class PlayerDataPanel
    {
        public GameObject panelContainer;
        /// <summary>
        /// Takes the UIToggle on the child named playerDataOrRankListSwitchComponent; if that child
        /// carries none, the field is set to null.
        /// </summary>
        public UIToggle playerDataOrRankListSwitchComponent;
        public UILabel totalAttackLabel;
        public UILabel playerGainExpLabel;
        public UILabel playerGainDouQiLabel;
        public UILabel strengthenAttackPercentLabel;
        public UILabel eventEndCountDownTimeLabel;
        public GameObject blessCostDisplayObject;
        public GameObject costGoldIcon;
        public GameObject costDiamondIcon;
        public UILabel costCurrencyCount;
        public GameObject notEnoughBlessingTimesSign;
        public GameObject purchaseButton;
    }

    [Serializable]
    public class TopFivePlayersPanel
    {
        public GameObject openPlayerRankingListSign;
        /// <summary>
        /// Filled in order from the children of the node named topFivePlayers, or from nodes named
        /// topFivePlayers.0, topFivePlayers.1, and so on until one is missing; a child named in
        /// angle brackets gives its first child instead.
        /// </summary>
        public List<PlayerAttackRankingData> topFivePlayers;
    }

    [Serializable]
    public class RankListOfNearPlayerRankPanel
    {
        public GameObject panelContainer;
        public UITable rankingList;
    }

    [Serializable]
    public class WorldBossOverRewardPanel
    {
        public GameObject panelContainer;
        public UITable rankingList;
        public UIMix playerTotalAttack;
        public GameObject lastAttackContainer;
        public UILabel lastAttackPlayerNameLabel;
        public GameObject rankingReward;
        public UITable totalAttackRewards;
        public GameObject claimMultiplesRewardButton;
        public GameObject claimedMultiplesRewardSign;
        public GameObject closeButton;
    }

    public WorldBossEnterPanel worldBossEnterPanel;
    public GameObject mainPanelBossDataPanel;
    public GameObject mainPanelPlayerDataPanel;
    public WorldBossHpBar worldBossHpBar;
    public PlayerDataPanel playerDataPanel;
    public TopFivePlayersPanel topFivePlayersPanel;
    public RankListOfNearPlayerRankPanel rankListOfNearPlayerRankPanel;
    public WorldBossOverRewardPanel worldBossOverRewardPanel;
    /// <summary>
    /// Templates: each is the first node of its name found depth first anywhere below the window
    /// root.
    /// </summary>
    public GameObject nearPlayerAttackModel;
    public GameObject worldBossOverRewardAttackModel;
    public GameObject itemModel;
}
