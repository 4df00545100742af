/*
 * Holds button, label, UIInput and two UIToggle references plus item display fields; like
 * ShopItemMod, it pairs a count input with add, remove and max buttons, but it has no logic.
 */
using UnityEngine;

public class ShopBuyTipsWindowData : MonoBehaviour
{
	public GameObject closeBtn;
	public GameObject buyBtn;
	public GameObject quxiaoBtn;
	public UILabel danJia;
	public UILabel zongJia;
	public GameObject addBtn;
	public GameObject removeBtn;
	public UIInput inLabel;
	public GameObject maxBtn;
	
	public UIToggle jinBiBuy;					//金币
	public UIToggle jinBiBindBuy;				//绑定金币
	
	public UILabel  itemName;
	public UILabel	itemLv;
	public GameObject itemView;
	public UILabel desc;             //描述
	public	UILabel  descRP;         //可交易描述	
}
