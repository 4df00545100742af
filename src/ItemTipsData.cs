/*
 * Window subclass that groups tips widgets into three serializable sets, one for basic items and
 * two built on a shared Equip base, plus four root GameObjects.
 */
using UnityEngine;

public class ItemTipsData:Window
{	
	public	BaseItemTips  baseItemTips;
	public EquipItemTips  equipItemTips;
	public EquipItemTipsOnBody  equipItemTipsOnBody;
	
	public GameObject baseItemObj;
	public GameObject equipItemObj;
	public GameObject equipItemOnBagObj;
	public GameObject equipItemOnBodyObj;
	
	[System.Serializable]
	public class BaseItemTips	//基础物品信息结构
	{
		public UISprite ico;
		public UILabel name;
		public UILabel context;
		public UILabel useGrade;
		
		public UILabel isbind;//否绑定
		public UILabel saleprice;			//出售价格
		public GameObject closeBtn;
		public GameObject useBtn;
		public GameObject background;
		public GameObject movebody;
		public	GameObject  body;
	}
	
	/// <summary>
	/// Base for both equipment sets: a field declared here appears in each subclass's Inspector
	/// entry, so adding one here adds it to both.
	/// </summary>
	[System.Serializable]
	public class Equip
	{
		public UISprite ico;
		public UILabel name;
		public UILabel qianhua_grade;
		public UILabel useGrade;
		public UILabel pos;
		public UILabel job;
		public UILabel durability;
		public UILabel fightpower;
		public UITable basepro;
		public UITable jlpro;
		public UITable ycpro;
		public UITable mhpro;
		public UITable ccpro;
		public UITable property;
		public UILabel ccLabel;
		public UILabel ccneedLab;
		public UILabel isbind;//否绑定
		public UILabel saleprice;			//出售价格
		public GameObject closeBtn;
	}
	
	[System.Serializable]
	public class EquipItemTips:Equip
	{	
		public GameObject useBtn;
		public GameObject upgradeBtn;
	}
	
	/// <summary>
	/// Adds no fields, so it serializes exactly like Equip.
	/// </summary>
	[System.Serializable]
	public class EquipItemTipsOnBody:Equip
	{
		
	}
}
