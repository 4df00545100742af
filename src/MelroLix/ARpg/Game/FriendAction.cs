namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Friend request kinds sent with GoodfreindWindowManager.Send_21024; 0 asks to add a friend.
    /// </summary>
    public enum FriendAction
    {
        WISH = 0,   //请求加为好友
    }
}
