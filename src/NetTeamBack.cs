/*
 * Handles team messages: each id in RegistMsg has a Recevie method of the same number that reads
 * its fields in a fixed order. These methods update TeamManager's static member, nearby-player and
 * nearby-team tables, the main window, the map window and the team voice channel directly, and
 * register no commands. Membership changes keep three stores in step: the static teamMemberList
 * keyed by player id, TeamManager's teamMemberId collection, and the main window's team display.
 * Disbanding and the local player leaving both empty all of them, while another member leaving
 * removes only that member. Invitations are deduplicated per sender through three TeamManager
 * lists, one per invitation type.
 */
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

public class NetTeamBack : MelroLix.ARpg.Net.TNetBack
{

    public NetTeamBack()
    {
    }

    #region// 转发消息ID

    /// <summary>
    /// 消息转发(固定)
    /// </summary>
    /// <returns></returns>
    public override int[] RegistMsg()
    {
        // Each id matches a Recevie method of the same number below; 68010 and 68036 sit out of
        // numeric order.
        int[] regCmd = { 68001, 68003, 68004, 68005, 68011, 68012, 68014, 68017, 68023, 68033, 68034, 68010, 68036 };
        return regCmd;
    }

    #endregion
    #region// 接收返回消息
    /// <summary>
    /// 解散队伍
    /// </summary>
    public void Recevie68001()
    {
        // Disbanding reads no payload. It drops the team voice channel and name colours, empties
        // both member stores, calls delTeamMember with 0 and clears the main window's team, then
        // the map window's team members if that window is open.
        ChatVoiceManager.GetInst().RemoveVoiceChannel(ChatChannelType.Team);
        TeamManager.ClearAllTeamNameColor();

        TeamManager.teamMemberList.Clear();
        TeamManager.GetInstance().teamMemberId.Clear();
        TeamManager.GetInstance().delTeamMember(0);
        SystemMessageManager.GetInst().Msg(StringUtil.GetText("你所在队伍已经解散了"), false, false);
        MainWindowManager.GetInstance().clearTeamMber();

        if (MapWindowManager.GetInstance().IsOpen)
        {
            MapWindowManager.GetInstance().ClearTeamMember(true, -1);
        }
    }

    public void Recevie68003()
    {
        PlayerInfo player = new PlayerInfo();

        // The field order must match the sender exactly. Shape is a comma-separated string whose
        // first three parts must parse as integers for head, dress and pants, e.g. "12,34,56";
        // fewer parts or non-numbers make the index or Int32.Parse throw.
        player.m_playerID = this.ReadInt();
        player.m_playerOccupationID = this.ReadByte();
        player.m_playerRegionID = this.ReadInt();
        player.m_playerName = this.ReadString();
        player.m_playerLevel = this.ReadShort();
        player.m_playerStatus = this.ReadByte();
        player.m_playerPortrait = this.ReadByte();
        player.m_playerIsTeamLeader = (this.ReadByte()) == 1;
        player.m_playerAtMapID = this.ReadInt();
        player.m_playerPosX = this.ReadShort();
        player.m_playerPosY = this.ReadShort();
        player.m_playerBloodMax = this.ReadFloat();
        player.m_playerBloodCurrent = this.ReadFloat();
        player.m_playerMagicdMax = this.ReadFloat();
        player.m_playerMagicCurrent = this.ReadFloat();
        player.m_playerFactionName = this.ReadString();
        string shape = this.ReadString();
        player.m_playerShape = shape;
        string[] paths = shape.Split(',');
        player.m_playerHead = System.Int32.Parse(paths[0]);
        player.m_playerDress = System.Int32.Parse(paths[1]);
        player.m_playerPants = System.Int32.Parse(paths[2]);
        player.m_playerWeapon = this.ReadInt();
        player.m_playerWing = this.ReadInt();

        // Upserts by player id, so a repeated join message replaces the stored record instead of
        // throwing.
        if (TeamManager.teamMemberList.ContainsKey(player.m_playerID))
        {
            TeamManager.teamMemberList[player.m_playerID] = player;
        }
        else
        {
            TeamManager.teamMemberList.Add(player.m_playerID, player);
        }
        TeamManager.GetInstance().SetTeamNameColor(player.m_playerID);

        TeamManager.GetInstance().backToTeamPanel();
        SystemMessageManager.GetInst().Msg(player.m_playerName + StringUtil.GetText("进入队伍！"), false, false);
        MainWindowManager.GetInstance().addTeamMber(player);

        // The invite sound plays only when the joining player is the local player, and only once
        // player data exists.
        if (PlayerGameInfo.GetInst().Data != null && player.m_playerID == PlayerGameInfo.GetInst().Data.IndexID)//播放声音
        {
            TeamManager.GetInstance().PlaySoundInvite();
        }

        // The team voice channel is joined when the arriving record is flagged as leader.
        if (player.m_playerIsTeamLeader)
        {
            ChatVoiceManager.GetInst().AddVoiceChannel(ChatChannelType.Team);
        }
    }

