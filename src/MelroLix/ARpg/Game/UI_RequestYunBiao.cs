using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// An escort request: type is a YUN_BIAO_REQUEST_TYPE; types 5 and 6 send huoZhanId, type 6
    /// also the lock flag of every cargo slot.
    /// </summary>
    public class UI_RequestYunBiao : BaseComandData
    {
        /// <summary>
        /// One cargo slot of the refresh request: locked (1) or not (0).
        /// </summary>
        public class CargoLockInfo
        {
            public int index;
            public byte lockSt;
        }

        public int type;
        public int huoZhanId;
        public List<CargoLockInfo> cargoInfoList = new List<CargoLockInfo>();

        public UI_RequestYunBiao()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_Request_YunBiaoInfo; }

        public void AddToCargoList(int index, byte lockSt)
        {
            CargoLockInfo info = new CargoLockInfo();
            info.index = index;
            info.lockSt = lockSt;
            cargoInfoList.Add(info);
        }
    }
}
