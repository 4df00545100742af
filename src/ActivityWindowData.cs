/*
 * Collects the widget references of a Window subclass: several activity lists, a sweep
 * confirmation frame, an instance detail panel and three grouped sub-panels. The lists are
 * GameObject arrays whose order and length come from the Inspector. Each sub-panel is a plain
 * serializable class, so its fields show nested under one field.
 */
using UnityEngine;

public class ActivityWindowData:Window
{
	public GameObject 	sweepBackFram;
	public UILabel[]  	sweepBackLable;
	public UITable	  	usingItem;
	public UITable    	rewardListInSweep;
	public GameObject 	profitFrame;
	public GameObject 	sureSweepBackBtn;
	public GameObject 	cancelSweepBackBtn;
	public GameObject 	closeSweepBackBtn;
	
	public GameObject	identificationObjs;
	public GameObject[]	wholeDayActivitiesObjs;
	public GameObject[]	limitActivitiesObjs;
	public GameObject[]	instancesObjs;
	public GameObject[]	cellFlyObjs;
	public GameObject[]	kuaFuActivitiesObjs;
	public GameObject[]	cellFlyObjslimitAct;
	
	public GameObject	instanceDetailsObj;
	public GameObject	instanceSelectObj;
	public ActivitySelectMod	instanceDetailMod;
	public GameObject	instanceShowPanel;
	
	public GameObject	leftArrowObjs;
	public GameObject	rightArrowObjs;
	/// <summary>
	/// NGUI component that centers its scroll view on one child object.
	/// </summary>
	public UICenterOnChild activityCenterOn;
	public GameObject[] activityKindsObjs;
	//扫荡界面
	public UILabel		sweepPrice;
	public UIDropStrip 	sweepDropStrip;
	
	//任务选择
	public UILabel wholeDayToggle;
	public UILabel limitTimeToggle;
	public UILabel instanceToggle;
	
	//云镖信息
	public YunBiaoPanel yunBiao;
	
	/// <summary>
	/// Without this attribute Unity would not serialize yunBiao, and the widget links set in the
	/// Inspector would not be kept; the same holds for the two classes below.
	/// </summary>
	[System.Serializable]
	public class YunBiaoPanel
	{
		public GameObject 	yunBiaoSelfObj;
		public UILabel		timeDes;
		public UILabel		numOfEnter;
		public UILabel		playDes;
		public UILabel		shopDes;
		public GameObject	enterNowObjs;
		public UILabel		isPlayingDes;
		public UILabel		timeCountDown;
		public GameObject	doubleRewardIconObj;
	}
	
	//野外BOSS
	public FieldBoss fieldBoss;
	[System.Serializable]
	public class FieldBoss
	{
		public GameObject fieldBossSelfObj;
		public UILabel	recomLevel;
		public UILabel 	bossPos;
		public UITable	awardTable;
		public GameObject[]	fourFieldBossObj;
		public GameObject	goToBossBtn;
		public GameObject	goToBossBtnGray;
	}
	
	//挂机
	public GuaJiInfo guajiInfo;
	[System.Serializable]
	public class		GuaJiInfo
	{
		public GameObject guaJiBtn;
		public GameObject selfObjs;
		public GameObject vipBtn;
	}
}
