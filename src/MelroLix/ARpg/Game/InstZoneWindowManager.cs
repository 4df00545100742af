/*
 * A lazily created singleton window manager whose VInit and Open only defer to
 * BaseUIWindowManager, so it sets no window name, depth or type of its own; GetInst is private, so
 * only this class reaches the instance.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    public class InstZoneWindowManager : BaseUIWindowManager
    {
        private static InstZoneWindowManager Instance;

        #region 工具
        private static InstZoneWindowManager GetInst()
        {
            if (Instance == null)
            {
                Instance = new InstZoneWindowManager();
            }
            return Instance;
        }
        public override void VInit()
        {
            base.VInit();
        }
        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }
        #endregion

    }

}
