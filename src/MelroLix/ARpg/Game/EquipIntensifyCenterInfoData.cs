using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The equipment shown in the middle of the strengthen tab with its properties.
    /// </summary>
    public class EquipIntensifyCenterInfoData : MonoBehaviour
    {
        public GameObject centerBtnObj;
        public UISprite equipIconSpt;
        public UISprite equipQualitySpt;
        public UILabel equipNameLbl;
        public UILabel equipIntensifyLevelLbl;
        public GameObject propertyParentObj;    //属性行，每行一个 Label
    }
}
