/*
 * Holds the scene references and cached numbers of the refine tab, with a static pointer to the
 * panel that is live. Two groups of fields mirror each other: one for common refining and one for
 * diamond refining. Each group has a button, a stone icon and quality, a count label, gold and
 * diamond labels, and an auto purchase toggle. The panel registers itself in Awake and unregisters
 * in OnDestroy, so GetIns returns null before any panel wakes and after it is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Panel of the refine (精炼) tab: the equipment, its refine properties and the common and
    /// diamond refining with their costs. The panel in use is reachable through GetIns.
    /// </summary>
    public class EquipJingLianData : MonoBehaviour
    {
        /// <summary>
        /// The panel that woke last, or null when no panel is registered.
        /// </summary>
        private static EquipJingLianData instance;

        public UILabel equipNameLbl;
        public UISprite equipIconSpt;
        public UISprite equipQualitySpt;
        public UILabel equipAdditionLbl;
        public GameObject bigEquipIconBtnObj;
        public GameObject propertyParentObj;            //属性表
        public List<GameObject> additionProObjList;     //精炼属性行

        public GameObject normalJingLianBtnObj;         //普通精炼
        public GameObject normalRefineStoneObj;
        public UISprite normalStoneIconSpt;
        public UISprite normalStoneQuality;
        public UILabel normalCountLbl;
        public UILabel normalJingLianGoldCoinLbl;
        public UILabel normalJingLianDiamondLbl;
        public UIToggle autoCommonPurchaseToggle;

        public GameObject diamondJingLianBtnObj;        //钻石精炼
        public GameObject diamondRefineStoneObj;
        public UISprite diamondStoneIconSpt;
        public UISprite diamondStoneQuality;
        public UILabel diamondCountLbl;
        public UILabel diamondJingLianGoldCoinLbl;
        public UILabel diamondJingLianDiamondLbl;
        public UIToggle autoDiamondPurchaseToggle;

        public GameObject normalJLEffect;
        public GameObject diamondJLEffect;
        public GameObject successEffect;

        /// <summary>
        /// The equipment being refined, identified by its slot and its UUID.
        /// </summary>
        public short equipPos;
        public string equipUUID;
        public int consumeCount;                        //精炼石消耗
        public int MyNormalJLStoneCount;                //拥有的普通精炼石
        public int myDiamondJLStoneCount;               //拥有的钻石精炼石
        public int cacheCommonJLConsume;
        public int cacheDiamondJLConsume;
        public int cacheAutoCommonJLMoneyConsume;
        public int cacheAutoCommonJLDiamondConsume;
        public int cacheAutoDiamindJLMoneyConsume;
        public int cacheAutoDiamondJlDiamondConsume;
        public int normalCatchDiamondCount;
        public int platinaCatchDiamondCount;
        public int diamondCatchDiamondCount;

        /// <summary>
        /// These two delegates are null until other code assigns them, and calling one before then
        /// throws.
        /// </summary>
        public Func<int> GetPlayerAllGold;
        public Func<int> GetPlayerAllDiamond;

        /// <summary>
        /// False when no toggle is wired, so a missing toggle means no auto purchase for common
        /// refining.
        /// </summary>
        public bool autoCommonPurchaseFlag
        {
            get { return autoCommonPurchaseToggle != null && autoCommonPurchaseToggle.value; }
        }

        /// <summary>
        /// The same rule holds for the diamond refining toggle.
        /// </summary>
        public bool autoDiamondPurchaseFlag
        {
            get { return autoDiamondPurchaseToggle != null && autoDiamondPurchaseToggle.value; }
        }

        public static EquipJingLianData GetIns()
        {
            return instance;
        }

        /// <summary>
        /// When a second panel wakes, it replaces the first as the one GetIns returns.
        /// </summary>
        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            // This check stops an older panel that is being destroyed from clearing a newer panel
            // that has already registered.
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
