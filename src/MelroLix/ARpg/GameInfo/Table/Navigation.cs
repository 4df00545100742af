/*
 * Holds two coordinates, a sceneId and a GpsId, all zero at construction; UpInfoDate overwrites
 * all four fields with the values of another navigation instance.
 */
namespace MelroLix.ARpg.GameInfo.Table
{
    public class navigation
    {
        public int m_nPosX;
        public int m_nPosY;
        public int sceneId;
        public int GpsId;

        public navigation()
        {
            this.m_nPosX = 0;
            this.m_nPosY = 0;
            this.sceneId = 0;
            this.GpsId = 0;
        }

        public void UpInfoDate(navigation data)
        {
            this.m_nPosX = data.m_nPosX;
            this.m_nPosY = data.m_nPosY;
            this.sceneId = data.sceneId;
            this.GpsId = data.GpsId;
        }
    }
}
