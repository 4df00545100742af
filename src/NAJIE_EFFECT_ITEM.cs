/// <summary>
/// Effects of the ring (纳戒) window; a value is the effect's model table id.
/// </summary>
public enum NAJIE_EFFECT_ITEM
{
    REFRESH_CIRCLE = 23527,     //刷新法阵
    SHOW_FINAL_REWARD = 23528,  //大奖展示
    CHONG_DOUQI = 23529,        //冲斗气
    REWARD_SMALL = 23530,       //小奖
}
