/*
 * Holds every scene reference of the JiaZu window: list and search controls at the top level, and
 * one serializable group per sub-panel (create, members, applicants, info, main, CangBaoGe, tasks,
 * skills, YiShiTing). Every sub-panel except JiaZuMainUI derives from JiaZuUI. Each of those
 * therefore carries its own dialog root, current object and close button next to its specific
 * fields. The only behaviour is OnInputJiaZuNameChangeEvent, which relays to the
 * InputChangeContent delegate. Code that assigns the delegate is then called whenever something
 * invokes that method, without needing this component's fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class JiaZuWindowData : Window
{
    /// <summary>
    /// Parameterless, void callback type used for InputChangeContent.
    /// </summary>
    public delegate void VoidDelegate();

    /// <summary>
    /// A public delegate field, so callers can add handlers with += or replace the whole chain with
    /// =. It stays null until something assigns it.
    /// </summary>
    public VoidDelegate InputChangeContent;
    public GameObject jiaZuMainUIObj;
    public GameObject jiaZuListObj;
    public UITable jiaZuListParentsTable;
    public UILabel leaveJiaZucountDownLbl;
    public GameObject leaveJiaZuDesObj;
    public GameObject jiazuListTemplateObj;
    public GameObject moreBtnObj;
    public GameObject searchBtnObj;
    public UIInput input;
    public GameObject openCreateJiaZuBtnObj;
    public CreateJiaZuUI createJiaZuUI;
    public JiaZuMemberUI jiaZuMemberUI;
    public JiaZuApplyMemberUI jiaZuApplyMemberUI;
    public JiaZuInfoUI jiaZuInfoUI;
    public JiaZuMainUI jiaZuMainUI;
    public CangBaoGeUI cangBaoGeUI;
    public JiaZuTaskUI taskUI;
    public JiaZuSkill skillUI;
    public JiaZuYiShiTing yiShiTingUI;

    /// <summary>
    /// Forwards to InputChangeContent. With no handler assigned the call does nothing, and with
    /// several combined handlers each one runs in the order it was added.
    /// </summary>
    public void OnInputJiaZuNameChangeEvent()
    {
        if (InputChangeContent != null)
        {
            InputChangeContent();
        }
    }
	

    /// <summary>
    /// Common base of the sub-panels: the dialog root, the object currently shown, and the close
    /// button. Because both base and subclass are serializable, these inherited fields are stored
    /// together with each subclass's own fields.
    /// </summary>
    [Serializable]
    public class JiaZuUI
    {
        public GameObject dialogObj;
        public GameObject currentUIObj;
        public GameObject closeBtnObj;
    }
	

    /// <summary>
    /// Create panel: QQ and YY inputs, the jiaZuName input, a coin count label and the create
    /// button.
    /// </summary>
    [Serializable]
    public class CreateJiaZuUI : JiaZuUI
    {
        public UIInput QQInput;
        public UIInput YYInput;
        public UIInput jiaZuNameInput;
        public UILabel coinsCountLbl;
        public GameObject createJiaZuBtnObj;
    }
	

    [Serializable]
    public class JiaZuMemberUI : JiaZuUI
    {
        /// <summary>
        /// Member list: the parent table is paired with memberItemTemplateObj.
        /// </summary>
        public UITable memberParentTable;
        public GameObject memberItemTemplateObj;
    }
	

    [Serializable]
    public class JiaZuApplyMemberUI : JiaZuUI
    {
        public UITable applyMemberParentTable;
        public GameObject applyMemberItemTemplateObj;
    }
	

    /// <summary>
    /// Info panel that mixes plain labels (name, shaikhName, prestige, contribution, level, member
    /// count) with editable QQ, YY and shaikhWord inputs. It also has a countdown, an invite button
    /// with its name label, and level-up and break-up buttons.
    /// </summary>
    [Serializable]
    public class JiaZuInfoUI : JiaZuUI
    {
        public UILabel jiaZuNameLbl;
        public UILabel shaikhNameLbl;
        public UILabel prestigeLbl;
        public UILabel contributionLbl;
        public UILabel jiaZuLevelLbl;
        public UILabel memberCountLbl;
        public UIInput QQInput;
        public UIInput YYInput;
        public UIInput shaikhWordInput;
        public UILabel countDownLbl;
        public UILabel inviteBtnNameLbl;
        public GameObject sendInviteBtnObj;
        public GameObject upgradeJiaZuLevelBtnObj;
        public GameObject breakupBtnObj;
    }
	

    /// <summary>
    /// Not derived from JiaZuUI, so it has no dialogObj, currentUIObj or closeBtnObj; the window
    /// keeps a separate jiaZuMainUIObj reference.
    /// </summary>
    [Serializable]
    public class JiaZuMainUI
    {
        /// <summary>
        /// Red-tip objects for the task and YiShiTing entries, held apart from their buttons.
        /// </summary>
        public GameObject jiaZuTaskRedTip;
        public GameObject yiShiTingRedTip;
        public GameObject cangBaoGeBtnObj;
        public GameObject jiaZuStoreBtnObj;
        public GameObject yiShiTingBtnObj;
        public GameObject douJiGeBtnObj;
        public GameObject jiaZuTaskBtnObj;
        public UILabel jiaZuNameLbl;
        public UIMix zhanLiMix;
        public UILabel QQ;
        public UILabel YY;
        public UILabel onlineMemberCountLbl;
        public UILabel desLbl;
        public GameObject selectJiaZuInfoBtnObj;
        public GameObject applyMemberBtnObj;
        public GameObject memberBtnObj;
        public GameObject jiaZuListBtnObj;
    }
	

    /// <summary>
    /// CangBaoGe panel: a refresh button with its description, an auto-refresh time label, the
    /// player's own contribution, and an item table with itemTemplateObj beside it.
    /// </summary>
    [Serializable]
    public class CangBaoGeUI : JiaZuUI
    {
        public GameObject refreshBtnObj;
        public UILabel refreshBtnDesLbl;
        public UILabel autoRefreshTimeLbl;
        public UILabel selfContributionLbl;
        public UITable itemListParentTable;
        public GameObject itemTemplateObj;
    }
	

    /// <summary>
    /// Detail view of one task; it is reached through JiaZuTaskUI.taskDetailUI, not through a
    /// window-level field.
    /// </summary>
    [Serializable]
    public class JiaZuTaskDetailUI : JiaZuUI
    {
        public UILabel taskNameLbl;
        public UILabel taskDetailTitleNameLbl;
        public UISprite leftArrowSpt;
        public UISprite rightArrowSpt;
        public GameObject progressStateObj;
        public UISprite bgSpt;
        public List<GameObject> starObjList;
        public UILabel taskDesLbl;
        public UILabel taskTargetLbl;
        public UILabel expCountLbl;
        /// <summary>
        /// Each reward amount label (exp, prestige, contribution) has its own companion tip object.
        /// </summary>
        public GameObject expCountLblTip;
        public UILabel prestigeCountLbl;
        public GameObject prestigeCountLblTip;
        public UILabel contributionCountLbl;
        public GameObject contributionCountLblTip;
        public GameObject acceptBtnObj;
        public GameObject cancelBtnObj;
    }
	

    /// <summary>
    /// Task panel: the main task area, the nested detail view, refresh controls shaped like
    /// CangBaoGeUI's, a progress label, the task table with its template, box buttons, and a star
    /// slider with its count label.
    /// </summary>
    [Serializable]
    public class JiaZuTaskUI : JiaZuUI
    {
        public GameObject taskMainObj;
        public JiaZuTaskDetailUI taskDetailUI;
        public GameObject refreshBtnObj;
        public UILabel refreshBtnDesLbl;
        public UILabel autoRefreshTimeLbl;
        public UILabel taskProgressLbl;
        public UITable taskListParentTable;
        public GameObject taskTemplateObj;
        /// <summary>
        /// Box buttons are a list, so their count follows the list's length rather than a fixed set
        /// of fields.
        /// </summary>
        public List<GameObject> boxBtnObjList;
        public UILabel currentStarCountLbl;
        public UISlider starSlider;
    }
	

    /// <summary>
    /// Skill panel with two parallel columns: current-level fields (currentSkill…, properties…) and
    /// next-level fields (nextSkill…), each with a property sprite, a title, a property name and a
    /// value label.
    /// </summary>
    [Serializable]
    public class JiaZuSkill : JiaZuUI
    {
        public UILabel myHonorLbl;
        public UITable skillTable;
        /// <summary>
        /// Three category buttons: base, jinJie and advanced.
        /// </summary>
        public GameObject baseSkillBtn;
        public GameObject jinJieSkillBtn;
        public GameObject advancedSkillBtn;
        public UILabel skillNameLbl;
        public UILabel skillDesLbl;
        public UISprite skillIconSpt;
        public GameObject currentSkillObj;
        public GameObject unlearnedObj;
        public GameObject learnedLimitObj;
        public UILabel levelAndLimitLbl;
        public UISprite currentSkillPropSpt;
        public UILabel currentSkillTitleLbl;
        public UILabel propertiesNameLbl;
        public UILabel propertiesValueLbl;
        public GameObject nextSkillObj;
        public UILabel nextSkillLevelLbl;
        public UISprite nextSkillPropSpt;
        public UILabel nextSkillTitleLbl;
        public UILabel nextSkillPropertiesNameLbl;
        public UILabel nextSkillPropertiesValueLbl;
        public UILabel nextSkillAddPropLbl;
        /// <summary>
        /// Upgrade cost group, with its level and contribution labels, followed by the upgrade
        /// button and its label.
        /// </summary>
        public GameObject upgradeSkillConsumeObj;
        public UILabel upgradeJiaZuLevelLbl;
        public UILabel upgradeContributionLbl;
        public GameObject upgardeBtn;
        public UILabel upgradeBtnLbl;
    }
	

    /// <summary>
    /// YiShiTing panel: an event table and honor label, then three actions each with a
    /// count-and-limit label and a button (yq, rq, and ts paired with ttBtn). yq adds a cooldown
    /// label and ts a consume label; an activity table and a donate red tip follow.
    /// </summary>
    [Serializable]
    public class JiaZuYiShiTing : JiaZuUI
    {
        public UITable eventTable;
        public UILabel myHonorLbl;
        public UILabel yqCountAndLimit;
        public GameObject yqBtn;
        public UILabel yqCdLbl;
        public UILabel rqCountAndLimit;
        public GameObject rqBtn;
        public UILabel tsCountAndLimit;
        public GameObject ttBtn;
        public UILabel tsConsumeLbl;
        public UITable activityTable;
        public GameObject donateRedTip;
    }
}
