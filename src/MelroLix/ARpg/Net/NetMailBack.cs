using MelroLix.ARpg.GameInfo;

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
            //邮件列表
            80010,
            //删除邮件
            80011,
            //邮件状态
            80012,
            //发送邮件
            80014};
        }

        //邮件列表: a guess, as no reply of the first commit carries the mails (80010, beside the
        //mail replies 80011-80014): the count, then each mail's id, sender, title, content, read,
        //goods taken and its goods (count, then item id and amount each). It replaces the list.
        public void Recevie80010()
        {
            PlayerGameInfo.GetInst().emailDic.Clear();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                MailInfo mail = new MailInfo();
                mail.mailId = this.ReadInt();
                mail.senderName = this.ReadString();
                mail.mailName = this.ReadString();
                mail.content = this.ReadString();
                mail.isRead = this.ReadBool();
                mail.isExtract = this.ReadBool();
                int goodsCount = this.ReadInt();
                for (int j = 0; j < goodsCount; j++)
                {
                    mail.goodsIdList.Add(this.ReadInt());
                    mail.goodsCountList.Add(this.ReadInt());
                }
                PlayerGameInfo.GetInst().emailDic[mail.mailId] = mail;
            }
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
