/// <summary>
/// Duty of a family member (the duty byte of the member info).
/// </summary>
public enum JiaZuMemberDutyEnum
{
    zhuZhang = 1,   //族长
    fuZhuZhang = 2, //副族长
}
