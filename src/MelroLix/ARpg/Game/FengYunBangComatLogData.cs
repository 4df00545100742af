using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One combat log row of the FengYunBang window.
    /// </summary>
    public class FengYunBangComatLogData : MonoBehaviour
    {
        public UILabel desLbl;
        public UILabel rankingLbl;
        public GameObject successFlagObj;
        public GameObject failedFlagObj;
        public GameObject upArrowObj;
        public GameObject downArrowObj;
    }
}
