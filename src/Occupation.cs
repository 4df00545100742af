/// <summary>
/// Player occupations (SpiritInfo.Occupation); the four jobs are 5 to 8 and a job's model id is
/// its occupation minus one. JOB_NULL marks an empty role slot.
/// </summary>
public enum Occupation
{
    JOB_NULL = 0,
    JOB_DB = 5,
    JOB_YX = 6,
    JOB_SA = 7,
    JOB_ES = 8,
    ShenZhe = 5,
    MengJiang = 6,
    RuYi = 7,
    DieJie = 8,
}