    /// <summary>
    /// 离开队伍
    /// </summary>
    public void Recevie68004()
    {
        // Unknown ids, or ids mapped to null, are ignored entirely.
        int playerID = this.ReadInt();

        if (TeamManager.teamMemberList.ContainsKey(playerID))
        {
            PlayerInfo player = TeamManager.teamMemberList[playerID];
            if (player != null)
            {
                // With no local pawn neither store changes, though the map window below is still
                // updated.
                if (ActorsManager.Instance.SelfPawn != null)
                {
                    // If the leaver is the local player the whole team is torn down as in
                    // disbanding, minus the chat message; otherwise only that member is removed
                    // and the remaining name colours are rechecked.
                    if (playerID == ActorsManager.Instance.SelfPawn.ActorId)
                    {
                        //清除语音频道
                        ChatVoiceManager.GetInst().RemoveVoiceChannel(ChatChannelType.Team);

                        //清除队伍信息
                        TeamManager.ClearAllTeamNameColor();
                        TeamManager.teamMemberList.Clear();
                        TeamManager.GetInstance().teamMemberId.Clear();
                        TeamManager.GetInstance().delTeamMember(0);
                        MainWindowManager.GetInstance().clearTeamMber();
                    }
                    else
                    {
                        TeamManager.ClearTeamNameColorFromIndex(playerID);
                        TeamManager.teamMemberList.Remove(playerID);
                        TeamManager.GetInstance().teamMemberId.Remove(playerID);
                        SystemMessageManager.GetInst().Msg(player.m_playerName + StringUtil.GetText("离开了队伍！"), false, false);
                        MainWindowManager.GetInstance().delTeamMber(player);
                        TeamManager.GetInstance().delTeamMember(playerID);
                        TeamManager.CheckTeamAndClearNameColor();
                    }
                }

                if (MapWindowManager.GetInstance().IsOpen)
                {
                    MapWindowManager.GetInstance().ClearTeamMember(false, playerID);
                }
            }
        }
    }

    /// <summary>
    /// 他人组队信息
    /// </summary>
    public void Recevie68005()
    {
        // The type picks the prompt: 1 asks to join the sender's team, 0 asks to team up together,
        // and 2 reports the sender applying to join this player's team.
        byte type = this.ReadByte();//邀请类型
        int fromPlayerId = this.ReadInt();//邀请发送者
        string playerName = this.ReadString();//邀请发送者名字

        short level = this.ReadShort();
        string str = null;

        // Types 1 and 0 are ignored while already in a team. Each type keeps its own list of
        // senders already prompted, so a second invite from the same sender shows no new dialog.
        if (type == 1)
        {
            if (TeamManager.isInteam)
                return;
            if (TeamManager.GetInstance().inOtherTeam.IndexOf(fromPlayerId) >= 0)
            {
                return;
            }
            str = string.Format(StringUtil.GetText("玩家{0}邀请你加入队伍，是否同意？"), playerName);
            ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("队伍消息"), str, TeamManager.GetInstance().agreeInvite, null, fromPlayerId);
            TeamManager.GetInstance().inOtherTeam.Add(fromPlayerId);
        }

