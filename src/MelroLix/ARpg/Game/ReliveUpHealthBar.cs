using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A pawn came back to life and gets its health bar again. HealthWindowManager listens for it
    /// under 0x2d.
    /// </summary>
    public class ReliveUpHealthBar : BaseComandData
    {
        public Pawn p;

        public ReliveUpHealthBar()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return 0x2d; }
    }
}
