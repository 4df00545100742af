/*
 * Carries an NPC's SpiritInfo for message 11202; the handler writes only index, model and tile
 * position into the pooled object taken at construction.
 */
using MelroLix.ARpg.GameInfo;
namespace MelroLix.ARpg.Net
{
    public class Command_NPCEnterView : CommandSys
    {
        /// <summary>
        /// npc信息
        /// </summary>
        private SpiritInfo m_iSpiritInfo = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
        public SpiritInfo Data
        {
            get { return m_iSpiritInfo; }
            set { m_iSpiritInfo = value; }
        }

    }
}
