/*
 * An empty command that asks to leave the world boss scene; only its command type tells it apart.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Leaves the world boss scene.
    /// </summary>
    public class Send_LeaveWorldBoss : BaseComandData
    {
        public Send_LeaveWorldBoss()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_WorldBoss_LeaveWorldBoss; }
    }
}
