/*
 * Defines flag strings that tag a navigation session, and the session itself: target position and
 * map, NPC, task and click ids, each -1 when unset, plus a flag string.
 */
using UnityEngine;
public class NaviFlag
{
    public const string FALG_CLICK_COLLECT = "FALG_CLICK_COLLECT";
    public const string FALG_CLICK_COLLECT_YW = "FALG_CLICK_COLLECT_YW";

    public const string FALG_TASK_COLLECT = "FALG_TASK_COLLECT";
    public const string FLAG_TASK_TANSUO = "FLAG_TANSUO";

    public const string FLAG_GUAJI = "FLAG_GUAJI";
    public const string FLAG_SMALLMAP = "FLAG_SMALLMAP";
    public const string FLAG_GUAJIPICK_ITEM = "FLAG_GUAJIPICK_ITEM";
    public const string FLAG_GUAIJI_BACK = "FLAG_GUAIJI_BACK";
    public const string FLAG_COPY_GUAJI = "FLAG_COPY_GUAJI";
}
public class NaviSession 
{
    public Vector3 aimPosi = Vector3.zero;
    public int aimMapID = -1;

    /// <summary>
    /// The -1 defaults on these ids mark them as unset.
    /// </summary>
    public int npcID = -1;//对话NPC
    public int taskId = -1;//任务id

    public int directId = -1;//是否需要点击对话 :点击ID
    public string flag = string.Empty;

    public NaviSession()
    {
    }

    /// <summary>
    /// Builds a new instance field by field; Vector3 is a struct and strings cannot change, so the
    /// clone shares no mutable state with the source.
    /// </summary>
    public NaviSession Clone()
    {
        NaviSession cloneSession = new NaviSession();
        cloneSession.aimMapID = this.aimMapID;
        cloneSession.aimPosi = this.aimPosi;
        cloneSession.npcID = this.npcID;
        cloneSession.taskId = this.taskId;
        cloneSession.directId = this.directId;
        cloneSession.flag = this.flag;

        return cloneSession;
    }
}
