using System;
using UnityEngine;

/// <summary>
/// Widgets of the equipment tip: the tip of the chosen equipment and the one it is compared with,
/// and the templates of the attribute rows.
/// </summary>
public class EquipTipsWindowData : Window
{
    /// <summary>
    /// One equipment tip; modelID and itemPos remember the equipment it shows.
    /// </summary>
    [Serializable]
    public class EquipTipsData
    {
        public GameObject CloseBtn;
        public GameObject TanWeiEquipBuy;
        public GameObject TanWeiEquipLook;
        public UIScrollBar bar;
        public GameObject baseAttributeAdd;
        public UILabel bindable;
        public UITable content;
        public GameObject downBtn;
        public UISprite grade;
        public GameObject hideAttributeAdd;
        public UISprite itemIco;
        public UILabel itemName;
        public GameObject jinglianAttributeAdd;
        public UILabel job;
        public UILabel lv;
        public GameObject moheAttributeAdd;
        public UILabel naiJiu;
        public UILabel part;
        public UILabel price;
        public UITable qiangHuaLVTable;
        public GameObject qianzhuiAttribute;
        public GameObject replaceBtn;
        public UILabel rpDres;
        public UILabel state;
        public GameObject upBtn;
        public GameObject upDisableBtn;
        public GameObject zhanLiGameobj;
        public UIMix zhanliMix;
        public int modelID;
        public int itemPos;
    }

    public GameObject lockScene;
    public GameObject equipTipsWindow;
    public GameObject equipDuibiTipsWindow;
    public EquipTipsData equipTipsData;
    public EquipTipsData equipDuibiTipsData;
    public GameObject baseAttributeModel;
    public GameObject qianzhuiAttributeModel;
    public GameObject jinglianAttributeAddModel;
    public GameObject hideAttributeAddModel;
    public GameObject moheAttributeAddModel;
}
