/*
 * Holds integer ids for player-facing tip messages, grouped by game feature as public constants of
 * a class with no methods or state. Most constants carry a TipStr attribute whose string is the
 * message text for that number, so each id and its wording sit side by side. Some constants have
 * only a trailing remark and no text. Values come in two shapes: short codes such as 16034 or
 * 190106, and eight-digit codes from 10000000 upward, where most features take their own
 * thousand-wide block. Because these are const fields, each value is copied into any code that
 * reads it when that code is compiled.
 */
using UnityEngine;

/// <summary>
/// An instance would hold nothing, since every member is a const and therefore static; callers use
/// them as TipMessage.Name. The TipStr text is metadata on each field rather than a value, so
/// reading it at run time means reflecting over these fields and reading their custom attributes.
/// </summary>
public class TipMessage
{
	//*************************************************************
	//在这里添加的Tip，请根据功能系统来添加
	//
	//1：在最前面列出对应系统的所有Tip，如TipLognActor系列
	//2：一定要写注释，说明对应的系统，这个Tip对应的情况
	//3：具体的Tip人工不用填写，工具会自动生成一个。就是这种格式：[TipStr("读取excel中的tip_all配置时服务端返回的")]  是可以不加的
	//4：有[TipStr()]为客服端已经添加
	//*************************************************************
	
	[TipStr("正在答题中，请稍等!")]
	public const  int DATI_ISCOMMITING			= 10000000;
	
	/// <summary>
	/// Opens the 10001xxx block. The first constant starts at 10000000, and later blocks begin on
	/// round thousands too: 10003000, 10004001 and 10006000.
	/// </summary>
	[TipStr("正在进行出售操作，请处理完成之后再进行其它操作！")]
	public const int SELL_YES_WIN_TIP = 10001000;
	
	///飞行器
	public const int JIANYU_CANNOT_FLY = 190106;                                                                                               //该状态下不能进行飞行操作
	
	/// <summary>
	/// Like the flight code just above, this code and those that follow up to 190112 form a
	/// consecutive run with no TipStr. This class supplies no message text for them; only the
	/// trailing remarks describe them.
	/// </summary>
	public const int JIANYU_CANNOT_NPC = 190107;                                                                                               //该状态下不能与NPC交互
	
	public const int JIANYU_CANNOT_JIAOYI = 190108;                                                                                             //该状态下不能进行交易
	
	public const int JIANYU_CANNOT_BAITAN = 190109;                                                                                           	//该状态下不能进行摆摊
	
	public const int JIANYU_CANNOT_EMAIL = 190110;                                                                                             	//该状态下不能进行发送邮件
	
	public const int JIANYU_CANNOT_LIVE = 190111;                                                                                               //该状态下不能进入修炼场
	
	public const int JIANYU_CANNOT_OPERATE = 190112;                                                                                           	//运镖中的操作受到限制
	//--------------------------------
	//斗魂塔
	public const int DOUHUN_CANNOT_TUPO_DOUQI = 61010;															//斗气不足！
	/// <summary>
	/// The trailing remark contains bracketed hex colour tags closed by [-]. The field has no
	/// TipStr, though, so that marked-up wording exists only as a comment and not as data.
	/// </summary>
	public const int DOUHUN_OPEN_NLQUEUE_VIPLEVEL = 61020;														//贵族等级需要达到[ffff00]4级[-]才能开启凝炼队列二。
	
	/// <summary>
	/// Two Douqi shortage ids exist: 61010 above, which has no attached text, and 62044 here, which
	/// has text. The id a caller names decides which one is raised.
	/// </summary>
	[TipStr("斗气不足！")]
	public const int DOUHUN_CANNOT_XIULIAN_DOUQI = 62044;//斗气不足，不能再修炼
	
	/// <summary>
	/// The eight-digit codes jump from 10001000 to 10003000; no constant in this class uses the
	/// 10002xxx range.
	/// </summary>
	[TipStr("该境界未突破，不能被凝练！")]
	public const int DOUHUN_CANNOT_NINGLIAN_TUPO = 10003000;//该境界未突破，不能被被凝练
	
	[TipStr("修炼成功")]
	public const int DOUHUN_XIULIAN_COMPLETED = 10003001;//修炼成功！
	
	[TipStr("突破成功")]
	public const int DOUHUN_TUPO_COMPLETED = 10003002;//突破层数成功
	
	[TipStr("加速成功")]
	public const int DOUHUN_JIASU_COMPLETED = 10003003;//加速成功
	
	//风云榜
	[TipStr("您今天的挑战次数已经用完，请明天继续挑战")]
	public const int FENGYUNBANG_CANNOT_TIAOZHAN_MAXCOUNT = 24105;							//挑战次数已达上限，该按钮不能再进行操作
	
	/// <summary>
	/// Sits next to 24105 above. Family_QuestReward_Rickup_NoReward further down takes 24107 in the
	/// same short sequence, even though it is listed under a different feature.
	/// </summary>
	[TipStr("您已经领取过今日的苍穹风云榜奖励")]
	public const int FENGYUNBANG_CANNOT_ReceiveAwards = 24106;								//今日已领取FYB奖励，不允许再进行领奖操作
	
	/// <summary>
	/// This block starts at 10004001, not 10004000, and 10004000 is not assigned here.
	/// </summary>
	[TipStr("请先选择挑战目标！")]
	public const int	FENGYUNBANG_TIAOZHAN_FORBID_NO_SELECTED = 10004001;									//排行榜中没有选择挑战之前不允许进行挑战
	
	//物品、快捷键栏
	
	[TipStr("当前地图不允许使用此物品！")]
	public const int Item_CanNot_Use_Scene = 16115;										//有的地图不允许该物品使用
	
	[TipStr("目标装备鉴定属性数量不足！")]
	public const int Equipment_ChuanCheng_NotEnough_PropNum = 16119;					//目标装备鉴定属性数量不足
	
	[TipStr("绑定物品 , 禁止交易")]
	public const int Item_CanNot_Transaction_Binding = 22032;								//交易:绑定物品, 禁止交易
	
	/// <summary>
	/// Opens the item block, which runs from 10006000 to 10006005. Later item messages continue at
	/// 10007006 to 10007011.
	/// </summary>
	[TipStr("当前物品不允许放入快捷栏")]
	public const int Item_CanNot_Drop_FastKey = 10006000;						//当前物品不允许放入快捷栏
	
	[TipStr("对不起，您整理的次数过于频繁，请稍后再试")]
	public const int Item_Replace_Frequently = 16084;						//整理物品次数过于频繁
	
	[TipStr("此物品不可拆分！")]
	public const int Item_CanNot_Split = 10006001;						//此物品不可拆分
	
