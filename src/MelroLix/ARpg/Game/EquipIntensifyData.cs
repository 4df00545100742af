using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Panel of the strengthen (强化) tab: the equipment in the middle and the common and soul
    /// strengthening parts. The panel in use is reachable through GetIns.
    /// </summary>
    public class EquipIntensifyData : MonoBehaviour
    {
        private static EquipIntensifyData instance;

        public GameObject centerInfoObj;        //EquipIntensifyCenterInfoData
        public GameObject commonIntensifyObj;   //普通强化 EquipIntensifyItemData
        public GameObject soulIntensifyObj;     //灵魂强化 EquipIntensifyItemData
        public GameObject normalIntensifyEffect;
        public GameObject soulIntensifyEffect;

        public static EquipIntensifyData GetIns()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
