/*
 * References for a Window with sliders, UIMix value displays, several UITables, a model root
 * transform, many effect objects and two template objects. It contains no behaviour; each field
 * only links a scene object to the code that uses this window.
 */
using UnityEngine;
public class HongYanWindowData : Window
{
	public GameObject jinjieRedTip;
	public GameObject freeQinMiTip;
	public GameObject yiHuoQuQMPanel;
	public GameObject qinMiBtn;
	public UILabel qinMiLv;
	public UILabel qinMiNum;
	public UISlider qinMiJinDu;
	public UILabel qinMiJinRi;
	public UIMix zhanLi;
	public UITable star;
	public UITable zongShuXingTable;
	public UILabel jinJieXinWuNum;
	public GameObject jinJieXinWuBtn;
	public GameObject weiHuoQuPanel;
	public UILabel shiYongXinWuNum;
	public GameObject huoQuBtn;
	public UILabel bName;
	public UILabel cdTime;
	public Transform modelRoot;
	public GameObject tran;
	public GameObject closeEff;
	public GameObject qinMiEff;
	public UISprite icoSprite;
	public UISlider xinWuJinDu;
	public GameObject xinWu;
	public UILabel xinWuName;
	public UITable allBTable;
	public GameObject free;
	public GameObject shouFei;
	public UILabel qinMiJingZuan;
	public UISlider jinJieSpr;
	public UITable giftList;
	public GameObject giftBtn;
	public GameObject toOtherPanelBtn;
	public GameObject toOtherPanelBtn1;
	public GameObject diZuoEff;
	public GameObject taoXinEff;
	public GameObject iceEff;
	public UILabel label;
	public UIMix baoJi;
	/// <summary>
	/// Six separately numbered effect fields alongside iceEff, each its own field rather than an
	/// array entry.
	/// </summary>
	public GameObject iceEff_23526;
	public GameObject iceEff_23582;
	public GameObject iceEff_23583;
	public GameObject iceEff_23584;
	public GameObject iceEff_23585;
	public GameObject iceEff_23586;
	public GameObject hongYanShuXingMod;
	public GameObject hongYanShuXingMod1;
	public GameObject sm;
	public GameObject smBtn;
	/// <summary>
	/// An array, so any number of close buttons can be wired to the same panel.
	/// </summary>
	public GameObject[] smCloseBtn;
}
