using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Net
{
/// <summary>
/// Every value is explicit and the numbers are not contiguous, so changing a value changes what
/// that number means.
/// </summary>
public enum ItemType
{
    OUTFIT           = 0, //装备                                                                                        
    DRUG_RED         = 1, //红药 extra1/extra2用于影响玩家的hp/mp的pht公式百分比                                                                                                 
    DRUG_BLUE        = 2, //蓝药                                                                                               
    NORMAL           = 3, //一般物品
    MATERIAL         = 4, //原料 extra1 - 可以提升属性开关(0-不可提升，1-可提升)，extra2、extra4- 不同sublevel原料相差的点数%的不同，extra3--sublevel的数量                                                                                                  
    MIJI             = 5, //秘籍
    BESET_GEM        = 6, //宝石                                                                                           
    HORN             = 7, //传音	                                                                                         
    FIREWORKS        = 8, //烟花	                                                                                         
    BLUEPRINT        = 9, //战炉蓝图	                                                                                     
    /// <summary>
    /// GIFTBAG (10) and PACKAGE (34) carry the same label but are separate values. CHEST (16) and
    /// TREASURE_BOX (31) are another such pair.
    /// </summary>
    GIFTBAG          = 10, //礼包
    GODPET_SOUL      = 11, //神兽魂	                                                                                     
    TASK_ITEM        = 12, //任务道具	                                                                                     
    CHENGJIU	     = 13,// 成就
    CANGBAO          = 14,//藏宝图
    HUICHENG_ROULEAU = 15,//回城卷轴
    CHEST            = 16,//宝箱
    XISUIDAN         = 17,//洗髓丹
    FUNCTION         = 18,//功能性物品
    SUIT             = 19,//套装
    BUFF_DRUG        = 20, //buff药
    GODPET_MIJIBOOK  = 21, //神兽秘籍
    FORMATIONS_MIJIBOOK = 22,//阵法秘籍
    FLOWER = 23,	//花
    MOUNT	= 24, // 坐骑
    FLY			= 25,	//祥云
    COPPER		= 26,	//铜线
    ALCHEMY_RECIPE = 27,//炼丹配方
    ALCHEMY_PROP_DRUGS = 28,//炼丹提升药
    SOULPET_EAT_FOOD = 29,//御灵兽食物
    SOULPET_SKILL_BOOK = 30,//御灵兽技能书
    TREASURE_BOX = 31, //宝箱道具
    TASK_ROULEAU = 32, //任务卷轴
    SKILL_ROULEAU = 33, //技能卷轴
    PACKAGE = 34, //礼包        
    SOUL_PILL = 35,//聚魂丹
    TITLE_CARD = 36,//称号卡
    RONGHUODAN = 37,//熔火丹
    FIRE = 38, //洪炎
    ACHVCARD = 39, //成就卡
    VESSEL = 40, //器皿
    ANSWERCARD = 41, //答题卡
    
    MARRYRING = 42, //结婚戒指
    MARRYBOX = 43, //婚礼礼盒
    /// <summary>
    /// 44 and 45 are unused; numbering resumes at 46.
    /// </summary>
    CUITI_SCROLL = 46,//粹体卷轴
    CUITI_EXP = 47, //粹体经验
    CUITI_MIWEN = 48,//粹体密文
    GODLY_STAT_EQUIP = 49,//神装属性卷装
    VirtualItem = 50,
    WINGS = 51, //翅膀
    HIDE_ITEM = 52, //隐藏物品类型
    HONGYAN_EXP = 53,
    PAGE = 54, //书页
    JD_CARD = 55, //家丁卡
    BOOK = 56, //书籍类道具    
    TIP_MESSAGE = 57, // 提示类物品
    EXP_CARD = 58, //经验卡
    ExpTask = 59, //family task reward: experience
    Honor = 60, //family task reward: honour
    Gongxian = 61, //family task reward: contribution
    ARMS = OUTFIT, //装备 (another name)
    EQUIP = OUTFIT, //装备 (another name)
    ITEM_TYPE_EQUIP = OUTFIT, //装备 (another name)
}
}
