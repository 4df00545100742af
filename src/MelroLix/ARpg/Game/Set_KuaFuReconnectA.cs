using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Reconnect to the cross-server battle: UIKuaFuNetLogic hears it and lets KuaFuWindowManager
    /// check whether a reconnect is needed.
    /// </summary>
    public class Set_KuaFuReconnectA : BaseComandData
    {
        public Set_KuaFuReconnectA()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_KuaFu_ReConnect; }
    }
}
