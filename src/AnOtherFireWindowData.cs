/*
 * Holds the scene references that a Window subclass exposes for its controller. These include
 * entrance and close buttons, a stage label, two sub-windows, devour effect objects, backpack and
 * attribute tables, scroll controls, condition objects, camera objects, template objects and
 * effect parent objects. No code here reads these fields except DevourFireViewRepont, which
 * relayouts the four label tables after their contents change.
 */
using UnityEngine;
public class AnOtherFireWindowData : Window
{
	public GameObject PhagocyticEntrance;
	public GameObject GrowUpEntrance;
	public GameObject OnCloseButton;
	public GameObject OnReturnButton;
	public UIMix anotherAttack;
	public UILabel fireStage;
	public GameObject fireMainWindow;
	public GameObject swallowFireWindow;
	public GameObject eff_23509;
	public GameObject eff_23517;
	public GameObject DevourFireEffectTemp;
	public GameObject DevourFirePos;
	public GameObject waitDevEffect;
	public GameObject FireMutationView;
	public GameObject FireChangePersonalityView;
	/// <summary>
	/// Each stat from here to critResistance repeats the same five-part set: a value label, an
	/// effect object, a sprite, a UIMix text and a PlayEffectParticle. Code written for one stat
	/// can therefore be mirrored field for field on the others.
	/// </summary>
	public UILabel mofaLabel;
	public GameObject mofaEffect;
	public UISprite mofaSprite;
	public UIMix mofaEffectText;
	public PlayEffectParticle mofa;
	public UILabel shengmingLabel;
	public GameObject shengmingEffect;
	public UISprite shengmingSprite;
	public UIMix shengmingEffectText;
	public PlayEffectParticle shengming;
	public UILabel attackLabel;
	public GameObject attackEffect;
	public UISprite attackSprite;
	public UIMix attackEffectText;
	public PlayEffectParticle attack;
	public UILabel defenseLabel;
	public GameObject defenseEffect;
	public UISprite defenseSprite;
	public UIMix defenseEffectText;
	public PlayEffectParticle defense;
	public UILabel hitLabel;
	public GameObject hitEffect;
	public UISprite hitSprite;
	public UIMix hitEffectText;
	public PlayEffectParticle hit;
	public UILabel dodgeLabel;
	public GameObject dodgeEffect;
	public UISprite dodgeSprite;
	public UIMix dodgeEffectText;
	public PlayEffectParticle dodge;
	public UILabel critLabel;
	public GameObject critEffect;
	public UISprite critSprite;
	public UIMix critEffectText;
	public PlayEffectParticle crit;
	public UILabel critResistanceLabel;
	public GameObject critResistanceEffect;
	public UISprite critResistanceSprite;
	public UIMix critResistanceEffectText;
	public PlayEffectParticle critResistance;
	public GameObject fireItemButton;
	public GameObject redPointTip;
	public UITable fireBackPack;
	public UITable fireAttrTabel;
	public GameObject OneKeyDevour;
	public GameObject onLeftButton;
	public GameObject onRightButton;
	public UILabel douqiLabel;
	public UILabel lvhuoLabel;
	public UILabel lanhuoLabel;
	public UILabel zihuoLabel;
	public UILabel chenghuoLabel;
	/// <summary>
	/// lanhuoObj is a GameObject, while zihuoObj and chenghuoObj are typed as UILabel, so code
	/// using those two gets the label component directly.
	/// </summary>
	public GameObject lanhuoObj;
	public UILabel zihuoObj;
	public UILabel chenghuoObj;
	public GameObject UpLevelObj;
	public UIScrollBar backPackScroll;
	public GameObject backPackLeftButton;
	public GameObject backPackRightButton;
	public GameObject fireGrowUpView;
	public fireModelList fireModelList;
	public UILabel fireCharacterName;
	public GameObject growUpCamera;
	public GameObject ChangeGrowUpButtion;
	public GameObject linePoint;
	public GameObject fireGrowSkillTips;
	public GameObject attackConditions;
	public GameObject defenceConditions;
	public GameObject hitConditions;
	public GameObject dodgeConditions;
	public GameObject critConditions;
	public GameObject critResistConditions;
	/// <summary>
	/// An array, so any number of camera objects can be wired in the inspector without new fields.
	/// </summary>
	public GameObject[] cameraObjs;
	public GameObject mobanFireSkill;
	public GameObject mobanFlyAway;
	public GameObject mobanFireBackPack;
	public GameObject explainButton;
	public GameObject explainPanle;
	public GameObject explainClose;
	public GameObject explainKnowButton;
	public GameObject fireEff;
	public GameObject xingGeZhuanHuanBtnEffParObj;
	public GameObject mainFireWindowLeftBtnEffParObj;
	public GameObject mainFireWindowRightBtnEffParObj;
	public GameObject chengZhangLiChengTitleEffParObj;
	public GameObject xingGeZhuanHuanTitleEffParObj;
	/// <summary>
	/// Calls Reposition on the UITable that is the direct parent of each of the four labels, so the
	/// tables lay out again after label text or visibility changes. Each label must sit directly
	/// under an object with a UITable; otherwise GetComponent gives null and the call throws.
	/// </summary>
	public void DevourFireViewRepont()
	{
		this.lvhuoLabel.transform.parent.GetComponent<UITable>().Reposition();
		this.lanhuoLabel.transform.parent.GetComponent<UITable>().Reposition();
		this.zihuoLabel.transform.parent.GetComponent<UITable>().Reposition();
		this.chenghuoLabel.transform.parent.GetComponent<UITable>().Reposition();
	}
}
