/*
 * Holds the mount window's inspector references and relays the auto-buy toggle. The references
 * cover the cultivation and advancement panels, bless stats, the attack, defence, hp and mp
 * groups, cost display, effects, the model viewport and the explanation panels. Start adds
 * OnChangeAutoBuyButton to the auto-buy strip's change list. That handler passes the strip's
 * current value to onChangeButtonValue when it is assigned.
 */
using UnityEngine;

public class MountWindowData : Window
{
	/// <summary>
	/// MoutAdvButton onchange know the button status  delegate / on  or off
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
	//if true is no drop prop ,if false is drop prop
	public delegate void OnChangeOffOnButton(bool value);
	
	public GameObject AdvPanel;
	public GameObject mountShowPanel;
	/// <summary>
	/// UnityEngine.GameObject is the same type as the GameObject used on the other fields.
	/// </summary>
	public UnityEngine.GameObject paramUpPanel;
	public GameObject totalMountPanel;
	
	public UnityEngine.GameObject paramUpProper;
	public UnityEngine.GameObject blessProper;
	public UnityEngine.GameObject mountHuanHua;
	
	public UILabel blessLabel;
	public UISlider blessScorll;
	
	public UILabel blessHpLabel;
	public UILabel blessMpLabel;
	public UILabel blessAttackLabel;
	public UILabel blessdefensiveLabel;
	
	public UILabel blessAddHpLabel;
	public UILabel blessAddMpLabel;
	public UILabel blessAddAttackLabel;
	public UILabel blessAdddefensiveLabel;
	
	public UIMix blessBaoJiNumMix;
	public GameObject blessBaoJiNumObj;
	public UITable blessBaoJiTable;
	
	public GameObject moveSpeedObj;
	public UILabel moveSpeedLabel;
	public GameObject attackObj;
	public UILabel attackLabel;
	public GameObject defenceObj;
	public UILabel defenceLabel;
	public GameObject hplimitObj;
	public UILabel hplimitLabel;
	public GameObject mplimitObj;
	public UILabel mplimitLabel;
	
	public UILabel mountName;
	public UIMix attackMix;
	
	/// <summary>
	/// Attack, defence, hp and mp each repeat this block: current object and label, effect, locked
	/// object and advance-unlocked object. Each stat also has a ring sprite, an increase container
	/// and max, lose and ready effects further down.
	/// </summary>
	public GameObject currAttack;
	public UILabel currAttackLabel;
	
	public GameObject attackEffect;
	public GameObject attackLocked;
	public GameObject advanceAttackUnlocked;
	
	public GameObject currDefence;
	public UILabel currDefenceLabel;
	
	public GameObject defenceEffect;
	public GameObject defenceLocked;
	public GameObject advanceDefenceUnlocked;
	
	public GameObject currHp;
	public UILabel currHpLabel;
	
	public GameObject hpEffect;
	public GameObject hpLocked;
	public GameObject advanceHpUnlocked;
	
	public GameObject currMp;
	public UILabel currMpLabel;
	
	public GameObject mpEffect;
	public GameObject mpLocked;
	public GameObject advanceMpUnlocked;
	
	public UISprite currAttackRing;
	public UISprite currDefenceRing;
	public UISprite currHpRing;
	public UISprite currMpRing;
	
	public GameObject advanceIncreaseAttackContainer;
	public UILabel advanceIncreaseAttackLabel;
	
	public GameObject advanceIncreaseDefenceContainer;
	public UILabel advanceIncreaseDefenceLabel;
	
	public GameObject advanceInceaseHpContainer;
	public UILabel advanceIncreaseHpLabel;
	
	public GameObject advanceIncreaseMpContainer;
	public UILabel advanceIncreaseMpLabel;
	
	
	public GameObject CulOrAdvButton;
	public GameObject cultureButton;
	public GameObject advanceButton;
	//自动购买按钮
	public UIDropStrip AutoBuyItemButton;
	
	public GameObject MountModelObj;
	
	public  GameObject showMoneyItem;
	
	public UISprite useItemIcon;
	public UILabel itemNumLabel;
	public UILabel moneyNumLabel;
	public GameObject costItemObject;
	public GameObject culOrAdvCostContainer;
	
	public GameObject attackMaxEffect;
	public GameObject defenceMaxEffect;
	public GameObject hpMaxEffect;
	public GameObject mpMaxEffect;
	
	public GameObject attackLoseEffect;
	public GameObject defenceLoseEffect;
	public GameObject hpLoseEffect;
	public GameObject mpLoseEffect;
	
	public GameObject readyAttackEffect;
	public GameObject readyDefenceEffect;
	public GameObject readyHpEffect;
	public GameObject readyMpEffect;
	
	public GameObject peiyangEffect;
	public GameObject jinjieEffect;
	public GameObject effectTop;
	public GameObject readyJinjieEffect;
	
	public GameObject JinJieSuccess;
	
	public GameObject dizuoEffect;
	// 贴于玩家头上的特效
	public MountScrollBar scrollBar;
	
	/// <summary>
	/// Called with the auto-buy value on each change; until other code assigns it, it stays null
	/// and changes are ignored.
	/// </summary>
	public OnChangeOffOnButton onChangeButtonValue;
	//自动购买按钮
	
	public UIViewport camearView;
	public GameObject contorl;
	public GameObject tempCurObj;
	public UITable mountModelShow;       //坐骑展示结构
	public GameObject mountShowLeft;     //拖动按钮位置
	public GameObject mountShowRight;
	public GameObject mountShowCotorlr;
	public GameObject huanhuButton;      //幻化按钮
	public GameObject mountHuanhuaButton;
	public UIViewport m_Camare;          // 相机了
	
	public GameObject PeiYangAttackPro;   //培养攻击属性
	public GameObject PeiYangDefencePro;   //培养防御属性
	public GameObject PeiYangHpPro;   //培养血量属性
	public GameObject PeiYangMpPro;   //培养魔力属性
	public GameObject[] PeiYangJingDuObjs;   //培养精度
	public GameObject[] JinJieFlyEffObjs;
	
	public GameObject explainButton;
	public GameObject explain;
	public GameObject explainCloseButton;
	public GameObject knowExplainButton;
	public GameObject upgradeExplainCloBut;
	public GameObject upgradeKnowBut;
	public GameObject modleCamera;
	public GameObject upgradeExplain;
	public GameObject fosterExplain;
	public UITable material;

	void Start()
	{
		// Binds by method name through NGUI's EventDelegate, so renaming OnChangeAutoBuyButton
		// breaks the link without a compile error. Start runs once per component, so the handler
		// is added once. An unassigned AutoBuyItemButton throws here.
		EventDelegate cur = new EventDelegate( this ,"OnChangeAutoBuyButton");
		AutoBuyItemButton.onChange.Add(cur);
	}
	
	/// <summary>
	/// Reads AutoBuyItemButton.value at call time rather than receiving it as an argument.
	/// </summary>
	public void OnChangeAutoBuyButton()
	{
		if(onChangeButtonValue != null)
			onChangeButtonValue ( AutoBuyItemButton.value );
	}
}
