namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Stall (摆摊) replies (UIBaiTanNetLogic consumes them). The client code gives no stall request
    /// ids; those BaiTanWindowManage sends are chosen next to their replies: 100003 the list page
    /// (100004), 100005 a stall (100006), 100007 start or stop selling (100006), 100026 a purchase
    /// (100027), 100028 a good put up (100029).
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

        //摊位列表: page, pages, count, then per stall its owner's role id and its name
        public void Recevie100004()
        {
            Command_100004 cmd = new Command_100004();
            cmd.cmd = 100004;
            cmd.info.page = this.ReadShort();
            cmd.info.maxPage = this.ReadShort();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                BaiTanOneTanWeiInfo row = new BaiTanOneTanWeiInfo();
                row.roleId = this.ReadInt();
                row.name = this.ReadString();
                cmd.info.list.Add(row);
            }
            RegisterCommand(cmd);
        }

        //其他玩家摊位 (or the own one): owner, name, selling, count, then each good as in 100029
        public void Recevie100006()
        {
            Command_100006 cmd = new Command_100006();
            cmd.cmd = 100006;
            cmd.info.roleId = this.ReadInt();
            cmd.info.name = this.ReadString();
            cmd.info.isSelling = this.ReadBool();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                BaiTanShellBaseInfo good = new BaiTanShellBaseInfo();
                ReadGood(good);
                cmd.info.goods.Add(good);
            }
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

        //物品售出: the good as in 100029, with the count left
        public void Recevie100027()
        {
            Command_100027 cmd = new Command_100027();
            cmd.cmd = 100027;
            ReadGood(cmd.info);
            RegisterCommand(cmd);
        }

        //物品上架: slot, item, count, money type, price
        public void Recevie100029()
        {
            Command_100029 cmd = new Command_100029();
            cmd.cmd = 100029;
            ReadGood(cmd.info);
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

        private void ReadGood(BaiTanShellBaseInfo good)
        {
            good.pos = this.ReadInt();
            good.itemId = this.ReadInt();
            good.num = this.ReadInt();
            good.moneyType = this.ReadByte();
            good.price = this.ReadInt();
        }
    }
}
