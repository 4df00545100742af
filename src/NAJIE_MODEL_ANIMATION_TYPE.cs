/// <summary>
/// Clip the ring (纳戒) window plays on its 3D model; the window also remembers the last one
/// started to chain the next clip when it ends.
/// </summary>
public enum NAJIE_MODEL_ANIMATION_TYPE
{
    DEFAULT = 0,
    STAND = 1,                          //待机
    GIVE_REWARD = 2,                    //献奖
    REFRESH_CIRCLE = 3,                 //刷新施法
    REFRESH_CIRCLE_TO_TURN_STAND = 4,   //施法后转身待机
    TURN_ROUND = 5,                     //转身
    RUN = 6,                            //跑动
}
