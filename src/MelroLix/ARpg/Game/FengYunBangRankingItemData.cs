using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One row of the FengYunBang ranking window: rank, name and battle capacity.
    /// </summary>
    public class FengYunBangRankingItemData : MonoBehaviour
    {
        public UILabel rankingLbl;
        public UILabel nameLbl;
        public UILabel battleCapacityLbl;
    }
}
