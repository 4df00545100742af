/*
 * Numbers the four mail views, from list (0) to contact (3).
 */
namespace MelroLix.ARpg.Game
{
    public enum MAIL
    {
        MailList = 0,
        Read = 1,
        Write = 2,
        Contact = 3,
    }
}
