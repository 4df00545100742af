/*
 * Holds a title label, two value labels and an icon sprite for one tips row.
 */
using UnityEngine;

public class ItemTipsCellTemp : MonoBehaviour{                 
            public UILabel title;              //攻击
            public UILabel addValue;           //+12
            public UILabel addValue1;//加成  
            public UISprite icon;             //加成符号
}
