using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One row of the family member list: the member's widgets, the folding part with its two
    /// pages of function buttons (JiaZuBntType) and the member it shows.
    /// </summary>
    public class JiaZuMemberItemInfo : MonoBehaviour
    {
        public GameObject showObj;              //常显部分
        public GameObject hideObj;              //展开部分
        public UISprite occupationSpt;
        public UILabel roleNameLbl;
        public UILabel roleLevelLbl;
        public UILabel combatPawerLbl;
        public UILabel jobLbl;                  //职位
        public UILabel contributionLbl;         //贡献
        public UITable btnArea1Table;           //功能按钮1
        public UITable btnArea2Table;           //功能按钮2
        public List<GameObject> btnListObj;     //按JiaZuBntType排列

        public int cachedRoleId;
        public string cachedRoleName;
        public bool isOpen;
        public bool isShowBtnArea1 = true;
        public bool isShowBtnArea2;
    }
}
