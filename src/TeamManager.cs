/*
 * Manages the team window and the client side of team play, keeping one instance in
 * UIManager.teamManager that GetInstance creates and initialises on first use. Team state lives in
 * static dictionaries, with teamMemberList looked up by player id and read by the membership,
 * leader and name-colour helpers. Most public methods only build a RequestCommand from a numeric
 * code plus arguments and send it through Net.VSendMessage; changeSet, agreeInvite and applyResult
 * also adjust local flags or pending-id lists. Window methods forward to the TeamWindow built in
 * LoadResObjOk, and Close releases the window, icons, effect bundles and the actors
 * deleteActordata removes.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;

public class TeamManager : BaseUIWindowManager
{
	/// <summary>
	/// Created in LoadResObjOk and set back to null in Close, so most forwarding methods below test
	/// it before use.
	/// </summary>
	private TeamWindow teamWindow = null;
	/// <summary>
	/// Attached to the loaded object in LoadResObjOk and dropped in Close.
	/// </summary>
	private TeamWindowData data;
	/// <summary>
	/// 自动同意入队申请
	/// </summary>
	public bool isAutoAgree = false;
	/// <summary>
	/// 是否显示邀请加入队伍引导的提示
	/// </summary>
	public bool _needShowInviteGuide = false;
	
	/// <summary>
	/// 玩家的Ids  黑名单
	/// </summary>
	public List<int> inOtherTeam = new List<int>();
	/// <summary>
	/// 当前忽略中
	/// </summary>
	public List<int> andTeam = new List<int>();
	
	/// <summary>
	/// /申请加入队伍的玩家Ids
	/// </summary>
	public List<int> inMyTeam = new List<int>();
	
	/// <summary>
	/// Values are asset bundle paths that ClearEffIndex unloads on Close; keys are not read in this
	/// class.
	/// </summary>
	public Dictionary<int, string> effIndex = new Dictionary<int, string>();
	/// <summary>
	/// 附近队伍列表信息
	/// </summary>
	public static Dictionary<int, NearTeamInfo> nearTeamInfoList = new Dictionary<int, NearTeamInfo>();
	/// <summary>
	/// 附近玩家列表信息 key为玩家Id
	/// </summary>
	public static Dictionary<int, NearPlayerInfo> nearPlayerInfoList = new Dictionary<int, NearPlayerInfo>();
	/// <summary>
	/// 自己的队伍列表信息
	/// </summary>
	public static Dictionary<int, PlayerInfo> teamMemberList = new Dictionary<int, PlayerInfo>();
	/// <summary>
	/// 当前在线好友的列表信息
	/// </summary>
	public static Dictionary<int, NearPlayerInfo> onLineFriendInfoList = new Dictionary<int, NearPlayerInfo>();
	/// <summary>
	/// 查看队伍其他玩家信息缓存
	/// </summary>
	public static Dictionary<int, PlayerTeamInspectorInfo> playerTeamInspectorInfoList = new Dictionary<int, PlayerTeamInspectorInfo>();
	
	/// <summary>
	/// 是否自动接受邀请
	/// </summary>
	public bool isAutoJoin = true;
	/// <summary>
	/// 队伍成员aipId
	/// </summary>
	public List<int> teamMemberId = new List<int>();
	
	/// <summary>
	/// Lazily creates the single instance and runs VInit straight away, so the window settings are
	/// in place before any caller uses it.
	/// </summary>
	public static TeamManager GetInstance()
	{
		if (UIManager.teamManager == null)
		{
			UIManager.teamManager = new TeamManager();
			UIManager.teamManager.VInit();
		}
		
		return UIManager.teamManager;
	}
	
	/// <summary>
	/// Sets the options the base manager loads with: full screen, the LoadDiKuangWindow flag,
	/// resource path UI/TeamWindow, depth 3 and the TEAM window type.
	/// </summary>
	public override void VInit()
	{
		base.VInit();
		FullScreen = true;
		LoadDiKuangWindow = true;
		strWindowName = "UI/TeamWindow";
		nUIdepth = 3;
		WindowType = UIWindowType.TEAM;
	}
	
	/// <summary>
	/// Runs after the window resource loads; if m_aObj exists it attaches the data and template
	/// components, builds TeamWindow from the data, registers it and moves the object to layer 19.
	/// OnOpenCallBack runs even when m_aObj is null.
	/// </summary>
	protected override void LoadResObjOk( string path, UnityEngine.Object obj, object parameter ,bool isPoolRes)
	{
		base.LoadResObjOk(path, obj, parameter,isPoolRes);
		
		if ( null != m_aObj )
		{
			data = UIObject.AddAndCreateConnection<TeamWindowData>(m_aObj);
			tm = (TeamWindowData)data;
			
			// Every slot in teamMemberArr gets a TeamMember component before TeamWindow.Init reads
			// the data.
			for (int i = 0; i < data.teamMemberArr.Length; i++)
			{
				TeamMember mobanScript = UIObject.AddAndCreateConnection<TeamMember>(data.teamMemberArr[i]);
			}
			// The remaining template objects get their components the same way: one TeamMenuTemp,
			// one TeamMember and three NearTeamTemp.
			TeamMenuTemp dataMenu = UIObject.AddAndCreateConnection<TeamMenuTemp>(data.mobanLooKOther);
			TeamMember dataWanjia = UIObject.AddAndCreateConnection<TeamMember>(data.mobanWanJia);
			NearTeamTemp dataOnLine = UIObject.AddAndCreateConnection<NearTeamTemp>(data.mobanOnLineFriend);
			NearTeamTemp dataNearTeam = UIObject.AddAndCreateConnection<NearTeamTemp>(data.mobanNearTeam);
			NearTeamTemp dataNearP = UIObject.AddAndCreateConnection<NearTeamTemp>(data.mobanNearPlayer);

			teamWindow = new TeamWindow();
			teamWindow.Init((Window)data);
			
			AddWindowToList(teamWindow);
			
			TTools.SetLayer(m_aObj.transform, 19);
		}
		
		OnOpenCallBack();
	}
	
	/// <summary>
	/// Tears down in this order: drop the window from the managed list, unload Team icons and
	/// effect bundles, run base.Close, clear teamMemberId, delete the four actors
	/// deleteActordata(true, 0) removes, and let the main window reposition its team members. The
	/// static teamMemberList is left intact, so membership outlives the window.
	/// </summary>
	public override void Close()
	{
		RemoveWindowFromList(teamWindow);
		IconManager.UnLoadResources(ResourcesReferenceTypeEnum.Team);
		ClearEffIndex();
		base.Close();
		teamMemberId.Clear();
		deleteActordata(true, 0);
		MainWindowManager.GetInstance().teamMemberRepos();
		if (teamWindow != null)
		{
			teamWindow.Clean();
			teamWindow = null;
		}
		data = null;
	}

	
	
	/// <summary>
	/// Unloads every asset bundle path held as a value in effIndex, then empties it; an empty map
	/// does nothing.
	/// </summary>
	private void ClearEffIndex()
	{
		if (effIndex.Count > 0)
		{
			List<string> list = new List<string>(effIndex.Values);
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				ResourceLoad.UnLoadAssetBundle(list[i], null);
			}
			
			effIndex.Clear();
		}
	}
	
	/// <summary>
	/// Deletes actors, passing 4 as the first argument, whose ids start at 99999: with all set, ids
	/// 99999 to 100002 go and posI is ignored; otherwise only 99999 + posI, so posI 2 removes
	/// 100001.
	/// </summary>
	public void deleteActordata(bool all, int posI)
	{
		if (all)
		{
			for (int i = 0; i < 4; i++)
			{
				ActorsManager.Instance.DelActor(4, 99999 + i);
			}
		}
		else
		{
			ActorsManager.Instance.DelActor(4, 99999 + posI);
		}
	}
	
	/// <summary>
	/// True only when the local pawn exists and its ActorId is a key of teamMemberList; with no
	/// self pawn it is false.
	/// </summary>
	public static bool isInteam
    {
      	get
        {
	        HumanPawn selfPawn = ActorsManager.Instance.SelfPawn;
	
	        if (teamMemberList != null && selfPawn != null)
	        {
		        return teamMemberList.ContainsKey(selfPawn.ActorId);
	        }
	        else
	        {
		        return false;
	        }
        }
    }
	
	/// <summary>
	/// Uses the leader's player id as the team id: the first member value flagged
	/// m_playerIsTeamLeader wins, so members {5, 9 as leader} give 9. Returns -1 for an empty team
	/// or one with no leader flagged.
	/// </summary>
	public int GetTeamId()
	{
		if (teamMemberList.Count <= 0)
		{
			return -1;
		}
		
		List<PlayerInfo> list = new List<PlayerInfo>(teamMemberList.Values);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].m_playerIsTeamLeader)
			{
				return list[i].m_playerID;
			}
		}
		
		return -1;
	}
	
	public bool NeedShowInviteGuide
	{
    	get
	    {
    		return _needShowInviteGuide;
	    }

	    // Stores the flag and, whenever the main window is showing, asks it to show the invite
	    // guide; this call is made for false as well as true.
	    set
    	{
	    	_needShowInviteGuide = value;

	    	if (MainWindowManager.GetInstance().IsShow)
	    	{
	    		MainWindowManager.GetInstance().ShowInviteJionTeamGuide();
	    	}
	    }
	}
	
	/// <summary>
	/// Looks the id up as a teamMemberList key; ids outside the team count as non-leaders.
	/// </summary>
	public bool isTeamLeader(int id)
	{
		PlayerInfo player = null;
		if (teamMemberList.TryGetValue(id, out player))
		{
			return player.m_playerIsTeamLeader;
		}
		return false;
	}
	
	public void setData()
	{
		if (null == teamWindow || !IsOpen)
			return;
	}
	
	/// <summary>
	/// Clears the team locally with no request sent: removes the team voice channel, resets name
	/// colours, empties both member collections and the window's entries, and clears the main
	/// window's team display.
	/// </summary>
	public void DuanXianBreakTeam()
	{
		ChatVoiceManager.GetInst().RemoveVoiceChannel(ChatChannelType.Team);
		// Must run before teamMemberList.Clear, because it finds the names to reset by walking
		// that dictionary.
		ClearAllTeamNameColor();
		teamMemberList.Clear();
		teamMemberId.Clear();
		delTeamMember(0);
		MainWindowManager.GetInstance().clearTeamMber();
	}
	
	/// <summary>
	/// createTeam, invite, outTeam, leaveTeam, setLeader, the two nearby requests, applyJoin and
	/// breakTeam each add a command code then their arguments in order and only send; none of them
	/// touches local state.
	/// </summary>
	public void createTeam()
	{
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(68000);
		Net.VSendMessage(Request_Msg);
	}
	
	public void invite(int playerID)
	{
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(68002);
		Request_Msg.add(playerID);
		Net.VSendMessage(Request_Msg);
	}
	
	/// <summary>
	/// data must be a boxed int player id, or the casts throw. The id is removed once from andTeam
	/// and from inOtherTeam whatever the answer; a refusal then returns without telling the server.
	/// </summary>
	public void agreeInvite(bool state , object data)
	{
				
		int index = andTeam.IndexOf((int)data);
		
		if (index >= 0)
		{
			andTeam.RemoveAt(index);	
		}
		
		index = inOtherTeam.IndexOf((int)data);
		
		if (index >= 0)
		{
			inOtherTeam.RemoveAt(index);
		}
		
		if (!state)
		{
			return;
		}
		
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(68006);
		// state is always true by this point, so the byte sent is 1.
		Request_Msg.add((byte)(state ? 1 : 0));
		Request_Msg.add((int)data);
		Net.VSendMessage(Request_Msg);
	}
	
	public void outTeam(int playerID)
	{
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(68007);
		Request_Msg.add(playerID);
		Net.VSendMessage(Request_Msg);
	}
	
	public void leaveTeam()
	{
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(68008);
		Net.VSendMessage(Request_Msg);
	}
	
	public void setLeader(int playerID)
	{
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(68009);
		Request_Msg.add(playerID);
		Net.VSendMessage(Request_Msg);
	}
	
	/// <summary>
	/// numPages is a byte, so only 0 to 255 can be requested.
	/// </summary>
	public void requestNearPlayer(byte numPages)
	{
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(68015);
		Request_Msg.add(numPages);
		Net.VSendMessage(Request_Msg);
		
	}
	
	public void requestNearTeam(byte numPages)
	{
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(68016);
		Request_Msg.add(numPages);
		Net.VSendMessage(Request_Msg);
	}
	
	public void applyJoin(int leaderID)
	{
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(68018);
		Request_Msg.add(leaderID);
		Net.VSendMessage(Request_Msg);
	}
	
	/// <summary>
	/// Unlike agreeInvite, the answer is sent for both accept and refuse, as byte 1 or 0 followed
	/// by the id; data must be a boxed int and is removed once from inMyTeam first.
	/// </summary>
	public void applyResult(bool state, object data)
	{
		int index = inMyTeam.IndexOf((int)data);
		if (index >= 0)
		{
			inMyTeam.RemoveAt(index);
		}
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(68019);
		Request_Msg.add((byte)(state ? 1 : 0));
		Request_Msg.add((int)data);
		Net.VSendMessage(Request_Msg);
	}
	
	public void breakTeam()
	{
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(68021);
		Net.VSendMessage(Request_Msg);
	}
	
	/// <summary>
	/// Sends both settings, then mirrors them locally at once without waiting for a reply. Any
	/// nonzero byte reads as true: (2, 0) sets isAutoJoin true and isAutoAgree false.
	/// </summary>
	public void changeSet(byte autoAgreeInvite, byte autoAgreeApply)
	{
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(68020);
		Request_Msg.add(autoAgreeInvite);
		Request_Msg.add(autoAgreeApply);
		Net.VSendMessage(Request_Msg);
		isAutoAgree = autoAgreeApply == 0 ? false : true;
		isAutoJoin = autoAgreeInvite == 0 ? false : true;
	}
	
	/// <summary>
	/// Sends command 20005 with the player id followed by the type byte.
	/// </summary>
	public void checkPlayerInsperctor(int playerId,byte playerType)
	{
		RequestCommand Request_Msg = new RequestCommand();
		Request_Msg.add(20005);
		Request_Msg.add(playerId);
		Request_Msg.add(playerType);
		Net.VSendMessage(Request_Msg);
	}
	
	/// <summary>
	/// Same test as teamMemberList.ContainsKey(index).
	/// </summary>
	public bool IsInTeamFromIndex(int index)
    {
		if (teamMemberList.ContainsKey(index))
        {
			return true;
		}
		return false;
    }
	
	/// <summary>
	/// Turns off the team name colour for every member's player id; anything that also empties the
	/// team must call this before teamMemberList is cleared.
	/// </summary>
	public static void ClearAllTeamNameColor()
    {
		List<PlayerInfo> list = new List<PlayerInfo>(teamMemberList.Values);
		for (int i = 0; i < list.Count; i++)
		{
			HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(list[i].m_playerID,NameColorTypeEnum.NAME_COLOR_TEAM, false);
		}
		return;
    }
	
	/// <summary>
	/// Acts only when index matches a member's m_playerID and stops at the first match; ids outside
	/// the team are left as they are.
	/// </summary>
	public static void ClearTeamNameColorFromIndex(int index)
    {
		List<PlayerInfo> list = new List<PlayerInfo>(teamMemberList.Values);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].m_playerID == index)
			{
				HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(list[i].m_playerID,NameColorTypeEnum.NAME_COLOR_TEAM, false);
				break;
			}
		}
		return;
    }
	
	/// <summary>
	/// Turns off the local player's team colour only when no other member is in view; while a
	/// teammate is visible the colour stays.
	/// </summary>
	public static void CheckTeamAndClearNameColor()
    {
		if (CheckTeamInEnterView())
		{
			return;
		}
		HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(myID,NameColorTypeEnum.NAME_COLOR_TEAM, false);
		return;
    }
	
	/// <summary>
	/// Same lookup as ClearTeamNameColorFromIndex, but switches the colour on, so non-members are
	/// never coloured.
	/// </summary>
	public static void SetTeamNameColorFromIndex(int index)
    {
		List<PlayerInfo> list = new List<PlayerInfo>(teamMemberList.Values);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].m_playerID == index)
			{
				HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(list[i].m_playerID,NameColorTypeEnum.NAME_COLOR_TEAM, true);
				break;
			}
		}
		return;
    }
	
	/// <summary>
	/// The local player's Data.IndexID, or -1 when the self pawn or its data is missing; isInteam
	/// checks the pawn's ActorId instead.
	/// </summary>
	public static int myID
	{
		get 
		{
			if (ActorsManager.Instance.SelfPawn == null || ActorsManager.Instance.SelfPawn.Data == null)
			{
				return -1;
			}
			return ActorsManager.Instance.SelfPawn.Data.IndexID;
		}
	}
	
	/// <summary>
	/// False outside a team; otherwise true as soon as any member other than myID resolves to an
	/// actor through GetActorById. With members {me, 7, 12} and only 12 loaded, it returns true.
	/// </summary>
	public static bool CheckTeamInEnterView()
    {
		if (!isInteam)
		{
			return false;
		}
		List<PlayerInfo> list = new List<PlayerInfo>(teamMemberList.Values);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].m_playerID == myID)
			{
				continue;
			}
			if (ActorsManager.Instance.GetActorById(list[i].m_playerID) != null)
			{
				return true;
			}
		}
		return false;
    }
	
	/// <summary>
	/// 检查队伍内不包括自己是否有人在视野内
	/// </summary>
	/// <returns>
	/// The team in enter view.
	/// </returns>
	/// <param name='index'>
	/// 如果是组队玩家之间检查是否有队伍成员在视野中，index是目标且不为自己
	/// 如果是自身检测第一次是否有队伍成员在视野中，index是自己
	/// </param>
	public static bool CheckTeamInEnterView(int index)
    {
		// Same scan, but index is skipped too: with members {me, 7, 12}, only 12 loaded and index
		// 12, the result is false.
		if (!isInteam)
		{
			return false;
		}
		List<PlayerInfo> list = new List<PlayerInfo>(teamMemberList.Values);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].m_playerID == myID || list[i].m_playerID == index)
			{
				continue;
			}
			if (ActorsManager.Instance.GetActorById(list[i].m_playerID) != null)
			{
				return true;
			}
		}
		return false;
    }
	
	/// <summary>
	/// For the local player, colours only its own name and only while a teammate is in view; it
	/// never clears. For another id, returns if that actor isn't loaded, otherwise colours both
	/// self and that id, each only if it is a team member.
	/// </summary>
	public void SetTeamNameColor(int indexId)
    {
		if (indexId == myID)
		{
			// 自己
			if (CheckTeamInEnterView())
			{
				HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(indexId,NameColorTypeEnum.NAME_COLOR_TEAM, true);
			}
			return;
		}
		
		if (ActorsManager.Instance.GetActorById(indexId) == null)
		{
			return;
		}
		
		SetTeamNameColorFromIndex(myID);
		SetTeamNameColorFromIndex(indexId);
    }
	
	public void setDataInfo()
	{	
		if (teamWindow != null)
			teamWindow.setDataInfo();
	}
	
	public void setMemberInfo()
	{	
		// Forwards only once LoadOver is set.
		if (LoadOver)
			teamWindow.setMemberListInfo();
	}
	
	public void backToTeamPanel()
	{
		if (teamWindow != null && LoadOver)
			teamWindow.backToTeamPanel();
	}
	
	public void delTeamMember(int id)
	{
		if (teamWindow != null)
			teamWindow.delTeamMember(id);
	}
	
	public void setLeaderBack(int teamLeaderId, string teamLeaderName)
	{
		if (teamWindow != null)
			teamWindow.setLeaderBack(teamLeaderId, teamLeaderName);
	}

	internal void OnCreatePlayerOver()
    {
    }
	/// <summary>
	/// Drops the voice channel and empties teamMemberList only; unlike DuanXianBreakTeam it leaves
	/// name colours, teamMemberId and the window as they are.
	/// </summary>
	public void clear()
	{
		ChatVoiceManager.GetInst().RemoveVoiceChannel(ChatChannelType.Team);
		teamMemberList.Clear();
	}
	
	/// <summary>
	/// Only m_playerStatus is copied into the stored entry, and only for a current member; the
	/// window still receives the full info whenever it is loaded, member or not.
	/// </summary>
	public void updateTeamMberState(PlayerInfo info)
	{
		if (teamMemberList.ContainsKey(info.m_playerID))
		{
			teamMemberList[info.m_playerID].m_playerStatus = info.m_playerStatus;
		}
	    if (teamWindow != null && LoadOver)
			teamWindow.updateTeamMberState(info);
	}

    public void PlaySoundInvite()
    {
        SoundManager.Play(231, WindowSoundSource.MainWindow, true);
    }
}

#region 附近队伍 队伍其他玩家  好友信息

/// <summary>
/// Value type of the static nearTeamInfoList.
/// </summary>
public class NearTeamInfo
{
	public int m_teamLeaderID; // 队长ID
	public string m_teamLeaderName; // 队长姓名
	public int m_teamLeaderLevel; //队长等级
	public short m_teamLeaderOcc; // 队长职业
	public string m_teamName; // 队伍名称
	public int m_memberCount; // 队伍人数
	public string m_teamType; // 队伍类型
    public int m_blueDiamond = 1;//蓝钻状态
    public int m_blueDiamondType = -1;//蓝钻等级
}

 /// <summary>
 /// Value type of nearPlayerInfoList and onLineFriendInfoList.
 /// </summary>
 public class NearPlayerInfo
{
	public int m_playerID;
	public int m_playerOccupationID;
	public int m_playerRegionID;
	public string m_playerName;
	public int m_playerLevel;
	public bool m_playerIsTeamLeader;
	public string m_playerFactionName;
    //显示亲密度称号
    public int mplayerAchievementID;
    //性别，龙族和人族能获取出
    public byte sex;
 }
 
 public class RequestJoinPlayerInfo
{
	public int m_playerID;
	public string m_playerName;
	public int m_playerLevel;
}

/// <summary>
/// Value type of teamMemberList; CompareTo gives its sort order.
/// </summary>
public class PlayerInfo: System.IComparable<PlayerInfo>
{
	public int m_playerID;
	public int m_playerOccupationID;
	public int m_playerRegionID;
	public string m_playerName;
	public int m_playerLevel;
	public int m_playerStatus;
	public int m_playerPortrait;
    public bool m_playerIsTeamLeader;
	public int m_playerAtMapID;
	public int m_playerPosX;
	public int m_playerPosY;
	public float m_playerBloodMax;
	public float m_playerBloodCurrent;
	public float m_playerMagicdMax;
	public float m_playerMagicCurrent;
	public string m_playerFactionName;
	public string m_playerShape;
	public int m_playerHead;
	public int m_playerDress;
	public int m_playerPants;
	public int m_playerWeapon;
	public int m_playerWing;
	public bool m_isShowGodEquip;
	public string m_GodEquipShape;
    public int m_blueDiamond = 1;//蓝钻状态
    public int m_blueDiamondType = -1;//蓝钻等级
	
	/// <summary>
	/// In an ascending sort the leader comes first, then members by level from high to low, with
	/// equal levels comparing as 0; non-leaders at levels 30 and 50 put the 50 first. The other
	/// entry's leader flag is checked before this one's.
	/// </summary>
	public int CompareTo(PlayerInfo o)
	{
		if (o.m_playerIsTeamLeader)
		{
			return 1;
		}
		if (this.m_playerIsTeamLeader)
		{
			return -1;
		}
		if (o.m_playerLevel > this.m_playerLevel)
		{
			return 1;
		}
		else if  (o.m_playerLevel < this.m_playerLevel)
		{
			return -1;
		}
		return 0;
	}
	
}

/// <summary>
/// Value type of playerTeamInspectorInfoList.
/// </summary>
public class PlayerTeamInspectorInfo
{
	public string spouseName;//夫妻大名
	public int marryRing;
	public int romanceLv;//情缘度,和自己的好友度相同概念
	public string m_name;//名字
	public byte m_Occupation;//职业
	public int m_HeadDress;//头盔
	public int m_Dress;//衣服
	public int m_Pants;//裤子
	public int m_WeaponID;//武器
	public int m_Wing;//翅膀
	public int m_CurWing;//装备翅膀
	public int m_Mount;//坐骑
	public bool m_showGodEquiq;//标识是否牵手或装备绑定
	public string m_GodAppearance;//双修神装外形
}
#endregion
