using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A tab button of the FengYunBang ranking window: the ranking it shows.
    /// </summary>
    public class FengYunBangRankingBtnData : MonoBehaviour
    {
        public RANKING_CHILD_TAB tab;
    }
}
