namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// Unity layers the game puts objects on; windows and the models they show use the UI layer,
    /// which the UI camera renders.
    /// </summary>
    public enum LayerType
    {
        UI = 19,
    }
}
