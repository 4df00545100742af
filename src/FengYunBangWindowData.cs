/*
 * Holds only widget references for the Feng Yun ranking challenge window, with no logic of its
 * own. FengYunDes is marked Serializable, so Unity serializes its four references as one grouped
 * field on this window rather than as a separate component. The field names group the widgets into
 * an attacker side and a defencer side, several dialogs (combat log, ranking change, reward and
 * prestige), each with its own open and close objects, and the lists of players and ranking rows.
 */
using System;
using UnityEngine;

/// <summary>
/// Widgets of the Feng Yun ranking challenge window: the two fighters with their models, the
/// challengers list, the combat log, prestige, rewards and the explanation dialog.
/// </summary>
public class FengYunBangWindowData : Window
{
    /// <summary>
    /// The explanation dialog.
    /// </summary>
    [Serializable]
    public class FengYunDes
    {
        /// <summary>
        /// The dialog's root object; the collider and buttons below belong to it.
        /// </summary>
        public GameObject currentUI;
        public BoxCollider bgBC;
        public GameObject okBtn;
        public GameObject closeBtn;
    }

    public FengYunDes fengYunDes;
    public UILabel attackLbl;
    public GameObject attackedNoticeFlagObj;
    /// <summary>
    /// The attacker's model, battle capacity mix and mount parent pair with the defencer's three
    /// fields further down.
    /// </summary>
    public GameObject attacker3DModelObj;
    public UIMix attackerBattleCapacityUIMix;
    public GameObject attackerMountParentObj;
    public UILabel canPurchaseNumLbl;
    public GameObject challengeBtnObj;
    public UILabel challengeNumLbl;
    public GameObject closeBtnObj;
    public GameObject combatLogBtnObj;
    public GameObject combatLogCloseBtnObj;
    public GameObject combatLogDialogObj;
    public GameObject combatLogNotice;
    /// <summary>
    /// A UITable, so the combat log rows placed under it are laid out by the table.
    /// </summary>
    public UITable combatLogParentTblObj;
    public GameObject combatLogTemplateObj;
    public UILabel defenceLbl;
    public GameObject defencer3DModelObj;
    public UIMix defencerBattleCapacityUIMix;
    public GameObject defencerMountParentObj;
    public GameObject desBtn;
    public GameObject diZuoEffParObj_1;
    public GameObject diZuoEffParObj_2;
    public GameObject enemyContrl;
    public GameObject fengYunBangBtnObj;
    public GameObject fengYunShopEntrance;
    public GameObject getRewardBtnObj;
    public GameObject goBackBtnObj;
    public UILabel hpLbl;
    public GameObject leftScrollBtnObj;
    public GameObject moreBtnParentObj;
    public UILabel mpLbl;
    public GameObject myPrestigeBgObj;
    public GameObject myPrestigeDialogObj;
    public UILabel myRankLbl;
    public UILabel myRankingLbl;
    public GameObject playerContrl;
    public GameObject playerListParentObj;
    public GameObject playerTemplateObj;
    public UILabel prestigeMedalLbl;
    public GameObject purchaseBattleCountBtnObj;
    public GameObject rankingChgCloseBtnObj;
    public GameObject rankingChgDialogObj;
    public GameObject rankingChgOkBtnObj;
    public GameObject rankingItemTemplateObj;
    /// <summary>
    /// A UITable, like the combat log parent, for the ranking item rows.
    /// </summary>
    public UITable rankingItemUItable;
    public GameObject refreshPlayersBtn;
    public GameObject rewardDesFlag;
    public GameObject rewardDialogCloseBtnObj;
    public GameObject rewardDialogObj;
    public UILabel rewardDouQiCountLbl;
    public UILabel rewardExpCountLbl;
    public UILabel rewardGoldCoinsCountLbl;
    public UILabel rewardHonorCountLbl;
    public UILabel rewardItemCountLbl;
    public UISprite rewardItemSpt;
    public GameObject rewardNoticeFlagObj;
    public UILabel rewardPrestigeCountLbl;
    public GameObject rightScrollBtnObj;
    public GameObject showPrestigeBtnObj;
    public GameObject showRewardBtnObj;
    public GameObject templateFailedEffect;
    public UILabel upgradePrestigeLbl;
}
