namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The result byte that starts the escort replies of NetYunBiaoBack.
    /// </summary>
    public enum YUN_BIAO_RESULT
    {
        SUCCESS = 1,
    }
}
