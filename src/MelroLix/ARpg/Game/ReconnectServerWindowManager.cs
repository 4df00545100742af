using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The notice shown while the connection to the server is being restored, and again when the
    /// attempts have run out.
    /// </summary>
    public class ReconnectServerWindowManager : BaseUIWindowManager
    {
        private static ReconnectServerWindowManager instance;

        public static ReconnectServerWindowManager GetInst()
        {
            if (instance == null)
            {
                instance = new ReconnectServerWindowManager();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/ReconnectWindow";
            CanShowFullScreen = true;
            ShowWaitAnim = false;
        }

        /// <summary>
        /// Shows that a reconnection is under way.
        /// </summary>
        public void ShowReconnection(object parameter)
        {
            Open(null, parameter);
        }

        /// <summary>
        /// Shows that the reconnection failed, so the player can try again.
        /// </summary>
        public void ShowAgain(object parameter)
        {
            Open(null, parameter);
        }

        public void HideWindow()
        {
            Close();
        }
    }
}
