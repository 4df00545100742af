namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Mail replies (UIMailNetLogic consumes them).
    /// </summary>
    public class NetMailBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //删除邮件
            80011,
            //邮件状态
            80012,
            //发送邮件
            80014};
        }

        //删除邮件: no fields
        public void Recevie80011()
        {
            CommandSys cmd = new CommandSys();
            cmd.cmd = 80011;
            RegisterCommand(cmd);
        }

        //邮件状态: mail id, read, goods taken
        public void Recevie80012()
        {
            Command_Mail_RSP_Back cmd = new Command_Mail_RSP_Back();
            cmd.cmd = 80012;
            cmd.mailId = this.ReadInt();
            cmd.isRead = this.ReadBool();
            cmd.isExtract = this.ReadBool();
            RegisterCommand(cmd);
        }

        //发送邮件: no fields
        public void Recevie80014()
        {
            CommandSys cmd = new CommandSys();
            cmd.cmd = 80014;
            RegisterCommand(cmd);
        }
    }
}
