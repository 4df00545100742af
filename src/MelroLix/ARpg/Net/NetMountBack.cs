using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Mount replies (UIMountNetLogic consumes them). The ids 67000-67006 are chosen here, as the
    /// first commit names no mount message: an unused range, replies even, requests odd.
    /// </summary>
    public class NetMountBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //坐骑信息
            67000,
            //骑乘状态
            67002,
            //培养进阶结果
            67004,
            //幻化列表
            67006};
        }

        //坐骑信息: mount id, model id, blessing, the attack, defence, hp and mp culture counts, then
        //the attribute count and each attribute's key and value
        public void Recevie67000()
        {
            Command_Mount_Back cmd = new Command_Mount_Back();
            cmd.cmd = 67000;
            MountInfo info = new MountInfo();
            info.mountId = this.ReadInt();
            info.modelId = this.ReadInt();
            info.blessVelue = this.ReadInt();
            info.attackCultureNum = this.ReadInt();
            info.defenceCultureNum = this.ReadInt();
            info.hpCultureNum = this.ReadInt();
            info.mpCultureNum = this.ReadInt();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                MountAttr attr = new MountAttr();
                attr.attrKey = this.ReadInt();
                attr.value = this.ReadInt();
                info.attrList.Add(attr);
            }
            cmd.info = info;
            RegisterCommand(cmd);
        }

        //骑乘状态: player id, mount id, state (1 rides, else gets off)
        public void Recevie67002()
        {
            Command_Mount_Back cmd = new Command_Mount_Back();
            cmd.cmd = 67002;
            cmd.playerId = this.ReadInt();
            cmd.zuoqiId = this.ReadInt();
            cmd.state = this.ReadByte();
            RegisterCommand(cmd);
        }

        //培养进阶结果: type (0 culture, 1 advance, as sent), result, the advanced mount id, blessing
        public void Recevie67004()
        {
            Command_Mount_Back cmd = new Command_Mount_Back();
            cmd.cmd = 67004;
            cmd.state = this.ReadByte();
            cmd.result = this.ReadInt();
            cmd.tempId = this.ReadInt();
            cmd.blessingValue = this.ReadInt();
            RegisterCommand(cmd);
        }

        //幻化列表: the count and the mount ids, then the attribute count and each key and value
        public void Recevie67006()
        {
            Command_Mount_Back cmd = new Command_Mount_Back();
            cmd.cmd = 67006;
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                cmd.huanhuaList.Add(this.ReadInt());
            }
            count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                MountAttr attr = new MountAttr();
                attr.attrKey = this.ReadInt();
                attr.value = this.ReadInt();
                cmd.huanhuaAttrList.Add(attr);
            }
            RegisterCommand(cmd);
        }
    }
}
