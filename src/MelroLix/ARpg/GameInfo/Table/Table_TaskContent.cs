#region Table_TaskContent
//====功能生成器====

using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;


namespace MelroLix.ARpg.GameInfo.Table
{
	/// <summary>
	/// Turns one row of the task table into a task record, then turns that record into
	/// colour-tagged tracking text and keeps its progress counters up to date. LoadTable passes
	/// SerializableTable to TableManager.ReaderPList as its row callback. The first row it gets is
	/// handed to SetValuesList once InitKeyValue has filled the static column-to-field map. Each
	/// later row becomes a new instance that is filled through ReadValues and registered with
	/// TableManager.AddTaskContent. Packed columns such as NPCs, costs, gives, finish condition,
	/// rewards and track text are kept as raw strings, and property getters parse them on first
	/// read and then null the raw string. SetTaskTrackInfo rebuilds trackDisplay.trackInfo from the
	/// task state and the finish condition, and UpDataTaskInfo copies progress from another
	/// instance after ClearTaskInfo has zeroed it.
	/// </summary>
	public class Table_TaskContent : TableContent
	{
		//状态描述
		public TaskTrackInfo trackDisplay = new TaskTrackInfo();

		/// <summary>
		/// Raw navigation column, split on commas in SerializableTable in the order id, scene, x,
		/// y; for example "7,3,120,45" gives GpsId 7, sceneId 3, m_nPosX 120, m_nPosY 45.
		/// </summary>
		public string questNavigations;
		/// <summary>
		/// SerializableTable adds at most one entry per row to this list.
		/// </summary>
		public List<navigation> navigationsList = new List<navigation>();
		
		public bool currentTask;
		public int timeLimit;
		public int finishTimesLimit;
		public int finishTimesType;
		public int quality;
		public int awardType;
		/// <summary>
		/// Picks the verb pair in SetTaskTrackInfo and the progress-copy branch in UpDataTaskInfo;
		/// it is filled from the column of the same name.
		/// </summary>
		public byte actionType;
		/// <summary>
		/// Filled from the "questType" column; SetTaskTrackInfo compares it with TASKTYPE_HOME, and
		/// GetQuestMarkName turns such values into a label.
		/// </summary>
		public int questMark;
		
		public int questId;
		public int taskLevel;
		/// <summary>
		/// Compared with the TaskWindowManager.TaskType state constants; UpDataTaskInfo copies it
		/// from another instance, and ClearTaskInfo sets it to 0.
		/// </summary>
		public sbyte taskState;
		public string questName;
		public string description;
		public string description2;
		/// <summary>
		/// Raw "questTrack" column, with parts joined by '&amp;'; the questTrack getter consumes
		/// it.
		/// </summary>
		public string questTrackStr;
		/// <summary>
		/// Cache for the split track text; it stays null until questTrack is first read with a
		/// non-empty raw string.
		/// </summary>
		private string[] _questTrack = null;
		
		public string dialogUnfinished;
		public string dialogFinish;
		public byte scripttriggertime;
		public string scriptName;
		
		public byte maxLevel;
		public bool isAutoGuaJi;
		public byte autoDeliver;
		
		
		//任务追踪条件描述
		public string TaskTypeName;
		public string TaskTypeVreb;
		
		/// <summary>
		/// Returns null when neither the cache nor the raw string has content, which is why most
		/// callers in SetTaskTrackInfo test it for null before use.
		/// </summary>
		public string[] questTrack
		{
			get {
				if (_questTrack == null || _questTrack.Length == 0) {
					if (!string.IsNullOrEmpty(questTrackStr)) {
						// For example, "Find the well&Find the gate" becomes two parts, and
						// SEARCH, PERFORM and QUESTION tracking show one part per condition.
						_questTrack = questTrackStr.Split ('&');
						// With the raw string cleared, later reads return the cached array without
						// splitting again.
						questTrackStr = null;
					}
				}
				return _questTrack;
			}
		}
		
		public int lastModelId;
		public bool breakguaji;
		public byte isImage;

		//接取NPC 
		private List<NpcInfo> _acceptNpcList = new List<NpcInfo> ();

		/// <summary>
		/// Builds at most one NpcInfo. The raw column must hold at least four comma-separated
		/// fields in the order npcId, sceneId, x, y; for example "1001,5,30,40" gives NpcId 1001,
		/// sceneId 5, m_nPosX 30, m_nPosY 40.
		/// </summary>
		public List<NpcInfo> acceptNpcList {
			get {
				if (_acceptNpcList == null || _acceptNpcList.Count == 0) {
					if (!String.IsNullOrEmpty (acceptNpcs)) {
						NpcInfo npcInfo = new NpcInfo ();
						string[] npcArr = acceptNpcs.Split (',');
						npcInfo.NpcId = TTools.GetIntFromString (npcArr [0]);
						npcInfo.sceneId = TTools.GetIntFromString (npcArr [1]);
						npcInfo.m_nPosX = TTools.GetIntFromString (npcArr [2]);
						npcInfo.m_nPosY = TTools.GetIntFromString (npcArr [3]);
						_acceptNpcList.Add (npcInfo);
						npcArr = null;
						// After this the list is non-empty and the raw string is null, so the
						// parse never runs twice.
						acceptNpcs = null;
					}
				}
				return _acceptNpcList;
			}
		}
		public string acceptNpcs;

		//交付NPC 
		private List<NpcInfo> _deliverNpcList = new List<NpcInfo> ();
		/// <summary>
		/// Same four-field format and one-entry result as acceptNpcList, read from the deliverNpcs
		/// column.
		/// </summary>
		public List<NpcInfo> deliverNpcList {
			get {
				if (_deliverNpcList == null || _deliverNpcList.Count == 0) {
					if (!String.IsNullOrEmpty (deliverNpcs)) {
						NpcInfo npcInfo = new NpcInfo ();
						string[] npcArr = deliverNpcs.Split (',');
						npcInfo.NpcId = TTools.GetIntFromString (npcArr [0]);
						npcInfo.sceneId = TTools.GetIntFromString (npcArr [1]);
						npcInfo.m_nPosX = TTools.GetIntFromString (npcArr [2]);
						npcInfo.m_nPosY = TTools.GetIntFromString (npcArr [3]);
						_deliverNpcList.Add (npcInfo);
						npcArr = null;
						deliverNpcs = null;
					}
				}
				return _deliverNpcList;
			}
		}
		public string deliverNpcs;
		
