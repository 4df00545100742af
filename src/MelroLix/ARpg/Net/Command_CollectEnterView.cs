/*
 * Carries the SpiritInfo of a collectable entering view (message 11207); the field takes a pooled
 * SpiritInfo from ScriptsPoolManager when the command is built, so the handler writes straight
 * into Data.
 */
using MelroLix.ARpg.GameInfo;
namespace MelroLix.ARpg.Net
{
    public class Command_CollectEnterView : CommandSys
    {
        /// <summary>
        /// 采集物信息
        /// </summary>
        private SpiritInfo m_iSpiritInfo = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
        public SpiritInfo Data
        {
            get { return m_iSpiritInfo; }
            set { m_iSpiritInfo = value; }
        }

    }
}
