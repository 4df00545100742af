using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One row of the ranking list: rank medal or number, name, title and value, and the row's
    /// fold-out with the properties, private chat and copy-name buttons.
    /// </summary>
    public class RankingItemData : MonoBehaviour
    {
        public UISprite rankingIdSpt;
        public UILabel rankingIdLbl;
        public UILabel playerNameLbl;
        public UILabel designationLbl;
        public UILabel valueLbl;
        public GameObject childObj;
        public GameObject childOpenObj;
        public GameObject propertiesBtnObj;
        public GameObject privateChatBtnObj;
        public GameObject copyNameBtnObj;
    }
}
