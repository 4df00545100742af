using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 装备强化: the equipment window queues it and sends it to the server (16016) as equipment
    /// position, UUID, kind of strengthening and auto purchase flag.
    /// </summary>
    public class IntensifyEquipLogicCommand : BaseComandData
    {
        public short equipPosition;     //装备位置
        public string equipUUID;        //装备UUID
        public byte confirm;            //已确认
        public byte intensifyType;      //IntensifyType
        public byte autoPurchaseFlag;   //材料不足时自动购买(1)

        public IntensifyEquipLogicCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_IntensifyEquip; }
    }
}
