using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The seven-day gift: its window, the state of each day (sevenPackSever) and the prize of
    /// each day (sevenPackConfigure). surplusTime counts the gifts that can be received now; the
    /// reward window shows the gift while ShowInJiangLiWindow.
    /// </summary>
    public class SevenDayPackageManager : BaseUIWindowManager
    {
        /// <summary>
        /// Package type of the reward request 66002 for a seven-day gift; the day follows.
        /// </summary>
        private const byte SEVEN_DAY_PACKAGE = 2;

        private static SevenDayPackageManager instance;

        public static List<SevenPackServerInfo> sevenPackSever = new List<SevenPackServerInfo>();
        public static List<SevenPackageInfo> sevenPackConfigure = new List<SevenPackageInfo>();

        public int surplusTime;
        public int curDay;
        public bool ShowInJiangLiWindow = true;

        private SevenDayPackageWindowData data;
        private SevenDayPackageWindow window;

        public static SevenDayPackageManager GetInstance()
        {
            if (instance == null)
            {
                instance = new SevenDayPackageManager();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/SevenDayPackageWindow";
        }

        public void OpenSevenDay()
        {
            Open();
        }

        public override void Close()
        {
            RemoveWindowFromList(window);
            // The window cleans up while its data still holds the model roots; closing empties
            // the data.
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            base.Close();
            data = null;
        }

        /// <summary>
        /// Asks for the gift of a day.
        /// </summary>
        public void SendGetPack(byte day)
        {
            JiangLiWindowManager.GetInstance().searchPackage(SEVEN_DAY_PACKAGE, day);
        }

        /// <summary>
        /// A received day: the open window takes off its star.
        /// </summary>
        public void SetRecevieInfo(byte day)
        {
            if (window != null)
            {
                window.SetRecevieInfo(day);
            }
        }

        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj && window == null)
            {
                data = UIObject.AddAndCreateConnection<SevenDayPackageWindowData>(m_aObj);
                tm = data;
                window = new SevenDayPackageWindow();
                window.Init(data);
                AddWindowToList(window);
            }
        }
    }
}
