namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// What a robbery of the player's escort cart lost, one byte per event in NetYunBiaoBack.
    /// </summary>
    public enum YUNBIAO_EVENT_TYPE
    {
        NO_DROP_INSURE = 0,
        NO_DROP = 1,
        DROP_ITEM = 2,
    }
}
