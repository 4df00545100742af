namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Escort request kind (UI_RequestYunBiao.type); UIYunBiaoNetLogic picks the message from it:
    /// 1 10030, 2 10038, 3 10046, 4 10040, 5 10032, 6 10034, 7 10042.
    /// </summary>
    public enum YUN_BIAO_REQUEST_TYPE
    {
        REFRESH_INTERFACE = 1,      //刷新运镖界面
        MY_TRANS_CARGO = 2,         //开始运送
        MY_YUN_BIAO = 3,            //我的运镖
        TOU_BAO = 4,                //投保
        MY_CARGO_INFO = 5,          //选择货站
        MY_CARGO_REFRESH = 6,       //刷新货物
        MY_HUAN_CARGO_CONFIRM = 7,  //解封货物
    }
}
