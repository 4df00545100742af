/*
 * Declares item quality levels and timed property keys, all with explicit values.
 */
namespace MelroLix.ARpg.GameInfo
{
    public enum EQUIP_QUALITY
    {
        WHITE_QUALITY	= 0,
        GREEN_QUALITY	= 1,
        /// <summary>
        /// Above green the values step by two: 3, 5, 7, 9.
        /// </summary>
        BLUE_QUALITY	= 3,
        PURPLE_QUALITY	= 5,
        ORANGE_QUALITY	= 7,
        RED_QUALITY	    = 9
    }

    public enum ENUM_ITEM_PROP
    {              
        TIME_PROP_HP            = 9,   
	    TIME_PROP_MP            = 10,  
	
		TIME_PROP_STRENGTH      = 20,
		TIME_PROP_STAMINA       = 21,
		TIME_PROP_AGILITY       = 22,
		TIME_PROP_INTELLIGENCE  = 23,
		/// <summary>
		/// ATTACK is 1 despite its place in the list.
		/// </summary>
		TIME_PROP_ATTACK        = 1,
        TIME_PROP_LEVEL         = 35,    
    }
}
