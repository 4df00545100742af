/// <summary>
/// Main tab of the ranking window (RankingTabData.TabIndex): heroes, FengYunBang and dungeons.
/// </summary>
public enum RANKING_TAB
{
    RANK_HERO = 0,      //英雄榜
    RANK_FENG_YUN = 1,  //风云榜
    RANK_FUBEN = 2,     //副本榜
}