		//接取所需使者
		private List<TaskItemInfo> _acceptCostList = new List<TaskItemInfo>();
		/// <summary>
		/// Each ';'-separated segment needs four comma fields: type, model id, count, binding flag.
		/// For example "1,2001,5,0;2,3001,1,1" gives two items, the first unbound with count 5 and
		/// the second bound, since any non-zero flag means bound.
		/// </summary>
		public List<TaskItemInfo> acceptCostList {
			get {
				if (_acceptCostList == null || _acceptCostList.Count == 0) {
					if (!String.IsNullOrEmpty (costs)) {
						string[] cosArr = costs.Split (';');
						for (int i=0; i<cosArr.Length; i++) {
							string[] cosList = cosArr[i].Split (',');
							TaskItemInfo itemInfo = new TaskItemInfo ();
							itemInfo.ItemType = TTools.GetIntFromString (cosList [0]);
							itemInfo.ModelID = TTools.GetIntFromString (cosList [1]);
							itemInfo.ItemNum = TTools.GetIntFromString (cosList [2]);
							itemInfo.ItemIsBinding = TTools.GetIntFromString (cosList [3]) == 0 ? false : true;
							_acceptCostList.Add (itemInfo);
						}
						cosArr = null;
						costs = null;
					}
				}
				return _acceptCostList;
			}
		}
		public string costs;
		
		//接取发放物品
		private List<TaskItemInfo> _acceptGiveList = new List<TaskItemInfo>();
		/// <summary>
		/// Same segment format and parse as acceptCostList, read from the gives column.
		/// </summary>
		public List<TaskItemInfo> acceptGiveList {
			get {
				if (_acceptGiveList == null || _acceptGiveList.Count == 0) {
					if (!String.IsNullOrEmpty (gives)) {
						string[] cosArr = gives.Split (';');
						for (int i=0; i<cosArr.Length; i++) {
							string[] cosList = cosArr[i].Split (',');
							
							TaskItemInfo itemInfo = new TaskItemInfo ();
							itemInfo.ItemType = TTools.GetIntFromString (cosList [0]);
							itemInfo.ModelID = TTools.GetIntFromString (cosList [1]);
							itemInfo.ItemNum = TTools.GetIntFromString (cosList [2]);
							itemInfo.ItemIsBinding = TTools.GetIntFromString (cosList [3]) == 0 ? false : true;
							
							_acceptGiveList.Add (itemInfo);
						}
						cosArr = null;
						gives = null;
					}
				}
				return _acceptGiveList;
			}
		}
		public string gives;
		
		//完成条件
		private FinishCondition _mFinishCondition = new FinishCondition();
		/// <summary>
		/// Unlike the list getters, this one checks only the raw string. The same FinishCondition
		/// object is filled once by ReadTableInfo and then returned on every read, and the progress
		/// counters that ClearTaskInfo and UpDataTaskInfo change live inside it.
		/// </summary>
		public FinishCondition mFinishCondition {
			get {
				if (!string.IsNullOrEmpty (mFinishConditions)) {
					_mFinishCondition.ReadTableInfo(mFinishConditions);
					mFinishConditions=null;
				}
				return _mFinishCondition;
			}
		}
		
		public string mFinishConditions;
		
		//任务奖励
		private List<TaskReward> _rewardList = new List<TaskReward>();
		
		/// <summary>
		/// Each ';'-separated segment is handed whole to TaskReward.ReadTableInfo, so the format
		/// inside a segment is set by TaskReward.
		/// </summary>
		public List<TaskReward> rewardList {
			get {
				if (_rewardList == null || _rewardList.Count == 0) {
					if (!String.IsNullOrEmpty (rewards)) {
						string[] rewardArr = rewards.Split (';');
						for(int i=0;i<rewardArr.Length;i++)
						{
							TaskReward reward = new TaskReward();
							reward.ReadTableInfo(rewardArr[i]);
							_rewardList.Add(reward);
						}
						rewards = null;
					}
				}
				
				return _rewardList;
			}
		}
		public string rewards;

		/// <summary>
		/// Replaces the tracking text with the accept-NPC label and a clickable {mg:...}{mg} link.
		/// Needs acceptNpcList to hold at least one entry and GetNpcContent to find that NPC, since
		/// both are read without checks.
		/// </summary>
		public void SetZhuXianTaskTrackInfo()
		{
			TaskTypeName = "接任务NPC：";
			TaskTypeVreb = string.Empty;
			
			// The link arguments are ordered npcId, x, y, sceneId, questId, which differs from the
			// npcId, sceneId, x, y order of the table column.
			trackDisplay.trackInfo = new StringBuilder(TaskTypeName + "[6cd950]{mg:OnClick,OnClickTrack," + acceptNpcList[0].NpcId + "," 
			                                           + acceptNpcList[0].m_nPosX + "," + acceptNpcList[0].m_nPosY + "," 
			                                           + acceptNpcList[0].sceneId + "," + questId+ " [ffcc33]"
			                                           + GetNpcContent(acceptNpcList[0].NpcId).name+"[-]{mg}");
		}

