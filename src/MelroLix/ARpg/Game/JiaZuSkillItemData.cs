using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One family skill cell with the skill it shows.
    /// </summary>
    public class JiaZuSkillItemData : MonoBehaviour
    {
        public UISprite iconSpt;
        public UISprite qualitySpt;
        public UILabel nameLbl;
        public UILabel levelLbl;
        public GameObject selectObj;

        public int cachedGroup;
        public int cachedSkillId;
        public int cachedLevel;
    }
}
