/*
 * A lazily created single instance whose VTick is empty, so ticking it each frame changes nothing.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 剧情管理：剧情镜头（以及镜头震动）期间由逻辑摄像机每帧驱动。
    /// 剧情片段本身由 StoryMovieClipManage 播放，镜头由 TCameraModeStory 移动，这里没有要逐帧推进的东西。
    /// </summary>
    public class StoryManager
    {
        private static StoryManager m_iInstance;

        public static StoryManager GetInstance()
        {
            if (m_iInstance == null)
            {
                m_iInstance = new StoryManager();
            }
            return m_iInstance;
        }

        public void VTick(float deltaTime)
        {
        }
    }
}