		/// <summary>
		/// Starts from an empty builder on every call. The bracketed six-digit hex codes colour the
		/// text and [-] ends the last colour; 6cd950 marks done or highlighted parts and ffcc33
		/// marks unfinished ones. Verbs come from actionType, while the branch is chosen by
		/// mFinishCondition.fctype.
		/// </summary>
		public void SetTaskTrackInfo(bool isPaoHuan = false)
		{
			GetTaskDircextName(actionType, ref TaskTypeName, ref TaskTypeVreb);
			trackDisplay.trackInfo = new StringBuilder ();
			Table_NpcContent npcContent = null;
			Table_MonsterInfo monsterContent = null;
			Table_MonsterInfo tempmonsterContent =null;
			Table_CollectContent collectContemt = null;
			Table_ItemContent itemContent = null;
			// A task in accept or fail state that is not a home task shows only its accept NPC and
			// stops here, so no progress lines are built.
			if (taskState == (sbyte)TaskWindowManager.TaskType.TASK_STATE_ACCEPT || taskState == (sbyte)TaskWindowManager.TaskType.TASK_STATE_FAIL) {
				if (questMark != (int)TaskWindowManager.TaskType.TASKTYPE_HOME) {
					SpecificTaskInfo task;
					// isPaoHuan picks the first ring task instead of the current main task, and
					// the m_Id of the found task is used as the NPC id.
					if(!isPaoHuan)
						task = TaskWindowManager.GetInstance ().GetSpecificTaksInfo (PlayerGameInfo.GetInst().currMainTaskIDKey);
					else
						task = TaskWindowManager.GetInstance ().GetSpecificTaksInfo (PlayerGameInfo.GetInst().GetFirstPaoHuanTask().questId);
					npcContent = GetNpcContent(task.m_Id);
					string npcName = string.Empty;
					if (npcContent != null) {
						npcName = npcContent.name;
					} else {
						// If no NPC config exists, the text names the current main task id so the
						// missing accept NPC is visible on screen.
						npcName = StringUtil.GetText("当前主线任务ID:")+PlayerGameInfo.GetInst().currMainTaskIDKey+StringUtil.GetText("没有接取NPC啊！！！");
					}
					trackDisplay.trackInfo.Append(StringUtil.GetText("接取 {0}{1}", "[6cd950]", npcName));
					return;
				}
			} 
			
			switch (mFinishCondition.fctype) {
			case (int)MissionType.MT_KILL:
				// countType 0 writes one line per monster whose config is found, for example
				// "Defeat Wolf (3/10)". The name is yellow until haveKilledNum reaches countNum
				// and green after that.
				if (mFinishCondition.countType == 0) {
					for (int i=0;i<mFinishCondition.killMonsterList.Count;i++) {
						tempmonsterContent = GetMonsterContent(mFinishCondition.killMonsterList[i].m_nModeId);
						if(tempmonsterContent != null)
						{
							trackDisplay.trackInfo.Append(string.Format("{0}{1} {2}{3}","[ffffff]" ,TaskTypeName,
							                                            mFinishCondition.killMonsterList[i].haveKilledNum < mFinishCondition.killMonsterList[i].countNum ? "[ffcc33]" : "[6cd950]",tempmonsterContent.name));
							trackDisplay.trackInfo.Append(string.Format (" {0}({1}/{2})\n", mFinishCondition.killMonsterList [i].haveKilledNum < mFinishCondition.killMonsterList [i].countNum ? "[ffffff]" : "[6cd950]", mFinishCondition.killMonsterList [i].haveKilledNum, mFinishCondition.killMonsterList [i].countNum));
						}
						else
						{
						}
					}
					// Every kill line ends in "\n", so only the final character is removed;
					// "…(3/10)\n" becomes "…(3/10)". An empty builder is left as it is.
					if(trackDisplay.trackInfo.Length > 0)
					{
						trackDisplay.trackInfo = new StringBuilder(trackDisplay.trackInfo.ToString().Remove(trackDisplay.trackInfo.Length-1));
					}
				} else if (mFinishCondition.countType == 1) {
					// countType 1 shows the track text, then the progress of the first monster
					// only, whatever the length of the list.
					for (int i = 0; i < questTrack.Length; i++) {
						trackDisplay.trackInfo.Append(questTrack[i]);
					}
					if (mFinishCondition.killMonsterList.Count > 0)
						trackDisplay.trackInfo.Append(string.Format("[99e3ff]({0}/{1})[-]",
						                                            mFinishCondition.killMonsterList [0].haveKilledNum.ToString (),
                            mFinishCondition.killMonsterList[0].countNum.ToString()));
				} 
				break;
			case (int)MissionType.MT_GATHER:
				// One entry per gather target whose config is found, coloured the same way as kill
				// lines.
				for (int i=0;i<mFinishCondition.gatherThingsList.Count;i++) {
					collectContemt = GetCollectContetn(mFinishCondition.gatherThingsList[i].id);
					if(collectContemt != null)
					{
						trackDisplay.trackInfo.Append(string.Format("{0}{1}","[ffffff]",TaskTypeName));
						trackDisplay.trackInfo.Append(string.Format(" {0}{1}",mFinishCondition.gatherThingsList[i].haveNum < mFinishCondition.gatherThingsList[i].countNum ? "[ffcc33]" : "[6cd950]",collectContemt.name));
						trackDisplay.trackInfo.Append(string.Format("{0}({1}/{2})",mFinishCondition.gatherThingsList[i].haveNum < mFinishCondition.gatherThingsList[i].countNum ? "[ffffff]" : "[6cd950]",mFinishCondition.gatherThingsList[i].haveNum,mFinishCondition.gatherThingsList[i].countNum));

					
						if(mFinishCondition.gatherThingsList[i].haveNum < mFinishCondition.gatherThingsList[i].countNum)
						{

						}
						else
						{
							// Once a target's count is reached, every gather actor in the scene
							// gets RemoveEffectPer, so building this text also changes scene
							// visuals.
							ActorList<Actor> curActs = ActorsManager.Instance.GetActorsByType(Actor.ActorType.ACTOR_GATHER);
							if(curActs != null)
							{
								for (int r=0;r<curActs.Count;r++)
								{
									(curActs[r] as CollectPawn).RemoveEffectPer();
								}
							}
						}

						// Newlines separate entries by index, so none is added after the last one.
						if(i<mFinishCondition.gatherThingsList.Count-1)
							trackDisplay.trackInfo.Append("\n");
					}
					else
					{
					}
				}
				break;
			case (int)MissionType.MT_COLLECT:
				// Track text takes priority here; the per-item listing below runs only when
				// questTrack added nothing.
				for (int k=0; questTrack != null && k < questTrack.Length; k++) {
					trackDisplay.trackInfo.Append(questTrack[k]);
				}
									
				if(trackDisplay.trackInfo.Length==0)
				{
					for (int i=0;i<mFinishCondition.collectList.Count;i++) {
						itemContent = GetItemContent(mFinishCondition.collectList[i].itemId);
						if(itemContent != null)
						{
					
							trackDisplay.trackInfo.Append(string.Format("{0} {1}{2}[-]",TaskTypeName, "[ffcc33]",itemContent.name));
							if (mFinishCondition.collectList[i].haveNum < mFinishCondition.collectList[i].countNum) {
								trackDisplay.trackInfo.Append(string.Format(" {0}({1}/{2})[-]", "[ffcc33]", 
								                                        mFinishCondition.collectList[i].haveNum.ToString(),
								                                        mFinishCondition.collectList[i].countNum.ToString()));
							} else {
								trackDisplay.trackInfo.Append(string.Format(" {0}({1}/{2})[-]", "[6cd950]", 
								                                            mFinishCondition.collectList[i].haveNum.ToString(),
								                                            mFinishCondition.collectList[i].countNum.ToString()));
							}

							if(i<mFinishCondition.collectList.Count-1)
								trackDisplay.trackInfo.Append("\n");
						}
						else
						{
						}
					}
				}
				break;
			case (int)MissionType.MT_DROP:


				// A line needs both the monster config and the item config. It shows the verb "获得"
				// then the item, and a finished count is wrapped in the 339933 colour.
				for (int i=0;i<mFinishCondition.dropList.Count;i++) {


					monsterContent = GetMonsterContent(mFinishCondition.dropList[i].monsterId);
					if(monsterContent != null)
					{
						itemContent = GetItemContent(mFinishCondition.dropList[i].itemId);
						if(itemContent !=null)
						{
							trackDisplay.trackInfo.Append (TaskTypeVreb);
							if (mFinishCondition.dropList[i].haveNum < mFinishCondition.dropList[i].countNum) {
								trackDisplay.trackInfo.Append(string.Format("{0} ({1}/{2})", itemContent.name, 
								                                            mFinishCondition.dropList[i].haveNum.ToString(),
								                                            mFinishCondition.dropList[i].countNum.ToString()));
							} else {
								trackDisplay.trackInfo.Append(string.Format("{0} [339933]({1}/{2})[-]", itemContent.name, 
								                                            mFinishCondition.dropList[i].haveNum.ToString(),
								                                            mFinishCondition.dropList[i].countNum.ToString()));
							}
							if(i<mFinishCondition.dropList.Count-1)
							trackDisplay.trackInfo.Append("\n");
						}
						else
						{
						}
					}
					else
					{
					}

				}
				break;
			// With talk entries, a finished task shows the deliver NPC, and other states show 1/1
			// when talkState is 1 and 0/1 otherwise. Without talk entries, each deliver NPC is
			// listed instead.
			case (int)MissionType.MT_TALK:
				if (mFinishCondition.talkDialogList.Count > 0) {
					for (int i=0;i<mFinishCondition.talkDialogList.Count;i++) {
						npcContent = GetNpcContent(mFinishCondition.talkDialogList[i].talkNpc.NpcId);
						if(npcContent != null)
						{
							if (taskState == (int)TaskWindowManager.TaskType.TASK_STATE_FINISH) {
								if (deliverNpcList.Count > 0) {
									npcContent = GetNpcContent(deliverNpcList [0].NpcId);
									trackDisplay.trackInfo.Append(StringUtil.GetText("交付 {0}{1}","[6cd950]",npcContent.name));
									// With exactly one deliver NPC the method ends here; with more
									// than one, the loop goes on to the next talk entry.
									if (deliverNpcList.Count == 1)
										return;
								} 
							} else {
								if (mFinishCondition.talkDialogList [i].talkState == 1)
									trackDisplay.trackInfo.Append(string.Format("{0} {1}{2} {3} [6cd950]({4}/{5})[-]", TaskTypeName, "[6cd950]",npcContent.name, TaskTypeVreb, 1, 1));
								else
									trackDisplay.trackInfo.Append(string.Format("{0} {1}{2} {3} ({4}/{5})", TaskTypeName, "[6cd950]",npcContent.name, TaskTypeVreb, 0, 1));
							}
							if(i<mFinishCondition.talkDialogList.Count-1)
								trackDisplay.trackInfo.Append("\n");
						}
						else
						{
						}
					}
				} else {
					for(int i=0;i<deliverNpcList.Count;i++)
					{
						npcContent = GetNpcContent(deliverNpcList[i].NpcId);
						if(npcContent != null)
						{
							if (taskState == (int)TaskWindowManager.TaskType.TASK_STATE_FINISH) {
								trackDisplay.trackInfo.Append(StringUtil.GetText("交付 {0}{1}","[6cd950]",npcContent.name));
							}else
							{	
							    trackDisplay.trackInfo.Append(string.Format("{0} {1}{2} {3}",TaskTypeName, "[6cd950]",npcContent.name, TaskTypeVreb));
							}

							if(i<deliverNpcList.Count-1)
								trackDisplay.trackInfo.Append("\n");
						}
						else
						{
						}

					}
				}

				break;
			case (int)MissionType.MT_CONVOY:
				// Returns with empty text when there is no track text, even though this branch
				// never prints it.
				if(this.questTrack == null){
					return;
				}
				// Builds "带 <monster> 去找 <deliver NPC><verb>" from the first convoy entry whose
				// monster config exists.
				for (int i=0;i<mFinishCondition.convoyList.Count;i++) {

					monsterContent = GetMonsterContent(mFinishCondition.convoyList[i].m_nModeId);
					if(monsterContent  != null)
					{
						trackDisplay.trackInfo.Append(StringUtil.GetText("带"));
						trackDisplay.trackInfo.Append(string.Format("{0}{1}[-]", "[99e3ff]", monsterContent.name));
						
						trackDisplay.trackInfo.Append(StringUtil.GetText("去找"));
						if(deliverNpcList.Count > 0)
						{
							npcContent = GetNpcContent(deliverNpcList[0].NpcId);
							if(npcContent != null)
							{
								trackDisplay.trackInfo.Append(" [ffcc33]"+npcContent.name);
							}
							else
							{	
							}
							trackDisplay.trackInfo.Append (TaskTypeVreb);
						}
						if(i<mFinishCondition.convoyList.Count-1)
							trackDisplay.trackInfo.Append("\n");
				
						// This break leaves the for loop, not the switch, so at most one convoy
						// line is ever written.
						break;
					}
					else
					{
					}
				}
				break;
			case (int)MissionType.MT_SEARCH:
				if (this.questTrack == null) {
					return;
				}
				// Each search entry i uses track part i as its place text, so fewer parts than
				// entries yields empty text.
				if (this.questTrack.Length < mFinishCondition.searchList.Count) {
					return;
				}
			
				for (int i=0;i<mFinishCondition.searchList.Count;i++) {
					trackDisplay.trackInfo.Append(TaskTypeName);
					string str1 = "[ffffff]";
					// A found place is green and an unfound one is yellow; the white start value
					// is always replaced.
					if (mFinishCondition.searchList [i].state) {
						str1 = "[6cd950]";
					} else {
						str1 = "[ffcc33]";
					}
					trackDisplay.trackInfo.Append(string.Format(" {0}{1}[-]", str1, this.questTrack[i]));
					trackDisplay.trackInfo.Append(TaskTypeVreb);
					if(i<mFinishCondition.searchList.Count-1)
						trackDisplay.trackInfo.Append("\n");
				}
				break;
			case (int)MissionType.MT_IN_SCENE:

				break;
			case (int)MissionType.MT_PERFORM:
				// Track part i labels input condition i. The colour follows the whole task's
				// finish state, not each condition.
				if (questTrack == null || questTrack.Length < mFinishCondition.inputConditionList.Count) {
					return;
				}
				for (int i=0;i<mFinishCondition.inputConditionList.Count;i++) {
					trackDisplay.trackInfo.Append(TaskTypeName);
					string str1 = "[ffffff]";
					if (taskState == (int)TaskWindowManager.TaskType.TASK_STATE_FINISH) {
						str1 = "[6cd950]";
					} else {
						str1 = "[ffcc33]";
					}
					trackDisplay.trackInfo.Append(string.Format("{0}{1}[-]", str1, this.questTrack[i]));
					if(i<mFinishCondition.inputConditionList.Count-1)
						trackDisplay.trackInfo.Append("\n");
				}
				break;
			case (int)MissionType.MT_QUESTION:
				// Needs at least as many track parts as accept NPCs. The loop below appends the
				// verb pair once per accept NPC and never prints the track parts.
				if (this.questTrack == null || this.questTrack.Length < acceptNpcList.Count) {
					return;
				}
				for (int ii = 0; ii < acceptNpcList.Count; ii++) {
					trackDisplay.trackInfo.Append(TaskTypeName);
					trackDisplay.trackInfo.Append(TaskTypeVreb);
				}
				int ainumauinumfalse = 0;
				int aitotalNum = 0;
				// Counts the answered questions, so 2 of 3 gives " (2/3)" and 3 of 3 gives "
				// [339933](3/3)[-]".
				for (int ii=0;ii<mFinishCondition.questionList.Count;ii++) {
					if (mFinishCondition.questionList[ii].state) {
						ainumauinumfalse++;
					}
					aitotalNum++;
				}
				if (ainumauinumfalse < aitotalNum) {
					trackDisplay.trackInfo.Append(string.Format(" ({0}/{1})", ainumauinumfalse.ToString(), aitotalNum.ToString()));
				} else {
					trackDisplay.trackInfo.Append(string.Format(" [339933]({0}/{1})[-]", ainumauinumfalse.ToString(), aitotalNum.ToString()));
				}
				break;
			}
		}

