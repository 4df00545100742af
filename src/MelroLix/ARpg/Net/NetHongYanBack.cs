using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Beauty (红颜) replies (UIHongYanNetLogic consumes them as Command_xuanShangData).
    /// </summary>
    public class NetHongYanBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //红颜信息
            69101};
        }

        //红颜信息: al[0] the beauties (id, star, level, exp each), then al[1] free count, al[2]
        //cooldown in ms, al[3] sound flag, al[4] money count, al[5] daily money limit
        public void Recevie69101()
        {
            Command_xuanShangData cmd = new Command_xuanShangData();
            cmd.cmd = 69101;
            List<HongYanServerInfo> list = new List<HongYanServerInfo>();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                HongYanServerInfo info = new HongYanServerInfo();
                info.id = this.ReadInt();
                info.starLv = this.ReadInt();
                info.lv = this.ReadInt();
                info.exp = this.ReadInt();
                list.Add(info);
            }
            cmd.al.Add(list);
            cmd.al.Add(this.ReadInt());
            cmd.al.Add(this.ReadInt());
            cmd.al.Add(this.ReadInt());
            cmd.al.Add(this.ReadInt());
            cmd.al.Add(this.ReadInt());
            RegisterCommand(cmd);
        }
    }
}
