namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One fire item of the fire backpack, as the fire pack reply lists it.
    /// </summary>
    public class BFire_ItemInfo
    {
    }
}
