namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Result bytes of server replies, and the main window button of the current area.
    /// </summary>
    public class GameConst
    {
        /// <summary>
        /// Main window function button (MainWindowBtnType index) shown in an area.
        /// </summary>
        public enum CurArea
        {
            FIELD_FIGHT = (int)MainWindowBtnType.BTN_QUITFIELDFIGHT, //野外争夺
        }

        public const byte Failed = 0;
        public const byte Success = 1;
    }
}
