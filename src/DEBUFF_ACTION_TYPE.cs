/// <summary>
/// Action types of a buff (Table_BuffEffectContent.buffActionType) that the client reacts to.
/// </summary>
public enum DEBUFF_ACTION_TYPE
{
    NOUSESKILL = 1,     //禁止使用技能(眩晕、冰冻等)
    NO_USE_SKILL = 1,
}