	[TipStr("请输入要拆分的个数！")]
	public const int Item_Split_Please_InputCount = 10006002;					//请输入要拆分的个数
	
	/// <summary>
	/// Together with the next constant, the two texts bound a split count n to 1 &lt;= n &lt;
	/// total. With a stack of 5, only 1 through 4 pass: 0 matches this message and 5 matches the
	/// next.
	/// </summary>
	[TipStr("拆分个数不能小于1！")]
	public const int Item_Split_Count_Less_1 = 10006003;							//拆分个数不能小于1
	
	[TipStr("拆分个数必须小于物品总数！")]
	public const int Item_Split_Count_Greater_Sum = 10006004;					//拆分个数必须小于物品总数
	
	
	[TipStr("物品整理中,请稍等！")]
	public const int Item_Operate_Forbid_IsReplacing = 10006005; 				//正在整理物品，请稍等！
	
	/// <summary>
	/// Shares the 10007xxx block with JingCaiHuoDong_Not_Have, which takes 10007000. The item
	/// entries here occupy 10007006 to 10007011, so a new entry in this block must avoid both
	/// ranges.
	/// </summary>
	[TipStr("物品还在冷却中")]
	public const int Item_Use_Forbid_Cooling = 10007006;						//物品在冷却时间内，请稍后再操作！
	
	[TipStr("当前状态不能使用物品")]
	public const int Item_Use_Forbid_CurrentState = 10007007;					//当前状态不能使用物品
	
	[TipStr("当前人物背包内没有满足物品快捷栏使用的物品")]
	public const int Item_Use_FastKey_Forbid_NotHave = 10007008;              //当前背包中没有快捷使用的物品
	
	[TipStr("请选择要回购的物品！")]
	public const int Item_HuiGou_Please_Select_Item = 10007009;					//当选中回购窗口选择回购物品时，如果不选择物品，点击确认按钮会报此错误
	
	[TipStr("购买出现异常！请重新登录游戏！")]
	public const int Item_Buy_Error = 10007010;									//存储过程进行购物品异常
	
	/// <summary>
	/// The level 15 limit is written only in the text. Nothing in this class holds that number, so
	/// the wording has to be edited by hand if the requirement moves.
	/// </summary>
	[TipStr("新人，15级之前不能出售物品呢，练级才是最重要的哦~")]
	public const int Item_Sell_ToNpc_Forbid_Level = 10007011;					//玩家等级之前不能卖装备给npc
	
	//精彩活动
	[TipStr("现在暂无活动，精彩活动敬请期待")]
	public const int JingCaiHuoDong_Not_Have = 10007000;							//没有精彩活动显示
	
	/// <summary>
	/// 10008000 is the only constant in its block, and it opens that block at 000.
	/// </summary>
	[TipStr("跨服战中不能这样操作")]
	public const int KuaFu_CanNot_Operate_Scene = 10008000;						//跨服战中不允许进行某种操作
	
	//炼丹	
	[TipStr("提炼已完成")]
	public const int LianDan_Refine_Complete = 10009000;							//当提炼完成时再次点击提炼完成，会报此错。以前没此类错误，导致客户端刷新。
	
	/// <summary>
	/// The炼丹 block holds 10009000 above and 10009001 here, and nothing else.
	/// </summary>
	[TipStr("等级不足，不能开始炼丹")]
	public const int LianDan_Open_Forbid_Level = 10009001;
	
	//摆摊
	[TipStr("摊位已满，不能再添加物品")]
	public const int BaiTan_CanNot_AddItem_MaxCount = 10010000;						//摊位已满不能再添加物品
	
	[TipStr("战斗状态中不能上架物品")]
	public const int BaiTan_AddItem_Forbid_IsFighting = 10010001;				//战斗状态中不能上架物品
	
	/// <summary>
	/// The level 30 requirement exists here only as text, just as in the mail message
	/// Email_Not_Open_Level.
	/// </summary>
	[TipStr("等级达到30级即可使用摆摊功能")]
	public const int BaiTan_Forbid_Level = 10010002;							//摆摊功能30级开启
	
	/// <summary>
	/// Across this constant and the next three, the minimums live only in the texts. A price needs
	/// at least 500 gold or 5 crystal, and a sale amount needs at least 10000 gold or 1 crystal.
	/// </summary>
	[TipStr("金币金额最少500起步")]
	public const int BaiTan_DingJia_JinBi_TooLow = 10010003;
	
	[TipStr("晶钻金额最少5起步")]
	public const int BaiTan_DingJia_JingZuan_TooLow = 10010004;
	
	[TipStr("出售金币数量最少是10000")]
	public const int BaiTan_SellNum_JinBi_TooLow = 10010005;
	
	[TipStr("出售晶钻数量最少是1")]
	public const int BaiTan_SellNum_JingZuan_TooLow = 10010006;
	
	[TipStr("请到我的摊位中再上架物品")]
	public const int BaiTan_AddItem_ReturnToSelf = 10010007;					//点击上架物品时当玩家不在我的摊位力
	
	[TipStr("请上架物品完成后再开始摆摊")]
	public const int BaiTan_StartSell_Not_AddItemOver = 10010008;				//摆摊中还存在提取物品，禁止摆摊
	
	[TipStr("正在提取中禁止开始摆摊")]
	public const int BaiTan_StartSell_Forbid_IsPickUping = 10010009;			//开始摆摊时摆摊正在提取物品
	
	/// <summary>
	/// 10010013 is listed before 10010010 to 10010012, so source order does not follow numeric
	/// order. Scan the whole stall block, which currently ends at 10010019, before picking a new
	/// value.
	/// </summary>
	[TipStr("请开始摆摊后再发布超链接")]
	public const int BaiTan_Fabu_Forbid_NotSelling = 10010013;					//未摆摊时禁止发布
	
	[TipStr("战斗状态不能购买物品")]
	public const int BaiTan_BuyItem_Forbid_IsFighting = 10010010;
	
	[TipStr("请先取消摆摊再下架物品")]
	public const int BaiTan_RemoveItem_Forbid_IsSelling = 10010011;
	
	[TipStr("请输入发布内容")]
	public const int BaiTan_Fabu_Please_InputContent = 10010012;
	
	[TipStr("请先停止摆摊再上架物品")]
	public const int BaiTan_AddItem_Forbid_IsSelling = 10010014;
	
	[TipStr("已绑定的物品不可放入摊位")]
	public const int BaiTan_AddItem_Forbid_ItemIsBinding = 10010015;
	
	[TipStr("有物品正在上架中，不要重复上架")]
	public const int BaiTan_AddItem_Forbid_ItemIsAdded = 10010016;
	