		/// <summary>
		/// This and the next three helpers forward to TableManager lookups; callers in this class
		/// test the result for null before most uses.
		/// </summary>
		private  Table_NpcContent GetNpcContent(int npcId)
		{
			return TableManager.GetNpcConfig (npcId);
		}

		private Table_MonsterInfo GetMonsterContent(int monsterId)
		{
			return TableManager.GetMonsterConfig (monsterId);
		}

		private Table_CollectContent GetCollectContetn(int collectId)
		{
			return TableManager.GetCollectConfig (collectId);	
		}

		private Table_ItemContent GetItemContent(int itemId)
		{
			return TableManager.GetItemContent (itemId);	
		}

	
		/// <summary>
		/// Maps quality 0 to 5 to white, green, blue, purple, orange and red, and any other value
		/// to white. A byte argument resolves to the static GetColor(byte) overload below instead
		/// of this one.
		/// </summary>
		public Color GetColor(int quality)
		{
			Color color = Color.white;
			switch (quality) {
			case 0:
				color = new Color(1f, 1f, 1f, 1f);	//白-普通
				break;
			case 1:
				color = new Color(0f, 0.8f, 0f, 1f);	//绿-不凡
				break;
			case 2:
				color = new Color(0.2f, 0.2f, 0.8f, 1);	//蓝-精品
				break;
			case 3:
				color = new Color(0.6f, 0f, 1f, 1f);	//紫-稀有
				break;
			case 4:
				color = new Color(1f, 0.6f, 0, 1f);	//橙-史诗
				break;
			case 5:
				color = new Color(1, 0f, 0f, 1f);	//红-传说
				break;

			}
			return color;
		}
		
