using MelroLix.ARpg.Game;

/// <summary>
/// Element of an inset slot on a piece of equipment; the six slots are 0 to 5, one per element.
/// </summary>
public enum InsetType
{
    FIRE = (int)ENUM_SHENGHUNSHU_TYPE.EST_FIRE,
    GROUND = (int)ENUM_SHENGHUNSHU_TYPE.EST_GROUND,
    LIGHT = (int)ENUM_SHENGHUNSHU_TYPE.EST_LIGHT,
    WATER = (int)ENUM_SHENGHUNSHU_TYPE.EST_WATER,
    WIND = (int)ENUM_SHENGHUNSHU_TYPE.EST_WIND,
    WOOD = (int)ENUM_SHENGHUNSHU_TYPE.EST_WOOD,
}
