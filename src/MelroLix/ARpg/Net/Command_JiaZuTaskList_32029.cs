using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The family tasks, how many are done and when they refresh (Recevie32029).
    /// </summary>
    public class Command_JiaZuTaskList_32029 : CommandSys
    {
        public long refreshMS;
        public int completedCount;
        public List<JiaZuTaskInfo> taskList = new List<JiaZuTaskInfo>();
    }
}
