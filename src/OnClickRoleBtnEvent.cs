using UnityEngine;

/// <summary>
/// Marks a system icon of the role window with the system it opens.
/// </summary>
public class OnClickRoleBtnEvent : MonoBehaviour
{
    public enum ClickButtonType
    {
        ZUOQI = 1,      //坐骑
        ZHUANGBEI = 2,  //装备
        HAOYOU = 3,     //好友
        DOUHUN = 4,     //斗魂
        YIHUO = 5,      //异火
        DOUYI = 6,      //斗翼
        JINENG = 7,     //技能
        JIAZU = 8,      //家族
        BEIBAO = 9,     //背包
        RENWU = 10,     //任务
        JIEHUN = 11,    //结婚
        RICHANG = 12,   //称号
        NAJIE = 13,     //纳戒
        LIANDAN = 14,   //红颜
    }

    public int ButtonType;
}
