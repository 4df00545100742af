using UnityEngine;

/// <summary>
/// One row of the field fight ranking: rank, family, family score, the family's star member and
/// the member's score.
/// </summary>
public class FieldFightRankingData : MonoBehaviour
{
    public UILabel rankingLbl;
    public UILabel jiaZuNameLbl;
    public UILabel jiaZuScoreLbl;
    public UILabel jiaZuStarMemberLbl;
    public UILabel memberScoreLbl;
}
