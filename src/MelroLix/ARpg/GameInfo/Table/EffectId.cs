namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// Model table (npclist) ids of the effects shown by the create-role window.
    /// </summary>
    public enum EffectId
    {
        EFFECTID_CREATE_WINDOW1 = 23501,
        EFFECTID_CREATE_WINDOW2 = 23502,
        EFFECTID_CREATE_WINDOW3 = 23503,
        EFFECTID_CREATE_WINDOW4 = 23504,
        EFFECTID_COLOR_LIGHT_BTN = 23505,
    }
}
