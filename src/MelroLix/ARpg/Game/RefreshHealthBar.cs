using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Carries a new current HP (data.IndexID and data.CurrHP) to the health bar of that actor.
    /// HealthWindowManager listens for it under 0x2c.
    /// </summary>
    public class RefreshHealthBar : BaseComandData
    {
        public SpiritInfo data;

        public RefreshHealthBar()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return 0x2c; }
    }
}