	[TipStr("请开始摆摊后再留言")]
	public const int BaiTan_LeaveMessage_Forbid_NotSelling = 10010017;
	
	[TipStr("请输入留言内容")]
	public const int BaiTan_LeaveMessage_Please_InputContent = 10010018;
	
	[TipStr("请不要发无意义的信息")]
	public const int BaiTan_LeaveMessage_Empty = 10010019;										//发布内容不能为空
	
	//===================================================================================背包、仓库
	[TipStr("背包已满，请整理背包")]
	public const int BackPack_Full = 16034;						//背包格子已满
	
	/// <summary>
	/// Opens the 10011xxx block, which also holds the expansion-material message 10011001 below it.
	/// </summary>
	[TipStr("仓库已满，使用储存结晶可以提升仓库格子数量")]
	public const int CangKu_Full = 10011000;						//仓库格子已满
	
	[TipStr("储存结晶不足")]
	public const int ItemGrid_Expand_Material_NotEnough = 10011001;	//仓库格子扩展材料不足（目前用在了扩展仓库格子与背包格子的功能上）
	
	//===================================================================================聊天
	[TipStr("你发言过快")]
	public const int Chat_Forbid_Send_Frequently = 12001;//聊天时，间隔时间少于一秒，错误
	
	[TipStr("聊天内容不能为空！")]
	public const int Chat_Forbid_Content_Empty = 12011;
	
	/// <summary>
	/// The chat short codes are not in source order: 12001, 12011, 12003 and then 12019.
	/// </summary>
	[TipStr("不能和自己私聊！")]
	public const int Chat_Private_Forbid_Self = 12003;//私聊自己
	
	[TipStr("只有等级大于10的玩家才能在喇叭频道发言")]
	public const int Chat_World_Forbid_Level = 12019;//10级以内，禁止在世界频道发言
	
	/// <summary>
	/// The eight-digit chat messages start a fresh block at 10012000 and run to 10012003.
	/// </summary>
	[TipStr("你没有小喇叭！")]
	public const int Chat_Laba_Forbid_NotHaveItem = 10012000;//喇叭没有数量了
	
	[TipStr("请输入对方名字！")]
	public const int Chat_Private_Please_InputReceiverName = 10012001;//私聊对方姓名为空
	
	[TipStr("你还没加入家族，不能在该频道发言！")]
	public const int Chat_Family_Forbid_NotHaveFamily = 10012002;	//聊天：没有族，不允许再家族频道发言
	
	[TipStr("你还没加入队伍，不能在该频道发言！")]
	public const int Chat_Tean_Forbid_NotHaveTeam = 10012003;	//聊天：没有组队，不允许在队伍世界频道发言
	
	//家族
	[TipStr("新家族名字过长!")]
	public const int Family_Name_Forbid_TooLong			 = 32003;
	
	/// <summary>
	/// The 50000 gold cost appears only in the text; the id itself carries no amount.
	/// </summary>
	[TipStr("创建家族需要50000金币!")]
	public const int Family_Create_Forbid_NoEnoughMoney	 = 32000;
	
	[TipStr("没有可领取的奖励")]
	public const int  Family_QuestReward_Rickup_NoReward		= 24107;	//交任务后没有奖励可领
	
	[TipStr("只有家族族长才能修改家族名称")]
	public const int Family_Rename_Forbid_Permission		= 10013000;
	
	[TipStr("请输入一个正确的家族名!")]
	public const int Family_Name_Forbid_CanNotUse	= 10013001;
	
	[TipStr("家族名不能为空！")]
	public const int Family_Name_Forbid_Empty		= 10013002;
	
	[TipStr("请输入要搜索的家族名称！")]
	public const int Family_Search_Please_InputName		= 10013003;
	
	[TipStr("请输入招募内容")]
	public const int Family_Recruit_Please_InputContent	= 10013004;
	
	/// <summary>
	/// 10013005 has no constant. The family block skips from 10013004 to 10013006 and goes on to
	/// 10013014.
	/// </summary>
	[TipStr("只有族长或副族长才能发送招募信息")]
	public const int Family_Recruit_Forbid_Permission	= 10013006;
	
	[TipStr("你已经是族长了")]
	public const int Family_Transfer_Forbid_ToSelf	= 10013007;
	
	[TipStr("请先选择继承人再转让族长")]
	public const int Family_Transfer_Forbid_NoPlayerSelected	= 10013008;
	
	[TipStr("您当前还没有家族，不能参加家族活动")]
	public const int Family_HuoDong_Forbid_NotHaveFamily = 10013009;

	/// <summary>
	/// The wording is close to Family_Name_Forbid_Empty (10013002), but this is a separate id. Each
	/// call site gets the text of whichever constant it names.
	/// </summary>
	[TipStr("家族名字不能为空")]
	public const int Family_Creat_Forbid_EmptyName = 10013010;

	[TipStr("请输入捐献数量！")]
	public const int Family_JuanXian_Please_Input_Num = 10013011;

	[TipStr("金币不足, 捐献失败！")]
	public const int Family_JuanXian_NoEnoughMoney = 10013012;

	[TipStr("帮贡不足，购买失败！")]
	public const int Family_BuyItem_Forbid_NoEnoughBangGong = 10013013;
	
	[TipStr("家族公告发布成功")]
	public const int Family_GongGao_FaBu_Completed = 10013014;
	
	//================================================
	//凝羽
	[TipStr("凝羽中，请稍后再试!")]
	public const int DouYi_NingYu_Forbid_IsNingyuing = 33006;

	/// <summary>
	/// The level 50 threshold exists only in this text.
	/// </summary>
	[TipStr("需要50级才能开启！")]
	public const int DouYi_Not_Open_Level	= 10015000;  
	
	[TipStr("正在修炼中，请稍后再试!")]
	public const int DouYi_Xiulian_Forbid_IsXiulianing = 10015001;
	
	[TipStr("已达到最高层!")]
	public const int DouYi_Xiulian_Forbid_MaxLevel	= 10015002;
	
	/// <summary>
	/// The wing block skips 10015003 and jumps from 10015002 to 10015004.
	/// </summary>
	[TipStr("已获得最高级翅膀!")]
	public const int DouYi_Ningyu_Forbid_MaxLevel	= 10015004;
	//邮箱
	[TipStr("此物品为绑定物品，不能邮寄")]
	public const int Email_Send_Forbid_Item_IsBinding = 80004;									//信封系统：不能发送绑定物品
	
	[TipStr("收件人名字不能为空")]
	public const int Email_Send_Forbid_ReceiverNmae_Empty = 80005;						//收件人名字不能为空
	
	[TipStr("此项功能在30级时才能开启，年轻人，你还是先提升等级吧")]
	public const int Email_Not_Open_Level = 10016000;//邮箱在30级未开启
	
