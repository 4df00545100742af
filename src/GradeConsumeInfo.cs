using System.Collections.Generic;

/// <summary>
/// Cost of one grade step; an empty dictionary lists no item cost.
/// </summary>
public class GradeConsumeInfo
{
    public int grade;//第几阶段
    public Dictionary<int, int> consumeGoodsDic = new Dictionary<int,int>();//升阶消耗物品  物品id ，量
}
