/*
 * Holds widget references for a Window subclass with several panels and popups, grouped by
 * field-name prefix. l is a paged list. t is a main panel with its own inventory strip. c and j
 * are two record tables with scroll bars. tipV, tipM, tipT, tipI and tipB are popups, each with
 * its own close button. It has no methods.
 */
using UnityEngine;

public class BaiTanWindowData : Window
{
	/// <summary>
	/// mShowHide's order and length come from the Inspector; nothing in this class links its
	/// entries to mPagle.
	/// </summary>
	public UITable mPagle;													//界面转换按钮
	public GameObject[] mShowHide;												//隐藏与显示的类型
	public UITable lListTable;										//列表
	public GameObject lUpPageBtn;
	public GameObject lDownPageBtn;
	public UILabel lpageTxt;
	
	public UILabel tName;
	public GameObject shellNumPanel;												//摊位贝壳数量面板
	public UILabel tShellCopperNum;														//摊位贝壳1数量
	public UILabel tShellJingZuanNum;													//摊位贝壳2数量
	public UILabel tLv;																	//摊位等级
	public UISprite texp;																//摊位经验
	public GameObject texpBtn;
	/// <summary>
	/// Two NGUI toggles; whether they switch each other off depends on the group number set on them
	/// in the Inspector.
	/// </summary>
	public UIToggle tLiuYanToggle;														//摊位留言
	public UIToggle tGouMaiToggle;														//摊位购买
	public UITable tTempLiuYan;														//临时留言
	public UITable tTempJiLu;															//临时交易记录
	public Transform[] tLeftTablePanel;												//左侧表
	public UILabel tLostTime;															//摊位剩余时间
	public GameObject tBuyTimeBtn;															//摊位续费
	public UITable tItemList;														//摊位列表
	
	public GameObject tLiuYan;																//摊位留言卷轴
	public UIInput tLiuYanInput;															//摊位留言输入
	public GameObject tLiuYanBtn;															//摊位留言按钮
	public GameObject tStartBtn;															//摊位开启按钮
	public GameObject tStopBtn;															//摊位停止按钮
	public GameObject tTiQuBtn;															//摊位提取按钮
	public GameObject tBackpack;															//摊位栏背包背景
	public GameObject tBackpackLBtn;															//摊位栏背包左翻页
	public GameObject tBackpackRBtn;															//摊位栏背包右翻页
	public UITable tBackpackTable;													//摊位栏背包表
	//遮罩使用--底层动态生成
	public Transform backPackMove;														//下架表和拍卖表的类型
	
	/// <summary>
	/// Each record UITable has its own UIScrollBar: c goes with cScrollBar, j with jScrollBar.
	/// </summary>
	public UITable cTable;													//成交记录表
	public UIScrollBar cScrollBar;									//成交记录怨念
	public UITable jTable;													//寄卖记录表
	public UIScrollBar jScrollBar;								//寄卖记录怨念
	
	//表情升级
	public GameObject tipVLv;												//摊位升级面板
	public UILabel tipVNowLV;														//摊位显示现在等级
	public UILabel tipVNextLV;														//摊位显示下一个等级
	public UILabel tipVToNextExp;													//摊位显示升级经验
	/// <summary>
	/// The current and next star arrays are sized separately in the Inspector, so code that indexes
	/// both should check both lengths.
	/// </summary>
	public GameObject[] tipVNowStar;												//现在形象星级
	public GameObject[] tipVNextStar;												//升级形象星级
	
	//摊位贝壳面板
	public GameObject tipMShellMorey;												//摊位贝壳大面板
	public GameObject tipMShellMoreyBtn;													//摊位贝壳大面板打开按钮
	
	public GameObject tipMShellCopper;												//摊位贝壳1小面板
	/// <summary>
	/// UIInput.value is a string, so these count and price inputs must be parsed before use;
	/// ShopItemMod.countMax shows one way, resetting unparsable text to 1.
	/// </summary>
	public UIInput tipMShellCopperNumInput;
	public UIInput tipMShellCopperJgInput;
	public GameObject tipMShellJz;												//摊位贝壳2小面板
	public UIInput tipMShellJzNumInput;
	public UIInput tipMShellJzJgInput;
	public GameObject tipMShellMoreyCloseBtn;									//摊位贝壳大面板关闭按钮
	
	//购买租借时间
	public GameObject tipTBuyTime;												//租借时间大面板
	public GameObject tipTday;													//租借1天
	public GameObject tipTWeek;													//租借1周
	public GameObject tipTBuyTimeCloseBtn;										//租借时间大面板关闭按钮
	
	
	//贝壳--寄卖物品面板
	public GameObject tipIshellItem;												//寄卖物品大面板
	public UIInput tipIJgInput;															//寄卖物品出售价格			
	public UIInput tipINumInput;														//寄卖物品数量
	public UIDropStrip tipIMoreySel;										//寄卖物品货币选择
	public GameObject tipIshellItemCloseBtn;										//寄卖物品大面板关闭按钮
	public GameObject tipIShellBtn;															//寄卖物品按钮
	public UILabel	tipIitemName;
	public	GameObject tipIitemMod;
	//购买摊位物品面板
	public GameObject tipBbuyItem;												//购买物品大面板
	public GameObject tipBshellBtn;												//购买物品--购买按钮
	public GameObject tipBnoBtn;													//购买物品--取消按钮
	public GameObject tipBbuyBtn;													//购买物品--交易按钮
	public GameObject tipBbuyItemCloseBtn;										//购买物品大面板关闭按钮
	public GameObject tipBhb;
	public GameObject tipBjz;
	public UILabel tipBjzNum;												//晶砖
	public UILabel tipBjzJg;
	public GameObject tipBcopper;
	public UILabel tipBcopperNum;											//摊位购买--贝壳1物品出售价格
	public UILabel tipBcopperJg;
	
	public GameObject		tipBItem;
	public GameObject tipBItemByJz;
	public UILabel tipBitemByJzJg;
	public GameObject tipBItemByCopper;
	public UILabel		tipBitemByCopperJg;
	public GameObject tipBitemMod;
	public UILabel		tipBname;
	
	//摊位列表mod
	public GameObject baiTanTanWeiLieBiaoMod;
	
	//聊天
	public GameObject baiTanMsgMod;
	public GameObject baiTanMsgMod1;
	
	//购买物品
	public GameObject baiTanGouMaiMod;
	public GameObject baiTanGouMaiMod1;
	
	// 物品bug出现修正
	public GameObject[] baiTanTanWeiItemMod;
	
}
