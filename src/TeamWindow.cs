using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The team window: one slot per team member (teamMemberArr), filled from TeamManager's member
/// list; empty slots are hidden.
/// </summary>
public class TeamWindow : UIWindow
{
    private TeamWindowData data;

    public override void Init(Window dat)
    {
        data = (TeamWindowData)dat;
        base.Init();
    }

    public override void Open(bool byuser)
    {
        base.Open(byuser);
        setDataInfo();
    }

    /// <summary>
    /// Fills the member slots, the leader first.
    /// </summary>
    public void setDataInfo()
    {
        if (data == null)
        {
            return;
        }
        List<PlayerInfo> members = new List<PlayerInfo>(TeamManager.teamMemberList.Values);
        members.Sort((a, b) => b.m_playerIsTeamLeader.CompareTo(a.m_playerIsTeamLeader));
        for (int i = 0; i < data.teamMemberArr.Length; i++)
        {
            GameObject slot = data.teamMemberArr[i];
            if (i >= members.Count)
            {
                slot.SetActive(false);
                continue;
            }
            slot.SetActive(true);
            slot.name = members[i].m_playerID.ToString();
            UILabel label = slot.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = string.Format("{0}{1} Lv.{2}", members[i].m_playerIsTeamLeader ? "[ffdc73]" : "[b0f5ff]", members[i].m_playerName, members[i].m_playerLevel);
            }
        }
    }

    public void setMemberListInfo()
    {
        setDataInfo();
    }

    /// <summary>
    /// Back from a list page to the team's own page.
    /// </summary>
    public void backToTeamPanel()
    {
        setDataInfo();
    }

    public void delTeamMember(int id)
    {
        setDataInfo();
    }

    public void setLeaderBack(int teamLeaderId, string teamLeaderName)
    {
        setDataInfo();
    }

    public void updateTeamMberState(PlayerInfo info)
    {
        setDataInfo();
    }

    public override void Clean()
    {
        base.Clean();
        data = null;
    }
}
