/*
 * Holds an NpcId, a sceneId and two coordinates, all zero at construction; UpInfoDate copies all
 * four from another NpcInfo, and each TaskTalkInfo keeps one of these.
 */
namespace MelroLix.ARpg.GameInfo.Table
{
    public class NpcInfo
    {
        public int m_nPosX;
        public int m_nPosY;
        public int sceneId;
        public int NpcId;

        public NpcInfo()
        {
            this.m_nPosX = 0;
            this.m_nPosY = 0;
            this.sceneId = 0;
            this.NpcId = 0;
        }

        public void UpInfoDate(NpcInfo data)
        {
            this.m_nPosX = data.m_nPosX;
            this.m_nPosY = data.m_nPosY;
            this.sceneId = data.sceneId;
            this.NpcId = data.NpcId;
        }
    }
}
