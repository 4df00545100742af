using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Widgets of a skill tip in the skill window.
    /// </summary>
    public class SkillTipsTemplate : MonoBehaviour
    {
        /// <summary>
        /// Wired in the inspector on the prefab; renaming a field loses its serialized reference.
        /// </summary>
        public UISprite skillIcon;
        public UISprite skillMask;          //未学习遮罩
        public UILabel skillName;
        public UILabel skillLevel;
        public UILabel skillDistance;
        public UILabel skillUse;            //消耗
        public GameObject skillUseObj;
        public UILabel skillCooling;
        public UILabel skillDes;
        public UILabel levelUp;             //升级条件
        public UILabel levelUpdes;
        public GameObject fenGeiXian;       //分割线
    }
}
