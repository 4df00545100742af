/*
 * Carries a skill object entering view (message 11206): index, owner, short position and model id
 * go into the public fields.
 */
using MelroLix.ARpg.GameInfo;
namespace MelroLix.ARpg.Net
{
    public class Command_SkillEnterView : CommandSys
    {
        public int index;
        public int ownerid;
        public short x;
        public short y;
        public int modeid;

        /// <summary>
        /// item信息
        /// </summary>
        private SpiritInfo m_iSpiritInfo = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
        /// <summary>
        /// The 11206 handler never writes this pooled SpiritInfo.
        /// </summary>
        public SpiritInfo Data
        {
            get { return m_iSpiritInfo; }
            set { m_iSpiritInfo = value; }
        }
    }
}
