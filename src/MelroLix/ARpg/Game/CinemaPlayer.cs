/*
 * Keeps the GameMode passed to its constructor; VInit runs the base setup first and then adds a
 * MovieNteLogic as a sub-logic.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 过场动画逻辑：属于 GameMode，带着剧情动画的网络通知（MovieNteLogic，通知服务器开始播放哪段动画）。
    /// </summary>
    public class CinemaPlayer : TLogicBase
    {
        private GameMode m_iGameMode;

        public CinemaPlayer(GameMode gameMode)
        {
            m_iGameMode = gameMode;
        }

        public override void VInit()
        {
            base.VInit();
            VInitSubLogic(new MovieNteLogic());
        }
    }
}
