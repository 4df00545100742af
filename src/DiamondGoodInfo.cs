/*
 * One diamond purchase offer parsed from the charge table, with price, diamond amounts and display
 * flags.
 */
using UnityEngine;

public class DiamondGoodInfo
{
    public int index = 0;
    public bool isShowFirstSign = false;
    public bool isRecommendation = false;

    public int count = 0;
    public int firstPresentDiamondCount = 0;
    public int presentDiamondCount = 0;
    public float price = 0;
}
