namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Category of an engine log line.
    /// </summary>
    public enum CommonLogType
    {
        Other,
    }
}
