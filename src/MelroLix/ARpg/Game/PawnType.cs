using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Actor kinds the task logic looks up in ActorsManager; the values are the entity types the
    /// actors are stored under (a gather object is an item entity).
    /// </summary>
    public enum PawnType
    {
        Player = (int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_PLAYER,
        CollectPawn = (int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_ITEM,
    }
}
