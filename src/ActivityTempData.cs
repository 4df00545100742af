using System.Collections.Generic;

/// <summary>
/// What the server told about the daily activities and the instances: the activities by id, the
/// instance groups by zid and the profit of the last instance run.
/// </summary>
public class ActivityTempData
{
    private static ActivityTempData instance;

    public Dictionary<int, ActivityTempVo> activityList;

    private Dictionary<int, InstanceTempVo> instanceList = new Dictionary<int, InstanceTempVo>();
    private InstanceTempGiftVo instanceGiftVo = new InstanceTempGiftVo();

    public static ActivityTempData GetInstance()
    {
        if (instance == null)
        {
            instance = new ActivityTempData();
        }
        return instance;
    }

    public void setMsgActivityVo(ActivityTempVo vo)
    {
        if (activityList == null)
        {
            activityList = new Dictionary<int, ActivityTempVo>();
        }
        activityList[vo.id] = vo;
    }

    /// <summary>
    /// The activity of this id, or null when the server has not sent it.
    /// </summary>
    public ActivityTempVo getMsgActivityVo(int id)
    {
        ActivityTempVo vo = null;
        if (activityList != null)
        {
            activityList.TryGetValue(id, out vo);
        }
        return vo;
    }

    public void ClearInstanceList()
    {
        instanceList.Clear();
    }

    public void setMsgInstanceVo(InstanceTempVo vo)
    {
        instanceList[vo.zid] = vo;
    }

    /// <summary>
    /// The instance group of this zid, or null when the server has not sent it.
    /// </summary>
    public InstanceTempVo getMsgInstanceVo(int zid)
    {
        InstanceTempVo vo = null;
        instanceList.TryGetValue(zid, out vo);
        return vo;
    }

    /// <summary>
    /// Stores the progress of one instance in its group; a group not yet known is left alone.
    /// </summary>
    public void upDataMsgInstanceVo(int zid, InstanceBestVo vo)
    {
        InstanceTempVo groupVo = getMsgInstanceVo(zid);
        if (groupVo != null && vo != null)
        {
            groupVo.fbList[vo.id] = vo;
        }
    }

    /// <summary>
    /// Whether any instance group holds this instance as completed.
    /// </summary>
    public bool getInstProgress(int instanceId)
    {
        foreach (InstanceTempVo vo in instanceList.Values)
        {
            InstanceBestVo best;
            if (vo.fbList.TryGetValue(instanceId, out best) && best.complete)
            {
                return true;
            }
        }
        return false;
    }

    public void setMsgInstanceGiftVo(InstanceTempGiftVo vo)
    {
        instanceGiftVo = vo;
    }

    public InstanceTempGiftVo getMsgInstanceGiftVo()
    {
        return instanceGiftVo;
    }
}
