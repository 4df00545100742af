/*
 * Backpack window references: item table, page selectors, drag area, lotSelect and the toMoHe,
 * toBaitan, toShop and shell buttons.
 */
using UnityEngine;

public class NBackPackWindowData:Window
{
    public UITable itemTable;
    public GameObject[] pageSelect;
    public GameObject drag;
    public GameObject lotSelect;
    public GameObject toMoHeBtn;
    public GameObject toBaitanBtn;
    public GameObject toShopBtn;
    public GameObject shellBtn;

	


}
