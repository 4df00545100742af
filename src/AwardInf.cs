/// <summary>
/// One award of an adventure book chapter: an item (or, for the attribute awards, an attribute
/// id) and its count.
/// </summary>
public class AwardInf
{
    public int awardsId;
    public int awardCount;
}
