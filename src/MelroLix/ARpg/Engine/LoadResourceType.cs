namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Which part of an actor finished loading.
    /// </summary>
    public enum LoadResourceType
    {
        Body = 0,
    }
}
