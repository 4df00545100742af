/*
 * Holds a private voice that is waiting for its recipient's id lookup.
 */
namespace MelroLix.ARpg.Game
{
    public class ChatVoicePrivateInfo
    {
        public ChatVoiceInfo voice;

        public string name;

        public int sendId;
    }
}
