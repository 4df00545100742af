/*
 * Holds the inspector references for the main in-game HUD, including player status bars, skill and
 * function buttons, task, team and chat areas, the target enemy panel, slg map transforms and buff
 * display, and sets their starting layout in Start. Start collapses several panels by scale rather
 * than by deactivating them, so they stay active while invisible. OnClickTargetEnemyFinished flips
 * the target enemy's blood area on or off. ShowSkillBottomBg turns on the base child of any active
 * skill button shrunk below full width. Buff and dialog references are grouped into the nested
 * BuffUIData and DouQiAndExpDialog classes.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainWindowData : Window
{
	public Transform storyMovieLoadEffectParent;
	public Transform[] showType1;
	public Transform[] showType2;
	public Transform[] showType3;

	public GameObject ServerPowerBtn;
	

	//右下角的9个技能按钮
	public GameObject[] skillButtons;

	public GameObject[] mainUIFunctionButtons;

	//本服属性
	public List<GameObject> fengyunzhengbaDisplayList;


	#region MainUI

	//自己头像
	public UISprite myOccSpt;
	//等级
	public UILabel myLevelLbl;
	//魔道
	public UISprite myMagicSpt;
	//血量
	public UISprite myBloodSpt;
	public UILabel myBloodLbl;
	//经验条
	public UISlider myExpSlider;
	public UILabel myExpPercentLbl;
	//斗气条
	public UISlider myDouQiSlider;
	public UILabel myDouQiPercentLbl;
	//战斗力文本
	public UIMix myBattlePowerMix;
	//vip标志
	public UIMix myVipLevelSprite;
	public GameObject vipSign;
	//vip按钮
	public GameObject vipEnterButton;
	//首冲按钮特效
	public GameObject firstButtonEffect;
	public GameObject firstButtonRed;
	//自动战斗的特效容器
	public GameObject autoEffParObj;
	//如意任务放技能特效的容器
	public GameObject qSkillEffParObj;
    //target
	public GameObject findTarget;
	public GameObject findLogic;
    public GameObject autoFight;

	//押镖中提示
	public GameObject convoyTip;

	//队伍成员，点击进入为加入队伍状态
	public GameObject teamMberBtn;
	public UITable teamMberList;

	//左下角小地图按钮
	public GameObject smallMapObj;

	//小红点
	public GameObject riChangRedTip;
	public GameObject qiYuRedTip;
	public GameObject huoDongRedTip;

	// 活动提示
	public GameObject naJieCanLotteryTip;
	//纳捷模式
	public GameObject najieModelBtnObj;
	public GameObject najieModelObj;
	public GameObject najieEffect;
	public GameObject najieOpenStatus;
	public UILabel najieTimeLeftBeforeOpen;

	//跨服世界boss的transform参考
	public Transform slg_trueMapCenter;
	public Transform slg_trueHeroPos;
	public Transform slg_HeroPos;
	public Transform slg_mapCenter;
	public Transform slg_mapContainer;
	public Transform slg_mapParentTF;
	public Transform slg_pointParentTF;
	public GameObject mapPointTemplate;
	public Transform mainWindowSelfTF;

	//纳戒按钮
	public GameObject najieBtnObj;
    //成的控件
    public GameObject achievementCtrlObj;
    //成就，目标位置;
    public GameObject achievementStarTargetPos;
    public GameObject smallMapPlane;
    #endregion

    #region Hp and Mp

    //主玩家血条的位置
    public GameObject hpPositionObj;
    //主玩家蓝条的位置
    public GameObject mpPositionObj;

    #endregion
    #region ComplexUI

    //缩小任务和组队按钮后的背景图
    public UISprite taskBtnBgSelectedSpt;
	public UISprite teamBtnBgSelectedSpt;

	// 综合按钮 相关的UI
	public GameObject complexBtnOpenObj;        // 显示'K'按钮

	public GameObject complexBgObj;             // 背景
	public GameObject complexMsgBtnObj;         // 收取邮件
	public GameObject complexBackBtnObj;        // 手杖
	public GameObject complexSetBtnObj;         // 设置
	public GameObject complexAllBtnObj;         // 位于背景下方的按钮
	//军团按钮相关的UI
	public GameObject armyBtnOpenObj;           // 显示军团按钮
	public UILabel armyMemNum;                  // 军团人数

	public GameObject teamAreaObj;
	public GameObject taskAreaObj;
	public GameObject taskBtnOpenObj;
	public GameObject armyAndTaskParentObj;
	//主线任务
	public GameObject mainTaskArea;
	public UISprite taskBgSpt;
	public UILabel taskNameAndDesLbl;
	public GameObject taskAutoFindBgObj;
	//其他任务
	public GameObject otherTaskArea;
	public UISprite otherBgSpt;
	public UILabel otherTaskNameAndLbl;
	public GameObject otherAutoFindBgObj;
	public GameObject taskTransferBtnObj;
	public GameObject taskOpenBtnObj;
	#endregion

	#region TargetEnemy

	//仇人的信息面板
	public GameObject targetEnemyObj;
	//职业
	public UISprite targetEnemyIconSpt;
	//仇人头像点击按钮
	public GameObject targetEnemyAvatarBtnObj;
	//仇人血条面板
	public GameObject targetEnemyBloodAreaObj;
	//仇人详细信息面板
	public GameObject targetEnemyDetialAreaObj;
	//仇人人物文本
	public UILabel targetEnemyNameAndLevelLbl;
	//仇人血量
	public UISprite targetEnemyBloodSpt;

	//仇人选择候选者按钮
	public GameObject targetEnemySelectBtnObj;
	//仇人邀请组队按钮
	public GameObject targetEnemyInviteFormATeamBtnObj;
	//仇人加好友按钮
	public GameObject targetEnemyAddFriendBtnObj;
	//仇人私聊按钮
	public GameObject targetEnemyPrivateChatBtnObj;


	//战斗模式
	public GameObject battleModeKillBtnObj;
	public GameObject battleModeGoodAndEvilBtnObj;
	public GameObject battleModePeaceBtnObj;
	public GameObject battleModeOnHookBtnObj;
	//战斗模式的父节点
	public GameObject battleModeParentObj;


	#endregion

	#region Chat

	//聊天信息panel
	public GameObject teamChatInfoObj;

	//自动战斗按钮
	public GameObject autoBtnObj;

	public GameObject chatTemplate;
	public UITable chatTable;
	public UIScrollView chatScrollView;

	//聊天频道
	public GameObject chatSpeechWorldBtn;
	public GameObject chatSpeechWorldSelected;
	public GameObject chatSpeechJiaZuBtn;
	public GameObject chatSpeechJiaZuSelected;
	public GameObject chatSpeechTeamBtn;
	public GameObject chatSpeechTeamSelected;
	public GameObject chatSpeechTipObj;
	public GameObject chatSpeechRecordingObj;
	public GameObject chatSpeechCancelObj;
	public GameObject chatWoldSpeechFlag;
	public UILabel worldChannelNameLbl;
	public GameObject chatJiaZuSpeechFlag;
	public UILabel jiaZuChannelNameLbl;
	public GameObject chatTeamSpeechFlag;
	public UILabel teamChannelNameLbl;

	//语音时长
	public UILabel chatSpeechCountDownLbl;
	
	public GameObject surTaskEffPos;
	//斗气栏背景的碰撞器
	public GameObject douQiBackgroundCllider;
	//显示斗气特效的位置
	public GameObject douQiEffPos;
	//斗气满时弹出斗气提示
	public GameObject douQiFullTips;
	//坐骑按钮
	public GameObject mountBtn;
	public GameObject mountUpLbl;
	public GameObject mountDownLbl;

    //显示玩家按钮
    public GameObject ShowPlayersBtn;
    /// <summary>
    /// The normal and hide looks of the show players button are kept as two separate objects.
    /// </summary>
    public GameObject ShowPlayersBtn_normal;
    public GameObject ShowPlayersBtn_hide;

    #endregion

    public UILabel jiangLiNum;
	public GameObject jiangLiEff;

	//buff的数据
	public BuffUIData buffData;
	//斗气或者是经验的对话框
	public DouQiAndExpDialog douQiAndExpDialog;

	public GameObject DragScroll;


	[System.Serializable]
	public class DouQiAndExpDialog
	{
		//显示的UI
		public GameObject currentUI;

		public UISprite bgSpt;
		public UILabel desLbl;
	}

	[System.Serializable]
	public class BuffUIData
	{
		//自己buff按钮的集合
		public List<BuffInfoData> buffBtnList;
		//大buff的模板
		public GameObject bigBuffTemplate;
		//中buff的模板
		public GameObject mediumBuffTemplate;
		//小buff的模板
		public GameObject smallBuffTemplate;

		//自己buff的UI
		public GameObject myBuffUI;
		public UITable buffTable;
		public UISprite buffBgSpt;

		//自己减益性buff的UI
		public GameObject myDebuffUI;
		public UITable debuffTable;

		//大的，中的buff信息cs
		public BuffInfoData buffShowTipCom;

		//仇人的buff
		public UITable targetRoleBuffTable;
		public List<BuffInfoData> targetRoleBuffList;
		//仇人的减益性的buff
		public UITable targetRoleDebuffTable;
		public List<BuffInfoData> targetRoleDebuffList;
	}

	public List<GameObject> NotShow3v3ObjList;

    public UITable HuodongList;

	/// <summary>
	/// Runs once before the first frame. Every field touched here must be assigned in the
	/// inspector, or a NullReferenceException stops the rest of the setup.
	/// </summary>
	private void Start()
	{
		//目标玩家头像隐藏
		GameObjectHelper.SetActive_Extend( targetEnemyObj , false);
		//战力升级，右边△按钮
		armyBtnOpenObj.SetActive(true);
		//组队、任务显示
		complexBtnOpenObj.SetActive(true);
		complexBgObj.SetActive(false);   //背景隐藏
		// Scale (1, 0, 1) flattens the button to zero height while it stays active, which hides it
		// without losing its active state; the line above activates it first.
		armyBtnOpenObj.transform.localScale = new Vector3(1, 0, 1);  //右边△缩放效果
		// Same idea on the other axis: zero width with the object still active.
		complexBtnOpenObj.transform.localScale = new Vector3(0, 1, 1);  //左边△缩放效果
		//组队按钮选择取消
		battleModeParentObj.transform.localScale = Vector3.zero;
		battleModeParentObj.transform.localPosition = new Vector3(0, 54, 0);
		//左下角队伍聊天，默认隐藏
		teamChatInfoObj.SetActive(false);
		//目标玩家选择区，默认隐藏
		teamBtnBgSelectedSpt.gameObject.SetActive(false);
	}

	/// <summary>
	/// Toggles the blood area on each call. activeSelf reads only this object's own flag, so a
	/// hidden parent does not change which branch runs.
	/// </summary>
	public void OnClickTargetEnemyFinished()
	{
		if(targetEnemyBloodAreaObj.activeSelf)
		{
			targetEnemyBloodAreaObj.SetActive(false);
		}
		else
		{
			targetEnemyBloodAreaObj.SetActive(true);
		}
	}

	private void ShowSkillBottomBg()
	{
		GameObject goTemp = null;
		
		// Walks every entry of skillButtons; the length comes from the inspector, and a null entry
		// throws.
		for (int i = 0; i < skillButtons.Length; i++) 
		{
			goTemp = skillButtons[i].gameObject;
			if(goTemp.activeSelf)
			{
				// Only active buttons with x scale below 1 get their base; a button at scale 1 or
				// larger is left alone, and nothing here ever turns the base off again.
				if(goTemp.transform.localScale.x < 1)
				{
					// FindChild looks only at direct children named "dizuo"; when none exists it
					// returns null and this line throws.
					goTemp.transform.FindChild("dizuo").gameObject.SetActive(true);
				}
			}
		}
	}
}
