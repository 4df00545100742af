/*
 * Window subclass that holds several tip panels, each as a root GameObject plus a serializable
 * class of its widgets, declared after the window class in this file. equipDuibiTipsData and
 * equipTipsData share the EquipTipsData type, so a field added there appears in both.
 */
using UnityEngine;

public class ItemTipsWindownData:Window
{
	public BatchUseData batchUseData;
	public ItemTipData itemTipsData;
	public EquipTipsData equipDuibiTipsData;
	public FireSkillData	OtherFireSkillData;	//他人仙术
	public FireParamData 	fireTipsData;
	public EquipTipsData equipTipsData;
	public GameObject batchUseWindow;
	public GameObject itemTipsWindow;
	public GameObject equipTipsWindow;
	public GameObject equipDuibiTipsWindow;
	public GameObject shopUseWindow;
	public GameObject FireTipsWindow;	//仙术界面
	public GameObject FireSkillTipsWindow;	//仙术界面
	public GameObject itemTipsBackGround;
	
}


/// <summary>
/// Serializable, so Unity shows and keeps OtherFireSkillData's widget links as a nested Inspector
/// entry.
/// </summary>
[System.Serializable]
public class FireSkillData{					//他人仙术tips
		public UILabel 	fireSkillName;	//仙术名
		public UILabel	SkillLavel;		//等级
		public UILabel	cdTime;			//cd时间
		public UILabel	distance;		//施展距离
		public UILabel	douqiDemand;	//斗气需求
		public UILabel	skillDesc;		//仙术描述
		public UISprite	SkillIcon;
	}

/// <summary>
/// Has no fields, so batchUseData serializes as an empty entry and carries no data.
/// </summary>
[System.Serializable]
public class BatchUseData
{
	
}

/// <summary>
/// Each of the four attribute UITables is paired with the GameObject declared right after it,
/// followed by the combined propParObj table.
/// </summary>
[System.Serializable]
public class FireParamData{
		public	UILabel		fireName;
		public	UITable		vitality;		//活力属性
		public	GameObject	vitalityParObj;
		public	UITable		temperature;	//心力属性
		public	GameObject	temperatureParObj;
		public	UITable		intelligence;	//智力属性
		public	GameObject	intelligenceParObj;
		public	UITable		energy;			//灵力属性
		public	GameObject	energyParObj;
		public	UITable		propParObj;		//附加属性集合
		public	UILabel		desc;			//描述
		public	UILabel		wayToGet;		//获得途径
	}

[System.Serializable]
public class ItemTipData
{
	public GameObject CloseBtn;
	public UIWrap BGWrap;
	
	public UITable content;
	
	public UISprite itemIco;
	public UISprite grade;
	public UILabel itemName;
	public UILabel lv;
	public UILabel text;
	
	public UILabel bindable;		//绑定
	
	public UILabel price; 			//出售价格
	
	public UnityEngine.GameObject useBtn;
	public UnityEngine.GameObject batchBtn;
	public UITable button;
	/// <summary>
	/// Plain ints serialized along with the widget links and 0 by default; nothing in this class
	/// sets them.
	/// </summary>
	public int modelID;
	public int itemPos;
	
	public UnityEngine.GameObject TanWeiItemBuy;
	public UnityEngine.GameObject TanWeiItemLook;
	
	public UISprite tipsBackGround;
	public UILabel tipsLabel;
	
	public UISprite goodsSprite;
	public UILabel rpDres;
	
	public	GameObject		shoujiaObj;
	public	GameObject		bangDingObj;
	public	GameObject		levelObj;
}

//装备tips
[System.Serializable]
public class EquipTipsData
{
	public GameObject CloseBtn;
	public UILabel  state;
	public UITable content;
	/// <summary>
	/// Besides the content table that ItemTipData also has, this set keeps one GameObject per
	/// attribute section.
	/// </summary>
	public GameObject baseAttributeAdd;			//基本属性
	public GameObject jinglianAttributeAdd;		//精炼属性
	public GameObject hideAttributeAdd;			//隐藏属性
	public GameObject moheAttributeAdd;			//魔核属性
	public GameObject qianzhuiAttribute;			//遂穿属性
	public UISprite itemIco;
	public UISprite grade;
	public UILabel itemName;
	public UILabel qiangHuaLV;
	
	public UILabel lv;
	public UILabel part;										//部位
	public UILabel job;												//职业
	public UILabel naiJiu;
	public UILabel zhanli;
	
	public UILabel bindable;		//绑定
	public UILabel price; 			//出售价格
	public UILabel rpDres;
	public UnityEngine.GameObject upBtn;
	public UnityEngine.GameObject downBtn;
	public UnityEngine.GameObject replaceBtn;
	public UITable qiangHuaLVTable;
	/// <summary>
	/// The same two plain ints as in ItemTipData, 0 by default.
	/// </summary>
	public int modelID;
	public int itemPos;
	
	public	GameObject	zhanLiGameobj;
	public	UIMix		zhanliMix;
	
	public UnityEngine.GameObject TanWeiEquipLook;
	public UnityEngine.GameObject TanWeiEquipBuy;
	
	/// <summary>
	/// Scroll bar reference; among the tips sets in this file, only this one has one.
	/// </summary>
	public UIScrollBar bar;
}
