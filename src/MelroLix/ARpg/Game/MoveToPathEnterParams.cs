using System.Collections.Generic;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 按路径移动的参数：路径点（Node 坐标是格子坐标乘 10）与移动的角色。
    /// </summary>
    public class MoveToPathEnterParams
    {
        public List<Node> nodeList;
        public int aActorId;
    }
}
