using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 进入场景：服务器给出的场景（地图）编号。Made under eCmdType_EnterScene, it goes to the listener
    /// of eCmdType_EnterLandBattle (GameMode.EnterLandBattle).
    /// </summary>
    public class EnterSceneCommand : BaseComandData
    {
        public int nSceneID;

        public EnterSceneCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterLandBattle; }
    }
}
