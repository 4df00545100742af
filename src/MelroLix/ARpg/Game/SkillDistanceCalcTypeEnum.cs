namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// How a skill's target point is found (Table_SkillContent.positionType; 0 for none).
    /// </summary>
    public enum SkillDistanceCalcTypeEnum
    {
        MOSHOU = 1,             //魔兽
        MOUSECLICK_POINT = 2,   //点击位置
        PLAYER_FIXED_DIST = 3,  //角色固定距离
    }
}
