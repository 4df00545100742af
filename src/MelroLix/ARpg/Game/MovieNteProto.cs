namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 剧情动画的网络消息号
    /// </summary>
    public enum MovieNteProto
    {
        CMD_MOVIE_NTF_SERVER_ENTER = 29001,   // 通知服务器开始播放剧情动画
    }
}
