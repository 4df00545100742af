using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A scene transport request: by a transport point (m_sIndex, the transport type) or, with
    /// useItem, by a transport item (rightMouseFly, isAutoPurchase buys the item when none is
    /// left), to m_sMapId at m_sPosX, m_sPosY. The land battle net logic sends it, listening on
    /// eCmdType_LandBattleTransSceneResp.
    /// </summary>
    public class OnTransScene : BaseComandData
    {
        public string m_sIndex;
        public short m_sMapId;
        public short m_sPosX;
        public short m_sPosY;
        public byte type;
        public bool useItem;
        public bool rightMouseFly;
        public bool isAutoPurchase;

        public OnTransScene()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_LandBattleTransSceneResp; }
    }
}
