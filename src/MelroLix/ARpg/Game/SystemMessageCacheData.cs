/*
 * Holds one pending message with its position, channel, time text and always flag, so that
 * SystemMessageManager can carry it through a window-open callback and replay it later.
 */
namespace MelroLix.ARpg.Game
{
    public class SystemMessageCacheData
    {
        public bool always;
        public byte iChannel;
        public byte iPos;
        public string message;
        public string sTime;

        public SystemMessageCacheData(string message, byte iPos, byte iChannel, string sTime, bool always = false)
        {
            this.message = message;
            this.iPos = iPos;
            this.iChannel = iChannel;
            this.sTime = sTime;
            this.always = always;
        }
    }
}