	/// <summary>
	/// $1 marks a slot in the text for the missing item. This class supplies only the template; the
	/// value is filled in wherever the text is formatted.
	/// </summary>
	[TipStr("背包中没有物品$1")]
	public const int Email_Send_Forbid_Item_NotExist = 10016001;
	
	//装备
	[TipStr("每件装备只能镶嵌一颗稀有魔核")]
	public const int Equipment_XiangQian_Forbid_Have_XiYouMoHe = 16082;

	[TipStr("目标装备的空余魔核孔不足，无法传承")]
	public const int Equipment_XiangQian_Forbid_DontLeft_MoHeKong = 16109;

	
	/// <summary>
	/// Opens the equipment block at 10017000. Equipment and MoHe messages share this block through
	/// 10017010, then resume after a gap.
	/// </summary>
	[TipStr("对不起，此装备不能被强化！")]
	public const int Equipment_QiangHua_Forbid_Setting = 10017000;

	[TipStr("对不起，此装备不能升级！")]
	public const int Equipment_LevelUp_Forbid_Setting = 10017001;

	[TipStr("对不起，此装备不能被精炼！")]
	public const int Equipment_JingLian_Forbid_Setting = 10017002;

	[TipStr("对不起，此装备不能被鉴定！")]
	public const int Equipment_JianDing_Forbid_Setting = 10017003;

	[TipStr("对不起，此装备不能被传承！")]
	public const int Equipment_ChuanCheng_Forbid_Setting = 10017004;
	
	[TipStr("背包中图纸或者材料不够,请选择自动购买")]
	public const int Equipment_LevelUp_Forbid_Material = 10017005;

	[TipStr("升级后的装备比人物等级高，不允升级！")]
	public const int Equipment_LevelUp_Forbid_AboveHeroLevel = 10017006;

	[TipStr("鉴定符数量不够！")]
	public const int Equipment_JianDing_Forbid_Material = 10017007;

	[TipStr("必须留有一个没有锁定的属性才可以鉴定")]
	public const int Equipment_JianDing_Forbid_No_UnlockedProperty = 10017008;

	[TipStr("浩晶不够此次升级")]
	public const int MoHe_LevelUp_Forbid_HaoJing = 10017009;
	
	[TipStr("魔能不够此次升级")]
	public const int MoHe_LevelUp_Forbid_MoNeng = 10017010;
	
	/// <summary>
	/// 10017011 and 10017012 have no constant; the block resumes here at 10017013.
	/// </summary>
	[TipStr("传承所需费用不足,不能传承")]
	public const int Equipment_ChuanCheng_Forbid_NotEnough_Money = 10017013;
	
	[TipStr("已经选择成为原装备,目标装备不能选择此物品,不能传承")]
	public const int Equipment_ChuanCheng_Forbid_To_SameEquipment = 10017014;
	
	[TipStr("请选择需要传承的装备")]
	public const int Equipment_ChuanCheng_Forbid_No_Selected = 10017015;
	
	[TipStr("目标装备的部位与原装备部位不同,不能传承")]
	public const int Equipment_ChuanCheng_Forbid_Not_SameBuWei = 10017016;
	
	[TipStr("目标装备的职业与原装备职业不同,不能传承")]
	public const int Equipment_ChuanCheng_Forbid_Not_SameZhiYi = 10017017;
	
	/// <summary>
	/// The next five ids continue the 10017xxx block up to 10017023. The comments beside them give
	/// the values minus 10000000: for example, 10017019 - 10000000 = 17019.
	/// </summary>
	[TipStr("目标装备等级大于原装备,不能传承")]
	public const int Equipment_ChuanCheng_Forbid_Level_AboveSelected = 10017018;
	
	//17019 魔核镶嵌列表未选择魔核进行摘除
	[TipStr("没有设置魔核")]
	public const int MoHe_Forbid_Not_Selected = 10017019;
	//17020 魔核熔炼失败
	[TipStr("魔核熔炼失败!")]
	public const int MoHe_RongLian_Failed = 10017020;
	//17021 镶嵌魔核失败
	[TipStr("魔核镶嵌失败!")]
	public const int Equipment_XiangQian_Add_Failed = 10017021;
	//17022 摘除魔核失败
	[TipStr("魔核摘除失败!")]
	public const int Equipment_XiangQian_Remove_Failed = 10017022;
	//17023 装备传承成功
	[TipStr("装备传承成功!")]
	public const int Equipment_ChuanCheng_Complted = 10017023;
	
	//镖车
	[TipStr("货仓中还是空的，请放入货物后，再点击护送")]	
	public const int YunBiao_StartEscort_Forbid_NoItems = 190031;	//服务端密语，该错误报不会回复客户端
	
	[TipStr("你还没有开启运镖系统！")]
	public const int YunBiao_ViewHistory_Not_Actived = 190021;//运镖：没有开启运镖系统时
	
	/// <summary>
	/// The convoy block runs through 10018000, 001, 002, 004, 005, 006, 008 and 009, so 003 and 007
	/// are unassigned.
	/// </summary>
	[TipStr("非运镖中，不能查看!")]
	public const int YunBiao_View_Forbid_NotYunBiaoing = 10018000;//还没有运镖时查其他运镖信息报错
	
	[TipStr("不能与空物品进行替换！")]
	public const int YunBiao_ReplaceItem_Forbid_WithNull = 10018001;
	
	[TipStr("非同类物品不能替换！")]
	public const int YunBiao_ReplaceItem_Forbid_Not_SameType = 10018002;
	
	[TipStr("已达到刷新次数上限，提升贵族等级，可以提升刷新次数上限！")]
	public const int YunBiao_CangKu_Fresh_Forbid_MaxCount = 10018004;

	/// <summary>
	/// The level 35 requirement is written only in the text.
	/// </summary>
	[TipStr("你的角色未达到35级,不能进行运镖！")]
	public const int YunBiao_Open_Forbid_Level = 10018005;

	[TipStr("今日已达到运镖次数上限！")]
	public const int YunBiao_Open_Forbid_No_EscortCount = 10018006;
	
	/// <summary>
	/// $1 here and in the next text stands for an item name filled in wherever the text is
	/// formatted.
	/// </summary>
	[TipStr("$1不能拖放到该位置！")]
	public const int YunBiao_Cannot_put_in_this = 10018008;

	[TipStr("$1为装备类物品，不能替换！")]
	public const int YunBiao_Cannot_Replace_with_EquipItem = 10018009;
	
	//自动寻路
	[TipStr("再次点击可取消自动寻路")]
	public const int Move_Auto_Cancel_SecondSure	= 10019000;//自在寻路取消时需要再次确认
	
