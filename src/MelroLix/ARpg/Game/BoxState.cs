namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// State of a family task reward box as the server sends it.
    /// </summary>
    public enum BoxState
    {
        CannotReceive = 1,  //不可领取
        CanReceive = 2,     //可领取
        HaveReceived = 3,   //已领取
    }
}
