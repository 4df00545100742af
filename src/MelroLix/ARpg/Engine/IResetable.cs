namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// An object that ScriptsPoolManager can hand out again: ResetPoolItem restores its defaults
    /// when it is stored back.
    /// </summary>
    public interface IResetable
    {
        void ResetPoolItem();
    }
}