	/// <summary>
	/// The auto-path block runs consecutively from 10019000 to 10019004.
	/// </summary>
	[TipStr("目标不可达！")]
	public const int Move_Forbid_Cannot_Arrive		= 10019001;//自动寻路取消目标
	
	[TipStr("当前状态不可执行自动寻路！")]
	public const int Move_Auto_Forbid_CurrentState = 10019002;//当前状态不能进行自动寻路操作
	
	[TipStr("正在返回角色，不可以传送")]
	public const int Move_Teleport_Forbid_ReturnRoleWindow = 10019003;//正在返回角色界面，不能进行传送操作
	
	[TipStr("当前状态不能进行传送操作！")]
	public const int Move_Teleport_Forbid_CurrentState = 10019004;//当前状态不能进行传送操作

	//挂机
	[TipStr("当前状态不能挂机！")]
	public const int	GuaJi_Forbid_CurrentState			= 10020000;	//挂机：状态不能为挂机时，报错
																			   
	/// <summary>
	/// This is a short code next to the eight-digit 10020000 above; both belong to the same
	/// auto-battle group.
	/// </summary>
	[TipStr("挂机时，只能是和平模式")]
	public const int GuaJi_Forbid_PkModel					= 17029;	//挂机时PK模式为和平模式之外的
	
	//兑换码
	[TipStr("请先输入兑换码再点击确认!")]
	public const int CDK_Please_InputCDK			= 10021000;
	
	/// <summary>
	/// The redeem-code block holds only 10021000 and 10021001.
	/// </summary>
	[TipStr("请输入正确字符!")]
	public const int CDK_Error_InputContent			= 10021001;
	
	//称号
	[TipStr("当前未选中称号")]
	public const int ChengHao_Not_Selected = 10022000;
	
	/// <summary>
	/// The title block holds 10022000 and 10022001.
	/// </summary>
	[TipStr("当前选中称号未获得")]
	public const int ChengHao_Not_Have = 10022001;
	
	//好友系统
	[TipStr("签名长度不能超过$1个字符！")]
	public const int Friend_QianMing_TooLong = 10023001;

	/// <summary>
	/// The friend block starts at 10023001, and 10023000 is not assigned here.
	/// </summary>
	[TipStr("请输入玩家名字关键字以便查找！")]
	public const int Friend_Add_Search_Please_NameKey = 10023002;


	//结义
	[TipStr("升至36级，就可和挚友们结义啦，结义后可享有结义独有的福利哦！")]
	public const int JieYi_Forbid_Level		= 10024000;
	
	[TipStr("正在结义，结义成功后可以打开窗口")]
	public const int JieYi_Forbid_IsJiying	= 10024001;
	
	/// <summary>
	/// The map coordinates for the meeting point are written only in the text.
	/// </summary>
	[TipStr("请到结义大使（113,108）处与好友一起结义")]
	public const int JieYi_Forbid_Position	= 10024002;
	
	/// <summary>
	/// The level 3 in this text is a separate threshold from the level 36 in JieYi_Forbid_Level.
	/// </summary>
	[TipStr("传送功能3级开启")]
	public const int JieYi_ChuanSong_Forbid_Level = 10024003;
	
	/// <summary>
	/// $1 carries the length limit, whereas the support-form limit below writes 400 directly into
	/// its text.
	/// </summary>
	[TipStr("最多$1字")]
	public const int JieYi_Chat_Forbid_Input_TooLong = 10024004;

	[TipStr("正文最多输入400字!")]
	public const int KeFu_Send_Forbid_Content_TooLong = 10025000;

	[TipStr("请输入您要提交的问题名称")]
	public const int KeFu_Please_Input_QuestionName	= 10025001;

	[TipStr("请输入您要提交的问题内容")]
	public const int KeFu_Please_Input_QuestionContent	= 10025002;

	[TipStr("请选择游戏类型")]
	public const int KeFu_Please_Selected_QuestionType	= 10025003;
	
	[TipStr("感谢您提交的问题,稍后客服会及时处理")]
	public const int KeFu_Send_Complted = 10025004;

	
	/// <summary>
	/// The text asks for three teammates. That number, like the other limits in these texts, exists
	/// only as wording.
	/// </summary>
	[TipStr("请先退出队伍，再进行个人匹配，或组齐三个队友进行组队匹配")]
	public const int KuaFu_3V3_Request_Forbid_TeamMemberNum = 10026000;

	[TipStr("只有小队队长，才能发起组队匹配！")]
	public const int KuaFu_3V3_Request_Forbid_NotTeamLeader = 10026001;


	[TipStr("活动还没有开始")]
	public const int	HuoDong_Not_Actived	= 210003;

	[TipStr("您已领过该奖励，请勿重复领取")]
	public const int	LanZuanHuoDong_Exchange_Forbid_Exchanged		= 24054;

	[TipStr("对不起，您不符合领取此礼包的条件")]
	public const int	LanZuanHuoDong_Exchange_Forbid				= 70001;

	/// <summary>
	/// No constant here uses the 10027xxx range; the blue-diamond messages take 10028000 and
	/// 10028001.
	/// </summary>
	[TipStr("当前正在抽奖中，请稍等！")]
	public const int	LanZuanHuoDong_ChouJiang_Forbid_IsChouJianging		= 10028000;

	/// <summary>
	/// $1 holds the required count of the item named in the text.
	/// </summary>
	[TipStr("【蓝钻之心】数量不足$1个，请在本页面开通/续费豪华蓝钻获得【蓝钻之心】！")]
	public const int	LanZuanHuoDong_Forbid_NotEnough_Material		= 10028001;

	/// <summary>
	/// Short code 63025 and 63066 below belong to the炼丹 feature, alongside the 10009xxx and
	/// 10029xxx codes.
	/// </summary>
	[TipStr("当前悟性不足")]
	public const int LianDan_LingWuDanFang_Forbid_NotEnough_WuXing = 63025; //药方不足123 按钮不让点就报这个错

	[TipStr("恭喜你，炼丹完成，请查看炼丹界面")]
	public const int LianDan_Completed = 63066;
	
	//药鼎操作时候 会出现的错误

	[TipStr("未开始炼丹并且药鼎中无丹药，才可换药鼎")]
	public const int	LianDan_ChangeDanLu_Forbid_StateOrMaterial	= 10029000;	//切换药鼎条件是否满足

	/// <summary>
	/// 10029001 is unassigned; the block holds 10029000 and 10029002.
	/// </summary>
	[TipStr("就剩下最后一个鼎了，丢弃了怎么炼丹呢")]
	public const int	LianDan_RemoveDanLu_Forbid_Cannot_Null		= 10029002;

