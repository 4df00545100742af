/*
 * A controller with no behaviour of its own beyond BaseController.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 远程控制器：服务器同步的角色（其他玩家、NPC、怪物、采集物……），
    /// 移动与技能都由网络消息直接驱动角色，这里只记录对应关系。
    /// </summary>
    public class RemoteController : BaseController
    {
        public RemoteController()
        {
        }
    }
}