		/// <summary>
		/// Static map from column name to field name, filled by InitKeyValue and shared by every
		/// row.
		/// </summary>
		private static Dictionary<string,string> _keysList = new Dictionary<string, string>();
		/// <summary>
		/// Static and passed to SetValuesList with the first row. Its emptiness is how
		/// SerializableTable tells that first row from data rows, and nothing in this class clears
		/// it.
		/// </summary>
		private static Dictionary<int,string> _valuesList = new Dictionary<int, string>();
		
		/// <summary>
		/// Returns 0 when TryParse fails; for example "300" does not fit a byte and "12a" is not a
		/// number, so both give 0.
		/// </summary>
		private byte GetByteFromString(string str)
		{
			byte num;
			if(byte.TryParse(str,out num))
			{
				return num;
			}
			return 0;
		}
		
		/// <summary>
		/// Same fallback to 0 for int, including null input, which int.TryParse rejects.
		/// </summary>
		private int GetIntFromString(string str)
		{
			int num;
			if(int.TryParse(str,out num))
			{
				return num;
			}
			return 0;
		}
		
		/// <summary>
		/// Same fallback to 0 for float.
		/// </summary>
		private float GetFloatFromString(string str)
		{
			float num;
			if(float.TryParse(str,out num))
			{
				return num;
			}
			return 0;
		}

