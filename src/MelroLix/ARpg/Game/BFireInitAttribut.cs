namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One attribute of the other fires (AnOtherFire) as the fire init reply lists it.
    /// </summary>
    public class BFireInitAttribut
    {
    }
}
