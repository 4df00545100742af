using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A mount reply (NetMountBack): the fields its message carries, for UIMountNetLogic.
    /// </summary>
    public class Command_Mount_Back : CommandSys
    {
        public MountInfo info;
        public int playerId;
        public int zuoqiId;
        public byte state;
        public int result;
        public int tempId;
        public int blessingValue;
        public List<int> huanhuaList = new List<int>();
        public List<MountAttr> huanhuaAttrList = new List<MountAttr>();
    }
}
