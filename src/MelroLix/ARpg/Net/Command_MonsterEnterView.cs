/*
 * Carries a monster's SpiritInfo for message 11203, plus escort and playerName, which the handler
 * reads after the SpiritInfo fields; Data starts as a pooled object taken at construction.
 */
using MelroLix.ARpg.GameInfo;
namespace MelroLix.ARpg.Net
{
    public class Command_MonsterEnterView : CommandSys
    {
        public byte escort;
        public string playerName;
        /// <summary>
        /// monster信息
        /// </summary>
        private SpiritInfo m_iSpiritInfo = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
        public SpiritInfo Data
        {
            get { return m_iSpiritInfo; }
            set { m_iSpiritInfo = value; }
        }

    }
}
