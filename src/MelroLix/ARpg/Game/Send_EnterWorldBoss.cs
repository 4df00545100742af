/*
 * An empty command that asks to enter the world boss scene; only its command type tells it apart.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Enters the world boss scene.
    /// </summary>
    public class Send_EnterWorldBoss : BaseComandData
    {
        public Send_EnterWorldBoss()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_WorldBoss_EnterWorldBoss; }
    }
}
