namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// OptType of the input condition of a perform task (MissionType.MT_PERFORM).
    /// </summary>
    public enum MissionPerform
    {
        PT_LEVEL = 1,   //等级限制
    }
}