	[TipStr("当前没有可以领取的经验和斗气")]
	public const int	LiXianShouYi_PickUp_Forbid_Zero				= 10030000;

	[TipStr("此功能35级开启")]
	public const int	LiXianShouYi_Not_Open_Level					= 10030001;

	/// <summary>
	/// The rate in the text is 10 gold per point, so picking up 500 points would call for 5000 gold
	/// by that wording.
	/// </summary>
	[TipStr("你没有足够的金币，每点精华需要消耗10金币！")]
	public const int	LiXianShouYi_PickUp_Forbid_NotEnough_JinBi	= 10030002;
	
	/// <summary>
	/// One text carries two markers, $1 and $2, both naming the required material, so it needs the
	/// same value supplied twice.
	/// </summary>
	[TipStr("你没有足够的$1，每10000点精华需要消耗1个$2！")]
	public const int	LiXianShouYi_PickUp_Forbid_NotEnough_Material	= 10030003;

	[TipStr("你没有斗气精华！")]
	public const int	LiXianShouYi_PickUp_Forbid_NotEnough_DouQiJingHua	= 10030004;

	[TipStr("搜索的家族不存在或者没有上榜")]
	public const int	PaiHangBang_Search_JiaZu_Failed				= 10031000;

	[TipStr("搜索的玩家不存在或者没有上榜")]
	public const int	PaiHangBang_Search_Player_Failed			= 10031001;

	/// <summary>
	/// Short code 190100 and 190114 below share the range of the 1901xx restriction codes at the
	/// top of the class.
	/// </summary>
	[TipStr("您今天已经参与过探宝，请明天再来")]
	public const int	TanBao_Forbid_No_Count						= 190100;	//探宝：今天探宝活动中某红心格子次数为0时点击领取会报此错误

	[TipStr("您有未领取的格子奖励，请领取后再探宝")]
	public const int TanBao_Forbid_DidNot_PickUp					= 190114;	//探宝：如果探宝没有点击领取按钮，则每次点击探宝都会提示

	/// <summary>
	/// The treasure block starts at 10032002 and 10032003; 10032000 and 10032001 are unassigned.
	/// </summary>
	[TipStr("所需物品数量不足")]
	public const int	TanBao_Forbid_NoEnough_Material				= 10032002;	//探宝一次、五次按钮置灰后，点击会报此错误

	[TipStr("$1数量不足")]
	public const int	TanBao_NoEnough_Item						= 10032003;

	[TipStr("金币祝福次数已达上限")]
	public const int	WorldBoss_ZuFu_JinBi_Forbid_MaxCount		= 10033000;

	/// <summary>
	/// $1/$2 in the text reads as a used count over a limit, so it needs two values.
	/// </summary>
	[TipStr("晶钻祝福次数已达上限($1/$2),提升贵族等级可增加次数上限")]
	public const int	WorldBoss_ZuFu_JingZuan_Forbid_MaxCount		= 10033001;

	[TipStr("世界挑战参与人数较多，已为您自动调整游戏画质")]
	public const int	WorldBoss_Auto_SetQuality	= 10033002;

	/// <summary>
	/// The bounty short codes are not in numeric order: 65068, 65066 and then 65076.
	/// </summary>
	[TipStr("没有适合你的悬赏任务")]
	public const int	XuanShang_Open_Failed_Level					= 65068;

	[TipStr("你今天完成次数已满")]
	public const int	XuanShang_Open_Failed_MaxCount				= 65066;

	/// <summary>
	/// $1 carries the number of stars gained, in a block whose only constant is 10034002.
	/// </summary>
	[TipStr("本次发生暴击，连升$1星")]
	public const int	XuanShang_FreshXing_BaoJi					= 10034002;

	[TipStr("由于感谢次数不足无法提升对方任务星级")]
	public const int	XuanShang_GanXie_Forbid_No_Count			= 65076;

	/// <summary>
	/// The marriage short codes 70103, 70108 and 70107 are listed out of numeric order.
	/// </summary>
	[TipStr("请与心仪之人组队结伴再进行求婚吧")]
	public const int	JieHun_Forbid_Error_TeamMemberNum		= 70103;

	[TipStr("请准备好两枚相同的戒指再进行求婚吧")]
	public const int	JieHun_Forbid_NoEnough_Ring				= 70108;

	[TipStr("求婚者必须为队长")]
	public const int	JieHun_Forbid_ISNOT_TeamLeader			= 70107;

	/// <summary>
	/// The 999 roses are stated only in the text.
	/// </summary>
	[TipStr("为你亲爱的她/他准备999朵玫瑰吧")]
	public const int	JieHun_Forbid_NoEnough_Rose				= 10035000;

	[TipStr("亲 请先放入求婚戒指再求婚吧，没有戒指就求婚是不是太磕碜？")]
	public const int	JieHun_Forbid_Please_InputRing			= 10035001;

	[TipStr("不能这么草率啊，先看看大家的祝福吧")]
	public const int	JieHun_Forbid_DidNot_SeeBlessing		= 10035002;

	[TipStr("亲 您已经祝福过了")]
	public const int	JieHun_Forbid_Blessed					= 10035003;

	[TipStr("亲 还没结婚哦")]
	public const	int	JieHun_Not_Marryed						= 10035008;

	/// <summary>
	/// This value and the next start with 2 rather than 1, so they lie outside the 10035xxx block
	/// used by the marriage messages just above.
	/// </summary>
	[TipStr("你现在正处于求婚状态，不能祝福，先完成求婚吧")]
	public const int	JieHun_ZuFu_Forbid_IsQiuHuning = 20035009;

	[TipStr("亲请放入求婚戒指，这个不能胡乱替代哦")]
	public const int	JieHun_Please_Input_Ring = 20035010;

	/// <summary>
	/// The text is identical to DATI_ISCOMMITING at 10000000, but the id is different, so the two
	/// are not interchangeable where an id is compared.
	/// </summary>
	[TipStr("正在答题中，请稍等!")]
	public const int	DaTi_Forbid_IsDaTing						= 10036000;

	/// <summary>
	/// The limit of 3 tracked goals exists only in the text.
	/// </summary>
	[TipStr("您只能同时追踪3个成就目标")]
	public const int	ChengJiu_ZuiZong_Forbid_MaxCount			= 10037000;

	[TipStr("背包中没有当前选择研究的异火！")]
	public const int	YiHuo_YanJiu_Forbid_Selected_NoMaterial		= 10038000;
	
	[TipStr("当前选择的异火研究未开放！")]
	public const int	YiHuo_YanJiu_Forbid_Selected_NotOpen		= 10038001;

