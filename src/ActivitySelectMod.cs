/*
 * Holds NGUI widget references set in the Inspector and has no logic of its own. The fields fall
 * into a header with icons, a difficulty-select panel, an enter panel with its action buttons, and
 * two more panels that each follow their own heading comment. ActivityWindowData keeps one
 * instance in instanceDetailMod.
 */
using UnityEngine;

public class ActivitySelectMod: MonoBehaviour
{
	public	UILabel  		instTitleLabel;
	public	UISprite	 	activityIcon;
	public	UISprite	 	ProduceIcon;
	public	GameObject		instanceRankBtn;
	public	GameObject		instanceDicussBtn;
	
	public	GameObject		fbDiffSelectPanel;
	public	UITable			recommendStar;
	public	UILabel			openTimeLabel;
	public	UILabel			levelLimitLabel;
	public	GameObject		powerNeedNone;
	
	public	UILabel			playDesLabel;
	/// <summary>
	/// Button objects in the order set in the Inspector; nothing in this class fixes how many there
	/// are.
	/// </summary>
	public	GameObject[]	difSelectBtnObjs;
	
	public	GameObject		fbEnterPanel;
	public	UILabel			curDifSelectLabel;
	public	UILabel			powerNeedLabel;
	public	GameObject		specialNoUseObj;
	public	UITable			specialUseTable;
	public	UILabel			recommendNumLabel;
	public	UILabel  		numEnterLabel;
	public 	UILabel			enterLevel;
	public	UITable			rewardTabel;
	
	public	GameObject	    SweepBtn;
	public	GameObject		teamMatchBtn;
	public	GameObject		instanceEnterBtn;
	public	UIToggle		useExperienceSymbol;
	
	//修仙秘境
	public	GameObject		fbProfitPanel;
	public GameObject pfofitTitle;
	/// <summary>
	/// Fixed reward slots, kept apart from the profitRewardList table below.
	/// </summary>
	public	GameObject[]	fixedReward;
	public	UITable			profitRewardList;
	public	GameObject		getProfitBtn;
	
	//地形密境
	public GameObject diXingMiJing;
	public 	UITable starslist;
	public 	UILabel fubenName;
	public 	UILabel openTime;
	public 	UILabel numTime;
	public 	UILabel description;
	public 	UITable dixingRewardList;
	public	GameObject	resetBtn;
	public GameObject biaotiLabel;
	public 	GameObject dixingEnterBtn;
}