		//找到该任务指定的NPC
		public NpcInfo GetTaskNpcInfo(int npcId)
		{
			// Accept NPCs are searched before deliver NPCs, so an id found in both returns the
			// accept entry. Reading either list also triggers its lazy parse.
			foreach(NpcInfo npc in acceptNpcList)
			{
				if(npc.NpcId == npcId)
				{
					return npc;
				}
			}
			foreach(NpcInfo npc in deliverNpcList)
			{
				if(npc.NpcId == npcId)
				{
					return npc;
				}
			}

			return null;
		}

		//获得任务标签
		public static string GetQuestMarkName(int mark)
		{
			// A mark that matches no case returns an empty string.
			string content = string.Empty;
			switch (mark) {
			case (int)TaskWindowManager.TaskType.TASKTYPE_MAIN:
				content = "【主】";
				break;
			case (int)TaskWindowManager.TaskType.TASKTYPE_BRANCH:
				content = "【支】";
				break;
			case (int)TaskWindowManager.TaskType.TASKTYPE_CURSE:
				content = "【副】";
				break;
			case (int)TaskWindowManager.TaskType.TASKTYPE_ACTIVE:
				content = "【活】";
				break;
			case (int)TaskWindowManager.TaskType.TASKTYPE_HOME:
				content = "【家】";
				break;
			}
			return content;
		}

		//获得任务颜色
		public static Color GetColor(byte type)
		{
			// Maps a task state code 0 to 5 to the same colour set as the quality overload, and
			// any other value to white.
			Color color = Color.white;
			switch (type) {
			case 0:
				color = new Color(0.8f, 0.8f, 0.8f, 1f);	//白-不可接
				break;
			case 1:
				color = new Color(0f, 0.8f, 0f, 1f);	//绿-可接
				break;
			case 2:
				color = new Color(0.2f, 0.2f, 0.8f, 1);	//蓝-已接
				break;
			case 3:
				color = new Color(0.6f, 0f, 1f, 1f);	//紫-未完成
				break;
			case 4:
				color = new Color(1f, 0.6f, 0, 1f);	//橙-完成
				break;
			case 5:
				color = new Color(1, 0f, 0f, 1f);	//红-失败
				break;
				
			}
			return color;
		}

		/// <summary>
		/// Sets the verb shown before the target and the one shown after it. A type that matches no
		/// case leaves both ref arguments unchanged, so SetTaskTrackInfo keeps whatever
		/// TaskTypeName and TaskTypeVreb already held.
		/// </summary>
		public static void GetTaskDircextName(int type,ref string doSomeThing,ref string otAction)
		{
			switch (type) {
			case (int)MissionType.MT_KILL:
				doSomeThing = StringUtil.GetText("击败") ;
				otAction = string.Empty;
				break;
			case (int)MissionType.MT_GATHER:
				doSomeThing = StringUtil.GetText("采集") ;
				otAction = string.Empty;
				break;
			case (int)MissionType.MT_COLLECT:
				doSomeThing = StringUtil.GetText("收集") ;
				otAction = string.Empty;
				break;
			case (int)MissionType.MT_DROP:
				doSomeThing = StringUtil.GetText("击杀") ;
				// The trailing verb carries its own colour tag, so the caller adds none.
				otAction = StringUtil.GetText("[99e3ff]获得");
				break;
			case (int)MissionType.MT_TALK:
				doSomeThing = StringUtil.GetText( "与");
				otAction = StringUtil.GetText("[99e3ff]交谈");
				break;
			case (int)MissionType.MT_CONVOY:
				doSomeThing = string.Empty;
				otAction = string.Empty;
				break;
			case (int)MissionType.MT_SEARCH:
				doSomeThing = StringUtil.GetText( "探索");
				otAction = string.Empty;
				break;
			case (int)MissionType.MT_IN_SCENE:
				doSomeThing = string.Empty;
				otAction = string.Empty;
				break;
			case (int)MissionType.MT_PERFORM:
				doSomeThing = string.Empty;
				otAction = StringUtil.GetText("限制条件");
				break;
			case (int)MissionType.MT_QUESTION:
				doSomeThing = StringUtil.GetText("回答") ;
				otAction = StringUtil.GetText( "[99e3ff]的问题");
				break;
			}
		}

		/// <summary>
		/// Returns the state label in parentheses, or an empty string for a state that matches no
		/// case.
		/// </summary>
		public string GetTaskStateCh()
		{
			switch (taskState) {
			case (sbyte)TaskWindowManager.TaskType.TASK_STATE_ACCEPT:
				return string.Format("({0})","可接取");
			case (sbyte)TaskWindowManager.TaskType.TASK_STATE_CURRENT:
				return string.Format("({0})","未完成");
			case (sbyte)TaskWindowManager.TaskType.TASK_STATE_FINISH:
				return string.Format("({0})","已完成");
			case (sbyte)TaskWindowManager.TaskType.TASK_STATE_DELIVER:
				return string.Format("({0})","已交付");
			case (sbyte)TaskWindowManager.TaskType.TASK_STATE_FAIL:
				return string.Format("({0})","失败");
			case (sbyte)TaskWindowManager.TaskType.TASK_STATE_CANCEL:
				return string.Format("({0})","已放弃");
			}
			return string.Empty;
		}

