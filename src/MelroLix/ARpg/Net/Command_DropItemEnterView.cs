/*
 * Holds a dropped item entering view (message 11205): index, goods type, model, owner and a short
 * tile position, all read into the public fields.
 */
using MelroLix.ARpg.GameInfo;
namespace MelroLix.ARpg.Net
{
    public class Command_DropItemEnterView : CommandSys
    {
        public int indexId;
        public int goodsType;
        public int modelId;
        public int ownerId;
        public short posx;
        public short posy;

        /// <summary>
        /// item信息
        /// </summary>
        private SpiritInfo m_iSpiritInfo = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
        /// <summary>
        /// The 11205 handler fills only the public fields above and leaves this pooled SpiritInfo
        /// as it was taken.
        /// </summary>
        public SpiritInfo Data
        {
            get { return m_iSpiritInfo; }
            set { m_iSpiritInfo = value; }
        }

    }
}
