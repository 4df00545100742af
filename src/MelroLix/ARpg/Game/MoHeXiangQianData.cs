using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Panel of the magic core inset (魔核镶嵌) tab as the equipment window manager fills it: the
    /// equipment, its inset holes and the cores in the bag.
    /// </summary>
    public class MoHeXiangQianData : MonoBehaviour
    {
        public GameObject targetEquipObj;               //EquipItemData
        public List<GameObject> xiangQianKongList;      //镶嵌孔 EquipItemData
        public GameObject moheListParentObj;            //背包魔核列表
        public GameObject moheTemplate;                 //魔核模板
    }
}
