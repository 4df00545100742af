/// <summary>
/// Panel an achievement row leads to (the achievement table's panel id, read into
/// AchievementItemData.cachePanelId).
/// </summary>
public enum AchievementGoTagType
{
    /// <summary>
    /// Values are the panel ids stored in the achievement table, so renumbering one sends existing
    /// rows to a different panel.
    /// </summary>
    HaoYou = 1,             //好友
    DouQi = 2,              //斗气
    DouHun = 3,             //斗魂
    Activity = 4,           //活动
    DouYi = 5,              //斗翼
    XuanShang = 6,          //悬赏
    LiMengYÁn = 7,          //离梦炎
    WorldBoss = 8,          //世界Boss
    FengYunBang = 9,        //风云榜
    YuanHunXueQiu = 10,     //元魂雪球
    JuSheng = 11,
    DragonSoul = 12,
    BlackMarketAuction = 13,
    SoulCircle = 14,
    GongHuo = 15,           //聊天
    LingShou = 16,          //坐骑
    JiangLi = 17,           //奖励
    JiaZhu = 18,            //家族
    JiaZhu_Impress = 19,    //家族
    ZhuangBei = 20,         //神兵
    HongYan = 21,           //红颜
    /// <summary>
    /// The three QiYu values are told apart only by number.
    /// </summary>
    QiYu_TanBao = 22,       //奇遇
    QiYu_ZhanBu = 23,       //奇遇
    QiYu_Tujian = 24,       //奇遇
}
