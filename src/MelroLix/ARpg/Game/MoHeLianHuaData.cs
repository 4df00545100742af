using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Panel of the magic core smelting (魔核炼化) tab: the chosen core, what smelting gives and
    /// what upgrading costs.
    /// </summary>
    public class MoHeLianHuaData : MonoBehaviour
    {
        public GameObject targetMoHeObj;                    //选中的魔核 EquipItemData
        public UILabel currentHaoJingLbl;                   //拥有的浩晶
        public GameObject lianHuaBtnObj;
        public UILabel lianHua_will_receive_moNengLbl;
        public UILabel lianHua_will_receive_haoJingLbl;
        public UILabel lianHuaConsumeGoldCoinsLbl;
        public GameObject shengJiBtnObj;
        public UILabel shengJiConsumeMoNengLbl;
        public UILabel shengJiConsumeHaoJingLbl;
        public UILabel shengjiConsumeGoldCoinsLbl;
    }
}
