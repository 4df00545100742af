using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Removes the health bar of the actor with this IndexID. HealthWindowManager listens for it
    /// under 0x2e.
    /// </summary>
    public class RemoverHealthBar : BaseComandData
    {
        public int id;

        public RemoverHealthBar()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return 0x2e; }
    }
}
