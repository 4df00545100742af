/*
 * Holds only fields: the NGUI widgets of one family list row, plus the id of the family it shows
 * and an open flag cached beside them.
 */
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One row of the family list.
    /// </summary>
    public class JiaZuItemInfo : MonoBehaviour
    {
        public GameObject showObj;
        public GameObject hideObj;
        public UILabel rankingLbl;
        public UILabel jiaZuNameLbl;
        public UILabel shaikhNameLbl;
        public UILabel levelLbl;
        public UILabel memberCountLbl;
        public GameObject joinJiaZuBtnObj;      //申请加入

        public int cachedJiaZuId;
        public bool isOpen;
    }
}
