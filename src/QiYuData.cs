using System.Collections.Generic;

/// <summary>
/// One entry of an adventure (QiYu) reply. The first entry of a list carries the page's own
/// values (counts, costs, times, success flag); the entries after it are the boxes, cards,
/// friends or received keys of the page, each with the fields that page uses.
/// </summary>
public class QiYuData
{
    /// <summary>
    /// One throw of the ten-times lamp: the copper it gave and whether it was a critical hit.
    /// </summary>
    public class TimesResult
    {
        public int result;
        public bool isBaoji;
    }

    public int id;
    public string name;
    public int zhiYe;
    public int color;
    public int isSucc;
    public int isOpen;
    public int count;
    public int countMax;
    public int keyNum;
    public int morey;
    public int oneMorey;
    public int nowNum;
    public int nowNumF;
    public int maxNum;
    public int maxNumF;
    public int time;
    public string timeString;
    public int showTime;
    public int copper;
    public int addCopper;
    public int cbNum;
    public int canPresent;
    public int canPresentBack;
    public int tenTimesConsume;
    public List<TimesResult> tenTimesResult = new List<TimesResult>();
}
