using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The escort event log: the lines the server last sent, shown when the log opens.
    /// </summary>
    public class YunBiaoEventWindowManager : BaseUIWindowManager
    {
        private static YunBiaoEventWindowManager instance;

        public List<string> eventList = new List<string>();

        public static YunBiaoEventWindowManager GetInstance()
        {
            if (instance == null)
            {
                instance = new YunBiaoEventWindowManager();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/YunbiaoEventWindow";
        }

        /// <summary>
        /// Opens the log, or just shows it again when it is already open.
        /// </summary>
        public void OpenEventUI()
        {
            Open();
        }
    }
}
