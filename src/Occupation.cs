/// <summary>
/// Player occupations (SpiritInfo.Occupation); the four jobs are 1 to 4 (the create page's
/// buttons send index + 1) and a job's model id is its occupation minus one. JOB_NULL is the job
/// 5 that an empty role slot carries.
/// </summary>
public enum Occupation
{
    JOB_NULL = 5,
    JOB_DB = 1,
    JOB_YX = 2,
    JOB_SA = 3,
    JOB_ES = 4,
    ShenZhe = 1,
    MengJiang = 2,
    RuYi = 3,
    DieJie = 4,
}
