/*
 * Window references: a countdown, five JiangLiPackage groups (each with an icon, its own objects
 * and a tip star), plus shared effect objects, a package array and a summary table.
 */
using UnityEngine;
class JiangLiWindowData : Window
{

    public UILabel countDownTime;
    public GameObject tipStar;
    public JiangLiPackage thirtyDayPack;
    public JiangLiPackage SevenDayPack;
    public JiangLiPackage OnlinePack;
    public JiangLiPackage LevelPack;
    public JiangLiPackage exchangePack;
    public GameObject vaultObjEff;
    public GameObject vaultObj;
    public GameObject[] packageObjs;
    public GameObject effObj;
    public GameObject yapinObj;
    public UITable huiZongTable;

    [System.Serializable]
    public class JiangLiPackage
    {
        public GameObject packIcon;
        public GameObject selfObjs;
        public GameObject tipStar;
    }
}