		/// <summary>
		/// Only accept, current and finish states have their own colour; every other state falls
		/// back to white.
		/// </summary>
		public string GetStateColor()
		{
			switch (taskState) {
			case (sbyte)TaskWindowManager.TaskType.TASK_STATE_ACCEPT:
				return "[298cac]";
			case (sbyte)TaskWindowManager.TaskType.TASK_STATE_CURRENT:
				return "[ff3333]";
			case (sbyte)TaskWindowManager.TaskType.TASK_STATE_FINISH:
				return "[6cd950]";
			}
			return "[ffffff]";
		}

		/// <summary>
		/// Progress is matched by key: monster model id, gather id, item id, dropped item id, talk
		/// NPC id, search place id or question id. Entries found only in TheUpTask are ignored, and
		/// entries found only here stay at the zero set by ClearTaskInfo.
		/// </summary>
		public void UpDataTaskInfo(Table_TaskContent TheUpTask)
		{
			//先初始化所有的值，没加的不会刷新下次NEW的时候也不会刷新
			ClearTaskInfo ();
			//状态
			taskState = TheUpTask.taskState;

			if(actionType != TheUpTask.actionType)
			{

			}

			// Branches on this instance's actionType, and TheUpTask's lists are read through its
			// own mFinishCondition getter.
			switch (actionType) {
			case (int)MissionType.MT_KILL:
				{
					for(int i = 0;i< TheUpTask.mFinishCondition.killMonsterList.Count;i++)
					{
						bool IsHave = false;
						// Every local entry with a matching model id is updated, so duplicate ids
						// all receive the same count.
						foreach(KillMonsterInfo killmonsterinfo in mFinishCondition.killMonsterList)
						{
							if(killmonsterinfo.m_nModeId == TheUpTask.mFinishCondition.killMonsterList[i].m_nModeId)
							{
								IsHave = true;
								if(taskState == (sbyte)TaskWindowManager.TaskType.TASK_STATE_FINISH)
								{
									// A finished task shows full progress whatever count was
									// reported; with countNum 10 this sets haveKilledNum to 10.
									killmonsterinfo.haveKilledNum = killmonsterinfo.countNum;
								}
								else
								{
									killmonsterinfo.haveKilledNum = TheUpTask.mFinishCondition.killMonsterList[i].haveKilledNum;
								}
							}
						}
						if(!IsHave)
						{

						}
					}
				}
				break;
			case (int)MissionType.MT_GATHER:
				{
					for(int i = 0;i< TheUpTask.mFinishCondition.gatherThingsList.Count;i++)
					{
						bool IsHave = false;
						foreach(GatherInfo gatherInfo in mFinishCondition.gatherThingsList)
						{
							if(gatherInfo.id == TheUpTask.mFinishCondition.gatherThingsList[i].id)
							{
								IsHave = true;
								if(taskState == (sbyte)TaskWindowManager.TaskType.TASK_STATE_FINISH)
								{
									gatherInfo.haveNum = gatherInfo.countNum;
								}
								else
								{
									gatherInfo.haveNum = TheUpTask.mFinishCondition.gatherThingsList[i].haveNum;
								}
							}
						}
						if(!IsHave)
						{
							
						}
					}
				}
				break;
			case (int)MissionType.MT_COLLECT:
				{
					for(int i = 0;i< TheUpTask.mFinishCondition.collectList.Count;i++)
					{
						bool IsHave = false;
						foreach(CollectInfo collectInfo in mFinishCondition.collectList)
						{
							if(collectInfo.itemId == TheUpTask.mFinishCondition.collectList[i].itemId)
							{
								IsHave = true;
								if(taskState == (sbyte)TaskWindowManager.TaskType.TASK_STATE_FINISH)
								{
									collectInfo.haveNum = collectInfo.countNum;
								}
								else
								{
									collectInfo.haveNum = TheUpTask.mFinishCondition.collectList[i].haveNum;
								}
							}
						}
						if(!IsHave)
						{
							
						}
					}
				}
				break;
			case (int)MissionType.MT_DROP:
				{
					for(int i = 0;i< TheUpTask.mFinishCondition.dropList.Count;i++)
					{
						bool IsHave = false;
						foreach(DropInfo dropInfo in mFinishCondition.dropList)
						{
							if(dropInfo.itemId == TheUpTask.mFinishCondition.dropList[i].itemId)
							{
								IsHave = true;
								if(taskState == (sbyte)TaskWindowManager.TaskType.TASK_STATE_FINISH)
								{
									dropInfo.haveNum = dropInfo.countNum;
								}
								else
								{
									dropInfo.haveNum = TheUpTask.mFinishCondition.dropList[i].haveNum;
								}
							}
						}
						if(!IsHave)
						{
							
						}
					}
				}
				break;
			case (int)MissionType.MT_TALK:
				{
					for(int i = 0;i< TheUpTask.mFinishCondition.talkDialogList.Count;i++)
					{
						bool IsHave = false;
						foreach(TaskTalkInfo talkInfo in mFinishCondition.talkDialogList)
						{
							if(talkInfo.talkNpc.NpcId == TheUpTask.mFinishCondition.talkDialogList[i].talkNpc.NpcId)
							{
								IsHave = true;
								talkInfo.talkState = TheUpTask.mFinishCondition.talkDialogList[i].talkState;
							}
						}
						if(!IsHave)
						{
							
						}
					}
				}
				break;
			// Convoy, in-scene and perform types copy only taskState, so convoy states stay false
			// after the reset.
			case (int)MissionType.MT_CONVOY:
				{

				}
				break;
			case (int)MissionType.MT_SEARCH:
				{
					for(int i = 0;i< TheUpTask.mFinishCondition.searchList.Count;i++)
					{
						bool IsHave = false;
						foreach(SearchInfo searchInfo in mFinishCondition.searchList)
						{
							if(searchInfo.placeID == TheUpTask.mFinishCondition.searchList[i].placeID)
							{
								IsHave = true;
								searchInfo.state = TheUpTask.mFinishCondition.searchList[i].state;
							}
						}
						if(!IsHave)
						{
							
						}
					}
				}
				break;
			case (int)MissionType.MT_IN_SCENE:
				{
					
				}
				break;
			case (int)MissionType.MT_PERFORM:
				{
					
				}
				break;
			case (int)MissionType.MT_QUESTION:
				{
					for(int i = 0;i< TheUpTask.mFinishCondition.questionList.Count;i++)
					{
						bool IsHave = false;
						foreach(QuestionInfo questionInfo in mFinishCondition.questionList)
						{
							if(questionInfo.questionId == TheUpTask.mFinishCondition.questionList[i].questionId)
							{
								IsHave = true;
								questionInfo.state = TheUpTask.mFinishCondition.questionList[i].state;
							}
						}
						if(!IsHave)
						{
							
						}
					}
				}
				break;
			}
		}

