/*
 * Holds one title label and a child UITable for a tips entry.
 */
using UnityEngine;

public class ItemTipsAttributeTemp : MonoBehaviour{                 
            public UILabel title;              //钢铁戒指
            public UITable childTable;        //钢铁戒指的扩展模板
}
