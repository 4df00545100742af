/*
 * Carries a mechanism's SpiritInfo for message 27000; NetViewBack fills a separate pooled
 * SpiritInfo and swaps it in through the Data setter, replacing the one taken at construction.
 */
using MelroLix.ARpg.GameInfo;
namespace MelroLix.ARpg.Net
{
    //机关-进入视野
    public class Command_MechainmEnterView : CommandSys
    {
        /// <summary>
        /// 机关信息
        /// </summary>
        private SpiritInfo m_iSpiritInfo = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
        public SpiritInfo Data {
            get { return m_iSpiritInfo; }
            set { m_iSpiritInfo = value; }
        }
                
    }
}
