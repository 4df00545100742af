namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Stall (摆摊) replies (UIBaiTanNetLogic consumes them). The stall records (BaiTan*Info) declare
    /// no fields, so those messages carry nothing the client reads beyond their code.
    /// </summary>
    public class NetBaiTanBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            (int)ProtoIndexDown.ServerBaiTanInfoBack,
            (int)ProtoIndexDown.ServerOtherBaiTanListBack,
            (int)ProtoIndexDown.ServerBaiTanReset,
            (int)ProtoIndexDown.SendSearchBackBaiTanInfo,
            (int)ProtoIndexDown.SendShopBackBaiTanInfo,
            (int)ProtoIndexDown.SendShopSoldBaiTanInfo,
            (int)ProtoIndexDown.SendShopAddInfoBaiTan,
            (int)ProtoIndexDown.SendShopServerRemoveBaiTanID};
        }

        //摊位列表
        public void Recevie100004()
        {
            Command_100004 cmd = new Command_100004();
            cmd.cmd = 100004;
            RegisterCommand(cmd);
        }

        //其他玩家摊位
        public void Recevie100006()
        {
            Command_100006 cmd = new Command_100006();
            cmd.cmd = 100006;
            RegisterCommand(cmd);
        }

        //摊位重置
        public void Recevie100010()
        {
            CommandSys cmd = new CommandSys();
            cmd.cmd = 100010;
            RegisterCommand(cmd);
        }

        //搜索摊位
        public void Recevie100018()
        {
            Command_100018 cmd = new Command_100018();
            cmd.cmd = 100018;
            RegisterCommand(cmd);
        }

        //摊位喊话
        public void Recevie100024()
        {
            Command_100024 cmd = new Command_100024();
            cmd.cmd = 100024;
            RegisterCommand(cmd);
        }

        //物品售出
        public void Recevie100027()
        {
            Command_100027 cmd = new Command_100027();
            cmd.cmd = 100027;
            RegisterCommand(cmd);
        }

        //物品上架
        public void Recevie100029()
        {
            Command_100029 cmd = new Command_100029();
            cmd.cmd = 100029;
            RegisterCommand(cmd);
        }

        //物品下架: the id of the good
        public void Recevie100038()
        {
            Command_100038 cmd = new Command_100038();
            cmd.cmd = 100038;
            cmd.removeID = this.ReadInt();
            RegisterCommand(cmd);
        }
    }
}
