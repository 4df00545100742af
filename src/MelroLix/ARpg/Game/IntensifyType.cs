namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Kind of equipment strengthening sent with an intensify request.
    /// </summary>
    public enum IntensifyType
    {
        eEiGeneral = 0, //普通强化
        eEiSoul = 1,    //灵魂强化
    }
}
