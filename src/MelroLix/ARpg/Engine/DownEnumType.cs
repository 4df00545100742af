namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Load state of an AssetItem.
    /// </summary>
    public enum DownEnumType
    {
        WAITDOWN,
        DOWNING,
        DONE,
        DISPOSE,
    }
}