		/// <summary>
		/// Zeroes taskState and every progress field but keeps the targets such as countNum.
		/// Reading mFinishCondition here parses the raw condition if that has not happened yet.
		/// </summary>
		public void ClearTaskInfo()
		{
			taskState = 0;

			for(int i=0;i<mFinishCondition.killMonsterList.Count;i++)
			{
				mFinishCondition.killMonsterList[i].haveKilledNum = 0;
			}

			for(int i=0;i<mFinishCondition.gatherThingsList.Count;i++)
			{
				mFinishCondition.gatherThingsList[i].haveNum = 0;
			}

			for(int i=0;i<mFinishCondition.collectList.Count;i++)
			{
				mFinishCondition.collectList[i].haveNum = 0;
			}

			for(int i=0;i<mFinishCondition.dropList.Count;i++)
			{
				mFinishCondition.dropList[i].haveNum = 0;
			}

			for(int i=0;i<mFinishCondition.talkDialogList.Count;i++)
			{
				mFinishCondition.talkDialogList[i].talkState = 0;
			}

			for(int i=0;i<mFinishCondition.searchList.Count;i++)
			{
				mFinishCondition.searchList[i].state = false;
			}

			for(int i=0;i< mFinishCondition.convoyList.Count;i++)
			{
				mFinishCondition.convoyList[i].state = false;
			}

			for(int i=0;i< mFinishCondition.questionList.Count;i++)
			{
				mFinishCondition.questionList[i].state = false;
			}
		}
		/// <summary>
		/// Looks only at the first input condition of a perform task, so that list must be
		/// non-empty for such tasks.
		/// </summary>
		bool IsXianZhiLevel()
		{
			if (actionType == (byte)MissionType.MT_PERFORM) {
				if (mFinishCondition.inputConditionList [0].OptType == (int)MissionPerform.PT_LEVEL) {
					return true;
				}
			}
			return false;
		}
		#region Table
		/// <summary>
		/// Each pair maps a column name to the field it fills, and several names differ, for
		/// example "questType" to questMark, "acceptNpc" to acceptNpcs and "isopenmapimage" to
		/// isImage. Dictionary.Add throws on a duplicate key, so a second call would throw.
		/// </summary>
		public static void InitKeyValue()
		{

			_keysList.Add("questId","questId");
			_keysList.Add("questType","questMark");
			_keysList.Add("actionType","actionType");
			_keysList.Add("awardType","awardType");
			_keysList.Add("quality","quality");
			_keysList.Add("acceptQuestScene","acceptQuestScene");
			_keysList.Add("deliverQuestScene","deliverQuestScene");
			
			_keysList.Add("questName","questName");
			_keysList.Add("maxLevel","maxLevel");
			_keysList.Add("description","description");
			
			//for zhuxiantask
			_keysList.Add("questTrack","questTrackStr");
			_keysList.Add("dialogUnfinished","dialogUnfinished");

			_keysList.Add("desc2","description2");
			_keysList.Add("dialogFinish","dialogFinish");
			_keysList.Add("questBubble","questBubble");
			
			_keysList.Add("finishTimesType","finishTimesType");
			_keysList.Add("finishTimesLimit","finishTimesLimit");
			_keysList.Add("timeLimit","timeLimit");
			_keysList.Add("autoDeliver","autoDeliver");
			
			
			_keysList.Add("questNavigations","questNavigations");
			
			_keysList.Add("acceptNpc","acceptNpcs");
			_keysList.Add("deliverNpc","deliverNpcs");
			_keysList.Add("cost","costs");
			_keysList.Add("give","gives");
			
			_keysList.Add("finishCondition","mFinishConditions");
			
			_keysList.Add("questRewards","rewards");
			
			_keysList.Add("questscript","scriptName");
			
			_keysList.Add("scripttriggertime","scripttriggertime");
			
			_keysList.Add("breakguaji","breakguaji");
			
			_keysList.Add("isopenmapimage","isImage");
			
		}
		public static bool LoadTable(string text)
		{
			// SerializableTable is called once per row; a false result from the reader becomes a
			// TableException.
			if(!TableManager.ReaderPList(text,SerializableTable,null,null))
			{
				throw TableException.ErrorReader("Load File{0} Fail!!!", "TaskContent Read Error");
			}
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			// Rows with fewer than 30 values are skipped when relationTable is non-empty, and
			// otherwise they stop loading with an exception.
			if(valuesList.Length<30)
			{
				if(!string.IsNullOrEmpty(relationTable))
				{
					return;
				}
				throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}","ItemContent Length Error",valuesList.Length,30);
			}
			
			// The first row that reaches here, while _valuesList is still empty, fills the maps
			// and creates no task.
			if(_valuesList.Count==0)
			{
				InitKeyValue();
				SetValuesList(_valuesList,valuesList);
			}
			else
			{
				Table_TaskContent content = new Table_TaskContent();
				ReadValues(content,_valuesList,_keysList,valuesList);
				TableManager.AddTaskContent(content);	
					// Runs after AddTaskContent, so it changes the object already registered.
					// int.Parse throws on non-numeric text, and fewer than four fields throws on
					// indexing.
					if(content.questNavigations != null && content.questNavigations !=string.Empty)
					{
						navigation nav = new navigation();
						string[] temp = content.questNavigations.Split(',');
						
						nav.GpsId = int.Parse(temp[0]);
						nav.m_nPosX = int.Parse(temp[2]);
						nav.m_nPosY = int.Parse(temp[3]);
						nav.sceneId = int.Parse(temp[1]);
						content.navigationsList.Add(nav);
					}
			}
		}
		#endregion
	}
}
#endregion