	[TipStr("请选择一键吞噬的异火品质")]
	public const int	YiHuo_TunShi_Please_Select_PinZhi			= 10038002;

	/// <summary>
	/// Read together, this text and the next allow a role name of n characters only when 3 &lt;= n
	/// &lt;= 8: a name of 2 fails here and a name of 9 fails the next check.
	/// </summary>
	[TipStr("角色名称必须多于2个字")]
	public const int DengLu_CreatRole_Name_Empty = 10018;

	[TipStr("角色名称不可以多于8个字")]
	public const int DengLu_CreatRole_Name_TooLong = 10017;
	
	/// <summary>
	/// The login block runs from 10039000 to 10039006, skips 007 and 008, and ends with 10039009
	/// below.
	/// </summary>
	[TipStr("请输入账号")]
	public const int	DengLu_Please_Input_UserName				= 10039000;

	[TipStr("请输入密码")]
	public const int	DengLu_Please_Input_PassWord				= 10039001;
	
	[TipStr("登录中，请稍后")]
	public const int	DengLu_Forbid_IsLogining					= 10039002;

	[TipStr("您的账号在异地登陆，请关闭客户端")]
	public const int	DengLu_Must_CutDown_OtherPlaceLogin			= 10039003;

	[TipStr("区域参数异常，请重新选区后登陆游戏")]
	public const int	DengLu_Error_AeraParameter					= 10039004;

	[TipStr("未知参数，请联系客服解决！")]
	public const int	DengLu_Error_Unknown						= 10039005;

	[TipStr("请选择一个角色")]
	public const int	DengLu_Please_Select_Role	= 10039006;

	[TipStr("请选择并创建一个角色")]
	public const int	Select_Create_Role	= 10039009;

	[TipStr("您的等级不允许进入该地图")]
	public const int	Scene_Enter_Forbid_NotFind			= 20007;		//传送：会有地图不允许传送的情况

	[TipStr("战斗状态不能回城")]
	public const int Scene_TurnHome_Forbid_Fighting			= 20086;		//进行回城操作的时候会报此错误，但loginAction没有

	/// <summary>
	/// $1 sits inside angle brackets in the text and stands for the map name.
	/// </summary>
	[TipStr("您的级别不适合进入地图<$1>")]
	public const int	Scene_Enter_Forbid_Level			= 10040000;

	/// <summary>
	/// The level 45 requirement exists only in the text, in a block that skips 10040001 and
	/// 10040003.
	/// </summary>
	[TipStr("少侠，黑角域竞技场过于危险，需要45级以上的实力，才能去挑战")]
	public const int	Scene_HeiJiaoYu_Enter_Forbid_Level	= 10040002;


	[TipStr("当前状态不能进行回城操作！")]
	public const int	Scene_TurnHome_Forbid_CurrentState	= 10040004;
	
	[TipStr("当前状态不能进行切线操作！")]
	public const int	Line_QieHuan_Forbid_State	= 10041000;

	/// <summary>
	/// $1 carries the level at which the quest opens.
	/// </summary>
	[TipStr("该任务$1级开启！")]
	public const int	  Quest_Accept_Forbid_Level			= 10042000;	//任务等级不符合时接取任务会报此错误

	[TipStr("没有适合当前等级的任务！")]
	public const int      Quest_CanAccept_CurrentLevel_NotHave = 10042001;
	
	[TipStr("能量测试结束，请稍等，系统正为您计算结果。")]
	public const int	 Quest_NengLiangCeShi_Tip  = 10042002;
	
	/// <summary>
	/// The combat block starts at 10043001. 10043005 and 10043007 are unassigned because short
	/// codes 17037 and 17035 fill those roles.
	/// </summary>
	[TipStr("非法的攻击目标")]
	public const int     Fighting_Attack_Forbid_Target_Illegal = 10043001;//攻击TargetId为0或者是玩家本身

	[TipStr("同一个被动技能只能选择一次")]
	public const int     Fighting_Skill_Passive_Select_MoreCount = 10043002;

	[TipStr("PK!!")]
	public const int     Fighting_PKModel_PK = 10043003;

	[TipStr("切磋!!")]
	public const int     Fighting_PKModel_QieCuo = 10043004;

	/// <summary>
	/// The text begins with a bracketed hex colour tag and ends with [-]. The same markup wraps
	/// most of the combat texts that follow.
	/// </summary>
	[TipStr("[ff3333]目标是无敌的[-]")]
	public const int     Fighting_invincible_Target = 17037;

	[TipStr("[ff3333]目标是在屠杀保护中[-]")]
	public const int     Fighting_Target_InProtect = 10043006;//目标是屠杀保护中
	
	[TipStr("[ff3333]被禁止使用技能[-]")]
	public const int     Fighting_Forbid_Useskill = 17035;//被禁止使用技能

	[TipStr("[ff3333]技能还在冷却中[-]")]
	public const int     Fighting_Skill_InCD = 10043008;//技能还在CD中

	[TipStr("[ff3333]现在不能进行这个操作[-]")]
	public const int     Fighting_Cannot_Operate_now = 10043009;//现在不能进行这个操作

	[TipStr("[ff3333]魔法不足[-]")]
	public const int     Fighting_NotEnough_Magic = 10043010;//魔法不足

	[TipStr("[ff3333]没找到默认攻击目标[-]")]
	public const int     Fighting_No_Default_Target = 10043011;//没找到默认攻击目标

	[TipStr("您还没有完成过该副本。不可找回和扫荡")]
	public const int	FuBen_Selected_Not_Open	= 24131;//CfgFaction.xml中tips副本中有未通关的关卡

	/// <summary>
	/// $1 and $2 sit next to each other with no separator, so whatever fills them decides the
	/// spacing.
	/// </summary>
	[TipStr("触发了刷出$1$2只的事件， 3秒后即将开始刷怪")]
	public const int		FuBen_PanZi_ZhuanPan_Result		= 10044000;

	[TipStr("幻境罗盘成功启动$1次")]
	public const int		FuBen_PanZi_ZhuanPan_Count		= 10044001;
	
	[TipStr("当前正在扫荡或找回, 请领取奖励之后再次进行此操作")]
	public const int		FuBen_ZhaoHuiAndShaoDang_Forbid_NotPickUp_LastReward = 10044002;
	
	/// <summary>
	/// The instance block skips 10044003 and goes from 10044002 to 10044004.
	/// </summary>
	[TipStr("选择副本地图!")]
	public const int		FuBen_Please_Select_Map			= 10044004;

	[TipStr("倒计时结束之后，开始传送！")]
	public const int FuBen_ChongGuan_NextMapOrExit			= 10044005;

	[TipStr("您已离开队伍，进入了副本，赶快去探险吧。")]
	public const int FuBen_TeamMessage			= 1044006;

