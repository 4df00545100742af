using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panel of the magic core inset tab as the equipment window fills it: the selected equipment,
/// its six inset slots, the cores in the bag and the operation panel of a slot.
/// </summary>
public class MoHeData : MonoBehaviour
{
    public GameObject selectedEquip;                //选中的装备 EquipItemData
    public List<InsetItemData> insetList;           //镶嵌孔
    public UITable backPackInsetTable;              //背包中的魔核
    public UILabel emptyInsetNoticy;                //没有魔核的提示
    public GameObject leftArrowButton;
    public GameObject rightArrowButton;
    public UITable moNengList;                      //魔能
    public GameObject insetSelectedPanel;           //孔的操作面板
    public GameObject insetSelectedPanelBackground;
    public GameObject operationPanel;
    public GameObject selectInsetTipsLabel;         //“请从包中选择魔核”
    public GameObject levelUpButton;
    public GameObject smeltButton;
    public GameObject demountButton;
    public UILabel levelUpCostGoldLabel;
    public UILabel levelUpCostMoNengLabel;
    public UISprite levelUpCostMoNengIcon;
}
