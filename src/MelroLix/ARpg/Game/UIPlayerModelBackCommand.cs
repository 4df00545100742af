using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A player model for the UI has loaded; identity tells whose (1 the attacker, 2 the defender
    /// in the Feng Yun ranking).
    /// </summary>
    public class UIPlayerModelBackCommand : BaseComandData
    {
        public int identity;

        public UIPlayerModelBackCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_UIPlayerModelBack; }
    }
}
