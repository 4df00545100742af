using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Other fire (异火) replies (UIAnOtherFireLogic consumes them). The fire records
    /// (BFire_ItemInfo, BFireInitAttribut, BFirePlayAttribut) declare no fields, so a list of them
    /// is only its count.
    /// </summary>
    public class NetAnOtherFireBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //异火背包
            71002,
            //吞噬结果
            71007,
            //一键吞噬
            71009,
            //当前异火属性
            71010,
            //异火格子变化
            71014,
            //成长路线
            71015,
            //异火初始信息
            71021};
        }

        //异火背包: a count of fire items
        public void Recevie71002()
        {
            Command_FirePackItem cmd = new Command_FirePackItem();
            cmd.cmd = 71002;
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                cmd.fireItems.Add(new BFire_ItemInfo());
            }
            RegisterCommand(cmd);
        }

        //吞噬结果: 0 success
        public void Recevie71007()
        {
            Command_DevourFireBack cmd = new Command_DevourFireBack();
            cmd.cmd = 71007;
            cmd.m_Result = this.ReadInt();
            RegisterCommand(cmd);
        }

        //一键吞噬: no fields
        public void Recevie71009()
        {
            Command_OneKeyDevourBack cmd = new Command_OneKeyDevourBack();
            cmd.cmd = 71009;
            RegisterCommand(cmd);
        }

        //当前异火属性
        public void Recevie71010()
        {
            Command_FirePlayAttribut cmd = new Command_FirePlayAttribut();
            cmd.cmd = 71010;
            cmd.fireAttr = new BFirePlayAttribut();
            RegisterCommand(cmd);
        }

        //异火格子变化: cell, fire id, count
        public void Recevie71014()
        {
            Command_UpdateFireItem cmd = new Command_UpdateFireItem();
            cmd.cmd = 71014;
            cmd.firePos = this.ReadInt();
            cmd.fireId = this.ReadInt();
            cmd.fireNum = this.ReadInt();
            RegisterCommand(cmd);
        }

        //成长路线: 0 success
        public void Recevie71015()
        {
            Command_FireGrowUpLine cmd = new Command_FireGrowUpLine();
            cmd.cmd = 71015;
            cmd.m_Result = this.ReadInt();
            RegisterCommand(cmd);
        }

        //异火初始信息: current fire type, then a count of fire attributes
        public void Recevie71021()
        {
            Command_FireInitAttribut cmd = new Command_FireInitAttribut();
            cmd.cmd = 71021;
            cmd.curFireType = this.ReadInt();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                cmd.attrList.Add(new BFireInitAttribut());
            }
            RegisterCommand(cmd);
        }
    }
}
