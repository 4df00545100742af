using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// An application that was accepted (type 1) or refused (2), with the player (Recevie32023).
    /// </summary>
    public class Command_JiaZuVerifyMember_32023 : CommandSys
    {
        public int type;
        public JiaZuMemberInfo memberInfo = new JiaZuMemberInfo();
    }
}
