namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// 副本结算排行中的一名玩家。The settlement windows show only the No1_ fields of
    /// FuBenCalcInfo, so no member is read yet.
    /// </summary>
    public class FBPlayerRankInfo
    {
    }
}