	[TipStr("您当前状态无法交易")]
	public const int JiaoYi_Forbid_CurrentState	= 22002; //玩家当前状态不能进行交易

	[TipStr("当前状态不能打坐！")]
	public const int	DaZuo_Forbid_CurrentState	= 10046000;

	[TipStr("所有奖励已经领完！")]
	public const int XiaoZuLiBao_Open_Forbid_PickUpOver	= 10047000;
	
	[TipStr("您还不能领这个东西哦，请达到条件再来领取")]
	public const int SingInThirtyDays = 65083;
	
	/// <summary>
	/// A $1 marker sits inside a colour tag here, so the value is rendered in that colour.
	/// </summary>
	[TipStr("领悟力不足[ff0000]$1[-]！")]
	public const int ZuoQi_Skill_LingWu_Forbid_NoEnough_LingWuLi = 10049001;

	/// <summary>
	/// This text holds two markers, each wrapped in its own colour, for the skill name and the
	/// required level.
	/// </summary>
	[TipStr("前置技能[ff0000]$1[-]等级不足[ffff00]$2[-]级！")]
	public const int ZuoQi_Skill_LingWu_Forbid_PreLevel_NotLingWu = 10049002;

	[TipStr("坐骑升阶至[ff0000]$1[-]解锁此键位")]
	public const int ZuoQi_FastKeyKard_NotOpen_Tip = 10049003;
	
	[TipStr("骑战状态时不可切换骑乘")]
	public const int ZuoQi_QieHuan_Forbid_QiZhanFighting = 10049004;

	[TipStr("当前状态不能更换坐骑！")]
	public const int ZuoQi_QieHuan_Forbid_CurrentState	= 10049005;
	
	[TipStr("当前状态不能开启骑战！")]
	public const int ZuoQi_QiZhan_Open_Forbid_CurrentState = 10049006;
	
	/// <summary>
	/// The whole text is just $1 followed by a "not enough" suffix, so the filled-in value names
	/// what is short.
	/// </summary>
	[TipStr("$1不足！")]
	public const int ZuoQi_Not_Enough_Martial = 10049007;
	
	/// <summary>
	/// $1 takes the id that could not be matched, making this the message for an id that has no
	/// text.
	/// </summary>
	[TipStr("没找到Tip id：$1")]
	public const int TipMessage_Id_Not_Find = 10050000; //没找到TIP对应的id值
	
	/// <summary>
	/// 250002 and the next value, 250001, are listed in reverse numeric order.
	/// </summary>
	[TipStr("使用任意晶卡即可开启随身商店功能")]
	public const int TipMessage_Id_Not_Open_Shop = 250002;
	
	[TipStr("使用黄晶卡或紫晶卡即可开启随身仓库功能")]
	public const int TipMessage_Id_Not_Open_StoreHouse = 250001;
	
	[TipStr("友情提示！购买晶钻后，可到每日特供里领取奖励")]
	public const int TipMessage_Get_Special_award = 10050001;	//点击充值发的信息
	
	//骑魂
	
	public const int QiHun_Forbid_Inset_Exp				= 19078;//进行骑魂镶嵌时，如果那种类型的经验卡已用完，停止拖动并惦记继续拖动会报此错误

	public const int QiHun_Forbid_Compound_Exp			= 19071;//进行骑魂盛典时，合成经验需要用到的经验计算之后为0或者为负数时

	/// <summary>
	/// 19081 to 19085 form a consecutive run with no TipStr, so this class holds no text for any of
	/// them.
	/// </summary>
	public const int QiHun_CardResult_Break				= 19081;//骑魂镶嵌强化的层级不够高时会报的错误

	public const int QiHun_CardResult_Nothing			= 19082;//骑魂镶嵌没有东西

	public const int QiHun_CardResult_LevelUP			= 19083;

	public const int QiHun_CardResult_Orange			= 19084;

	public const int QiHun_CardResult_Red				= 19085;
	
	/// <summary>
	/// The noble level 4 threshold appears only in this text.
	/// </summary>
	[TipStr("进行一键搜魂的特殊手法，只有4级以上贵族才能使用！")]
	public const int QiHun_Forbid_Four_Below = 10051000;
	
	[TipStr("正在搜魂，请稍后进行操作！")]
	public const int QiHun_SouHunIng = 10051001;

	/// <summary>
	/// The level 45 requirement for this feature appears only in the text.
	/// </summary>
	[TipStr("骑魂功能需要45级才能开启，快去升级吧")]
	public const int QiHun_Not_Open = 10051002;
	
	/// <summary>
	/// This id has no TipStr; only the remark describes it.
	/// </summary>
	public const int Common_Money_Not_Enough = 16003;	//Loginactor:通用晶砖不足按钮报错
	
	[TipStr("请不要操作太快！")]
	public const int Common_Click_Too_Fast = 10052000;	//通用使用按钮和快捷使用按钮的连续点击错误提示
	
	[TipStr("此功能未开放，敬请期待！")]
	public const int SystemFuction_Not_Open = 13001;//通用系统功能未开放按钮报错	
	
	/// <summary>
	/// The value 10014000 falls numerically between the family block (10013xxx) and the wing block
	/// (10015xxx), even though it is listed near the end.
	/// </summary>
	[TipStr("操作过于频繁，请稍后再试！")]
	public const int Operate_Forbid_Frequently	= 10014000;	//坐骑化形和好友系统下的添加好友使用频繁操作错误。
	
	[TipStr("道具不足")]
	public const int TipMessage_Id_Not_Item = 14006;
	
	[TipStr("当前不能进行其他操作！")]
	public const int Operate_Forbid_ForOthers	= 10048000;
	
	/// <summary>
	/// $1 holds a value filled in wherever the text is formatted.
	/// </summary>
	[TipStr("禁止使用加速器$1！")]
	public const int Timecontrast_Forbid = 10053000;
	
	/// <summary>
	/// The text is not a readable message but a keyword and a web address joined by $, the same
	/// character that marks placeholders elsewhere.
	/// </summary>
	[TipStr("replaceurl$http://www.sohu.com")]
	public const int OpenWWW = 10054000;
	
	//隐私设置
	[TipStr("开启了拒绝与陌生人聊天模式")]
	public const int Refuse_Stranger_Chat	= 2010000;
	
	[TipStr("屏蔽了组队邀请")]
	public const int Refuse_Team_Invite		= 2010001;
	
	/// <summary>
	/// Together with the two ids above, this forms a consecutive seven-digit run from 2010000 to
	/// 2010002.
	/// </summary>
	[TipStr("屏蔽了入队申请")]
	public const int Refuse_Stranger_Apply	= 2010002;
}
