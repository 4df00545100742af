/*
 * Plain entry data for the dash state: a skill table row and two tile coordinates, with no
 * behavior of its own.
 */
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 冲撞状态的进入数据：技能与服务器给出的落点格子。
    /// </summary>
    public class DashStateData : IEngineStateDataPtr
    {
        public Table_SkillContent sk;
        public int posx;
        public int posz;
    }
}