        if (type == 0)
        {
            if (TeamManager.isInteam)
                return;
            if (TeamManager.GetInstance().andTeam.IndexOf(fromPlayerId) >= 0)
            {
                return;
            }
            str = string.Format(StringUtil.GetText("玩家{0}邀请你一起组队，是否同意？"), playerName);
            ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("队伍消息"), str, TeamManager.GetInstance().agreeInvite, null, fromPlayerId);
            TeamManager.GetInstance().andTeam.Add(fromPlayerId);

        }
        if (type == 2)//2玩家邀请别人入队伍
        {
            if (TeamManager.GetInstance().inMyTeam.IndexOf(fromPlayerId) >= 0)
            {
                return;
            }
            str = string.Format(StringUtil.GetText("玩家{0}申请加入队伍，是否同意？"), playerName);
            // Type 2 answers through applyResult rather than agreeInvite, with the sender id
            // passed as the dialog's data.
            ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("队伍消息"), str, TeamManager.GetInstance().applyResult, null, fromPlayerId);
            TeamManager.GetInstance().inMyTeam.Add(fromPlayerId);
        }

        // Reached for any type not returned early, including values other than 0, 1 and 2, which
        // show no dialog but still play the sound.
        TeamManager.GetInstance().PlaySoundInvite();
    }

    /// <summary>
    /// 队伍成员等级变化
    /// </summary>
    public void Recevie68011()
    {
        // A temporary record just carries the read values. Only level, map and position are copied
        // into an existing member, and for unknown ids the values are read and dropped.
        PlayerInfo member = new PlayerInfo();
        member.m_playerID = this.ReadInt();
        member.m_playerLevel = this.ReadShort();
        member.m_playerAtMapID = this.ReadInt();
        member.m_playerPosX = this.ReadShort();
        member.m_playerPosY = this.ReadShort();
        if (TeamManager.teamMemberList.ContainsKey(member.m_playerID))
        {
            PlayerInfo mem = TeamManager.teamMemberList[member.m_playerID];
            mem.m_playerLevel = member.m_playerLevel;
            mem.m_playerAtMapID = member.m_playerAtMapID;
            mem.m_playerPosX = member.m_playerPosX;
            mem.m_playerPosY = member.m_playerPosY;
        }
    }

    /// <summary>
    /// 队伍队长变更
    /// </summary>
    public void Recevie68012()
    {
        int playerID = this.ReadInt();
        // Iterates a copy of the values, clearing every leader flag and setting the matching
        // member's. Example: with leader A and new id B, only B ends flagged; an id not in the
        // table leaves nobody flagged and skips the message and icon updates.
        System.Collections.Generic.List<PlayerInfo> mems = new System.Collections.Generic.List<PlayerInfo>(TeamManager.teamMemberList.Values);
        for (int i = 0; i < mems.Count; i++)
        {
            PlayerInfo mem = mems[i];
            if (mem.m_playerIsTeamLeader)
            {
                mem.m_playerIsTeamLeader = false;
            }

            if (mem.m_playerID == playerID)
            {
                mem.m_playerIsTeamLeader = true;
                SystemMessageManager.GetInst().Msg(mem.m_playerName + StringUtil.GetText("成为队长"), false, false);
                TeamManager.GetInstance().setLeaderBack(playerID, mem.m_playerName);
                MainWindowManager.GetInstance().setLeaderIcon(mem);
            }
        }

        // The team voice channel is dropped and rejoined after every leader change, even when no
        // member matched.
        ChatVoiceManager.GetInst().RemoveVoiceChannel(ChatChannelType.Team);
        ChatVoiceManager.GetInst().AddVoiceChannel(ChatChannelType.Team);
    }

    /// <summary>
    /// 找组队基本
    /// </summary>
    public void Recevie68014()
    {

        // Existing ids are skipped, so the first record stored for a player stays; setDataInfo
        // runs once after the whole list.
        int listNum = this.ReadInt();
        for (int i = 0; i < listNum; i++)
        {
            NearPlayerInfo info = new NearPlayerInfo();
            info.m_playerID = this.ReadInt();
            info.m_playerOccupationID = this.ReadByte();
            info.m_playerRegionID = this.ReadInt();
            info.m_playerName = this.ReadString();
            info.m_playerLevel = this.ReadShort();
            info.m_playerIsTeamLeader = (this.ReadByte()) == 1;
            info.m_playerFactionName = this.ReadString();
            if (TeamManager.nearPlayerInfoList.ContainsKey(info.m_playerID)) continue;
            TeamManager.nearPlayerInfoList.Add(info.m_playerID, info);
        }
        TeamManager.GetInstance().setDataInfo();
    }

    /// <summary>
    /// 找组队信息同步
    /// </summary>
    public void Recevie68010()
    {
        // Removes one player from the nearby-player table; absent ids are ignored.
        int playerID = this.ReadInt();
        if (TeamManager.nearPlayerInfoList.ContainsKey(playerID))
        {
            TeamManager.nearPlayerInfoList.Remove(playerID);
        }
    }

    /// <summary>
    /// 找队伍
    /// </summary>
    public void Recevie68017()
    {

        // Unlike the player list, nearby teams are keyed by leader id and overwritten, so the
        // latest record wins.
        int listNum = this.ReadInt();
        for (int i = 0; i < listNum; i++)
        {
            NearTeamInfo info = new NearTeamInfo();
            info.m_teamLeaderID = this.ReadInt();
            info.m_teamLeaderName = this.ReadString();
            info.m_teamLeaderLevel = this.ReadShort();
            info.m_teamLeaderOcc = this.ReadShort();
            info.m_teamName = this.ReadString();
            info.m_memberCount = this.ReadInt();

            if (TeamManager.nearTeamInfoList.ContainsKey(info.m_teamLeaderID))
            {
                TeamManager.nearTeamInfoList[info.m_teamLeaderID] = info;
            }
            else
            {
                TeamManager.nearTeamInfoList.Add(info.m_teamLeaderID, info);
            }
        }
        TeamManager.GetInstance().setDataInfo();
    }

    /// <summary>
    /// 队伍成员血量、魔法值同步
    /// </summary>
    public void Recevie68023()
    {
        // Health and magic values go only to the main window; teamMemberList keeps its old values.
        PlayerInfo player = new PlayerInfo();
        player.m_playerID = this.ReadInt();
        player.m_playerBloodMax = this.ReadFloat();
        player.m_playerBloodCurrent = this.ReadFloat();
        player.m_playerMagicdMax = this.ReadFloat();
        player.m_playerMagicCurrent = this.ReadFloat();
        MainWindowManager.GetInstance().updateblood(player);
    }

    /// <summary>
    /// 队伍成员同步位置
    /// </summary>
    public void Recevie68033()
    {
        // With the map open, a member on a different map from the current one is cleared from it,
        // and one on the same map is placed; positions here are ints, not the shorts used in 68003
        // and 68011.
        if (MapWindowManager.GetInstance().IsOpen)
        {
            PlayerInfo player = new PlayerInfo();
            player.m_playerID = this.ReadInt();
            player.m_playerName = this.ReadString();
            player.m_playerAtMapID = this.ReadInt();
            player.m_playerPosX = this.ReadInt();
            player.m_playerPosY = this.ReadInt();

            if (player.m_playerAtMapID != TableManager.curMap.mID)
            {
                MapWindowManager.GetInstance().ClearTeamMember(false, player.m_playerID);
            }
            else
            {
                MapWindowManager.GetInstance().InitTeamMember(player);
            }
        }
        else
        {
            // The same five values are read and discarded so the reads are identical whichever
            // branch runs.
            this.ReadInt();
            this.ReadString();
            this.ReadInt();
            this.ReadInt();
            this.ReadInt();
        }
    }

    /// <summary>
    /// 队伍成员状态变更
    /// </summary>
    public void Recevie68034()
    {
        // Only id and status are read; the same temporary record goes to both the main window and
        // TeamManager.
        PlayerInfo player = new PlayerInfo();
        player.m_playerID = this.ReadInt();
        player.m_playerStatus = this.ReadByte();
        MainWindowManager.GetInstance().updataTeamMberState(player);
        TeamManager.GetInstance().updateTeamMberState(player);
    }

    /// <summary>
    /// 开启自动匹配队伍指引
    /// </summary>
    public void Recevie68036()
    {
        // Reads no payload.
        TeamManager.GetInstance().NeedShowInviteGuide = true;
    }

    #endregion
}

/// <summary>
/// 队伍协议返回
/// </summary>
public class Command_TeamBack : MelroLix.ARpg.Net.CommandSys
{
    public System.Collections.ArrayList dataList = new System.Collections.ArrayList();
}
