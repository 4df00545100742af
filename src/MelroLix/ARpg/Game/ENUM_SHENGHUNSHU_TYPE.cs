namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Element of a magic core (圣魂) and of the inset slot that takes it. The equipment window
    /// makes one inset slot per value, 0 to 5.
    /// </summary>
    public enum ENUM_SHENGHUNSHU_TYPE
    {
        EST_FIRE = 0,   //火
        EST_GROUND = 1, //土
        EST_LIGHT = 2,  //雷
        EST_WATER = 3,  //水
        EST_WIND = 4,   //风
        EST_WOOD = 5,   //木
    }
}
