using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Panel of the equipment inheritance (传承) tab: the giving equipment on the left, the
    /// receiving one on the right, the cost and the refine properties and cores carried over.
    /// The panel in use is reachable through GetIns.
    /// </summary>
    public class EquipChuangChengData : MonoBehaviour
    {
        private static EquipChuangChengData instance;

        public GameObject leftArrowObj;             //选择左侧装备提示
        public GameObject rightArrowObj;            //选择右侧装备提示
        public GameObject firstEquipBtnObj;
        public UISprite firstEquipIconSp;
        public UISprite firstEquipQualitySp;
        public UILabel firstEquipNameLbl;
        public GameObject firstEffectObj;
        public GameObject secondEquipBtnObj;
        public UISprite secondEquipIconSp;
        public UISprite secondEquipQualitySp;
        public UILabel secondEquipNameLbl;
        public GameObject secondEffectObj;
        public GameObject chuangChengBtnObj;        //传承按钮
        public GameObject chongzhiBtn;              //重置按钮
        public UILabel consumeGoldCoinsLbl;         //消耗金币
        public UILabel equipAdditionLbl;            //强化等级
        public GameObject listParentObj;            //传承属性列表
        public List<UILabel> jingLianPropertyList;  //精炼属性
        public List<GameObject> moheList;           //魔核
        public GameObject chuanChengLeftEffect;
        public GameObject chuanChengMiddleEffect;
        public GameObject chuanChengRightEffect;

        public bool isFillFirst;
        public bool isFillSecond;
        public bool isSelectFirst;
        public bool isSelectSecond;
        public short firstEquipPos;
        public int firstEquipModeId;
        public string firstEquipUUID;
        public short secondEquipPos;
        public int secondEquipModeId;
        public string secondEquipUUID;
        public short lastClickEquipPos;             //最后点击的装备
        public int consumeCoinsCount;               //传承消耗的金币

        /// <summary>
        /// Null before any panel wakes and after the current one is destroyed; callers must check.
        /// </summary>
        public static EquipChuangChengData GetIns()
        {
            return instance;
        }

        void Awake()
        {
            // The most recently woken panel wins; an older live one is no longer reachable here.
            instance = this;
        }

        void OnDestroy()
        {
            // Clear only when still registered, so destroying an older panel leaves a newer one
            // reachable.
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
