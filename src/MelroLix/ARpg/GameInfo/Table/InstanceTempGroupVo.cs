using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// A sub-group of a dungeon group: its position in the group, its name, the dungeon ids it
    /// holds and the id of the owning group.
    /// </summary>
    public class InstanceTempGroupVo
    {
        public int id;
        public string name;
        public List<int> list = new List<int>();
        public int cgId;
    }
}
