namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 一封邮件，存于 PlayerGameInfo.emailDic
    /// </summary>
    public class MailInfo
    {
        public bool isRead;
    }
}
