namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Table_BuffEffectContent.buffType: BuffsInfo counts 1 (and 3) as debuffs and 2 as buffs.
    /// </summary>
    public enum DEBUFF_TYPE
    {
        HURT_BUFF = 1,
        PRO_BUFF = 2,
    }
}
