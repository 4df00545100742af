using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Wing (斗翼) replies (UIDouYiNetLogic consumes them). The records are read field by field in
    /// the order DouYiWindowManager.cs declares them.
    /// </summary>
    public class NetDouYiBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //修炼信息
            18002,
            //凝羽信息
            18004,
            //穿戴结果
            18006,
            //幻化信息
            18008,
            //玩家斗翼变化
            18010};
        }

        //修炼信息: DouYiXiuLianMsgInfo
        public void Recevie18002()
        {
            Command_18002 cmd = new Command_18002();
            cmd.cmd = 18002;
            cmd.info.isAdd = this.ReadInt();
            cmd.info.isOpen = this.ReadInt();
            cmd.info.lv = this.ReadInt();
            cmd.info.shuLian = this.ReadInt();
            cmd.info.sLong = this.ReadString();
            cmd.info.sNum = this.ReadString();
            RegisterCommand(cmd);
        }

        //凝羽信息: DouYiNingYuMsgInfo
        public void Recevie18004()
        {
            Command_18004 cmd = new Command_18004();
            cmd.cmd = 18004;
            cmd.info.isAdd = this.ReadInt();
            cmd.info.isOpen = this.ReadInt();
            cmd.info.douYiID = this.ReadInt();
            cmd.info.luckNum = this.ReadInt();
            cmd.info.wid = this.ReadInt();
            cmd.info.baoJi = this.ReadInt();
            RegisterCommand(cmd);
        }

        //穿戴结果: result, wing id, model id
        public void Recevie18006()
        {
            Command_18006 cmd = new Command_18006();
            cmd.cmd = 18006;
            cmd.isOk = this.ReadInt();
            cmd.wID = this.ReadInt();
            cmd.mID = this.ReadInt();
            RegisterCommand(cmd);
        }

        //幻化信息: DouYiHuanHuaInfo, each list as a count and its values
        public void Recevie18008()
        {
            Command_18008 cmd = new Command_18008();
            cmd.cmd = 18008;
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                cmd.info.huanHuaList.Add(this.ReadInt());
            }
            count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                cmd.info.showTime.Add(this.ReadLong());
            }
            RegisterCommand(cmd);
        }

        //玩家斗翼变化: player id, wing id
        public void Recevie18010()
        {
            Command_18010 cmd = new Command_18010();
            cmd.cmd = 18010;
            cmd.roleID = this.ReadInt();
            cmd.wID = this.ReadInt();
            RegisterCommand(cmd);
        }
    }
}
