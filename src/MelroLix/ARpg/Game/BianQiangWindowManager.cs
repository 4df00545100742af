using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The "get stronger" window: lists the activities the server reports, and can open on the
    /// page of ways to gain experience.
    /// </summary>
    public class BianQiangWindowManager : BaseUIWindowManager
    {
        private static BianQiangWindowManager instance;

        /// <summary>
        /// The activities as the server last sent them, in its order.
        /// </summary>
        private List<ActivityTempVo> activityTempList = new List<ActivityTempVo>();

        /// <summary>
        /// True when the window is to open on the experience page.
        /// </summary>
        private bool showAtExp;

        public static BianQiangWindowManager GetInstance()
        {
            if (instance == null)
            {
                instance = new BianQiangWindowManager();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/BianqiangWindow";
            FullScreen = true;
        }

        public void ClearActivityTempList()
        {
            activityTempList.Clear();
        }

        public void AddActivityTempList(ActivityTempVo vo)
        {
            if (vo != null)
            {
                activityTempList.Add(vo);
            }
        }

        /// <summary>
        /// The next open shows the experience page.
        /// </summary>
        public void ShowAtExp()
        {
            showAtExp = true;
        }

        public override void Close()
        {
            base.Close();
            showAtExp = false;
        }
    }
}
