/*
 * One tip message by id, with localized and plain text.
 */
namespace MelroLix.ARpg.GameInfo
{
    public class TipMsgContent
    {
        public string valueI18N;//多国语言
        public string value;
        public int id;
    }
}
