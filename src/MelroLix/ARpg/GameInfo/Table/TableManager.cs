/*
 * Keeps the game's configuration tables in static dictionaries and lists and answers lookups on
 * them. Each TableInit method hands raw table text to a row type's LoadTable. ReaderPList and
 * TextRead split such text into tab-separated lines and feed each line to a SerializableTable
 * handler through ThreadsManager. The Add methods store rows, usually replacing an earlier row
 * with the same key. Child rows such as activity items, realm nodes, skill levels, instance
 * extras, model parts and title properties attach only to parents already stored, so parent tables
 * must load first. The class also pools blockInfo objects for map block and rect data, and it
 * applies a loaded map's fog and ambient light.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZLib;
using UnityEngine;
using MelroLix.ARpg.Lib;
using System.IO;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.GameInfo.Table
{
	/// <summary>
	/// Holds the tables as static fields, so every caller shares one copy for the life of the
	/// process; only GetIntensifyProperty and the private LoadTable are instance members.
	/// </summary>
	public class TableManager
	{
        /// <summary>
        /// These numbers are cast to int and compared with Table_RewardActivity.actType in
        /// GetActivityByActivityType, so they must stay equal to the values stored in the activity
        /// table data.
        /// </summary>
        public enum ActivityType
        {
            Banner = -1,//轮播图
            Hot = 0,//热门活动
            New = 1,//新服活动
            SevenDay = 7,//七日大礼
        }

        /// <summary>
        /// Tip message ids (the tip table's ids) that the tip message handler treats specially.
        /// eZM_Commm_Msg carries its own text in the message instead of a table row.
        /// </summary>
        public enum TipMsg
        {
            eZM_Commm_Msg = 0,      //通用消息
            eZM_salay_12_Msg = 1,   //隐藏boss出现
            eDL_surcess_MSG = 2,    //带物品名的成功提示
            eDL_fail_MSG = 3,
            eGY_surcess_MSG = 4,
            eGY_fails_MSG = 5,
            eZM_diamad_Msg = 6,     //晶钻不足
        }

        //活动表
        static Dictionary<int, Table_RewardActivity> RewardActivityTable = new Dictionary<int, Table_RewardActivity>();
        /// <summary>
        /// Keyed by actItemId; each item's id is also appended to its parent activity's ItemList
        /// when that activity is already present.
        /// </summary>
        static Dictionary<int, Talbe_RewardActivityItems> RewardActivityItemTable = new Dictionary<int, Talbe_RewardActivityItems>();

		//资源定位表
		static Dictionary<int,Table_ResourceLocation> TabResourceLocation = new Dictionary<int, Table_ResourceLocation>();
		
		//物品显示表
		static Dictionary<int,Table_ItemContent> TabItemContent = new Dictionary<int, Table_ItemContent>();
		
		static Dictionary<int, Table_TaskContent> TabTaskContent = new Dictionary<int, Table_TaskContent>();
		
		static Dictionary<int, Table_SoulFightContent> TabSoulFightContent = new Dictionary<int, Table_SoulFightContent>();

		static Dictionary<int, Table_BuffEffectContent> TabBuffEffectContent = new Dictionary<int, Table_BuffEffectContent>();

        static Dictionary<int, Table_WingsscrollsContent> TabWingsscrollsContent = new Dictionary<int, Table_WingsscrollsContent>();

        static Dictionary<int, Table_Wind_wingsShow> TabWind_wingsShow = new Dictionary<int, Table_Wind_wingsShow>();

        static Dictionary<int, Table_WindMakeContent> TabWindMakeContent = new Dictionary<int, Table_WindMakeContent>();
		
		static Dictionary<int, Table_SkillContent> SkillContentList = new Dictionary<int, Table_SkillContent>();
		
		static Dictionary<int, Table_SkillLevelup> SkillLevelupList = new Dictionary<int, Table_SkillLevelup>();
		
		static Dictionary<int, Table_NpcContent> npcContentList = new Dictionary<int, Table_NpcContent>();
		
		static Dictionary<int, Table_CollectContent> collectContentList = new Dictionary<int, Table_CollectContent>();
		
		static Dictionary<int,Table_PrivilegeModeContent> vipPrivilegeModeContentList = new Dictionary<int, Table_PrivilegeModeContent>();
		
		static Dictionary<int, Table_StoryContent> storyContentList = new Dictionary<int, Table_StoryContent>();
		
		static Dictionary<int, Table_BookModelInfo> bookModelInfoList = new Dictionary<int, Table_BookModelInfo>();
		
		static Dictionary<int, Table_Icon> IconContenList = new Dictionary<int, Table_Icon>();
		
		static Dictionary<string, Table_AssetInfo> TabAssetInfo = new Dictionary<string, Table_AssetInfo>();
		
		static Dictionary<int, Table_VipModeContent> TabVipModeInfo = new Dictionary<int, Table_VipModeContent>();
		
		/// <summary>
		/// Maps a level to an exp value given by AddBeautyLV; GetBeautyLV reads it back with no
		/// missing-key guard.
		/// </summary>
		static Dictionary<int, int> TabhongYanExpContentList = new Dictionary<int, int>();
		
		static Dictionary<int, Table_BeautyInitMateContent> TabHongYanClickContentList = new Dictionary<int, Table_BeautyInitMateContent>();

		static Dictionary<int, Table_BeautyContent> hongYanRoleContentList = new Dictionary<int, Table_BeautyContent>();
		
		static Dictionary<int, Table_TipMsgContent> tipMsgContentDic = new Dictionary<int, Table_TipMsgContent>();

		static Dictionary<int, Table_UpLevelInfo> upLevelInfoDic = new Dictionary<int, Table_UpLevelInfo>();

		static Dictionary<int, List<Table_ActivityInFo>> groupActivity = new Dictionary<int, List<Table_ActivityInFo>>();

		static Dictionary<int, Table_ActivityInFo> xmlActivityList = new Dictionary<int, Table_ActivityInFo>();

		static Dictionary<int, Table_InstanceInfo> xmlInstanceList = new Dictionary<int, Table_InstanceInfo>();
		
		static Dictionary<int, Table_InstanceGroups> xmlInstanceGroupList = new Dictionary<int, Table_InstanceGroups>();

		static Dictionary<int,Table_TransPointContent> transPoinContentList = new Dictionary<int, Table_TransPointContent>();

		static Dictionary<int, Table_AchievementInfo> achievementInfoDic = new Dictionary<int, Table_AchievementInfo>();

		//怪物数值模型
		static Dictionary<int, Table_Monster_Numerical_Model> monsterNumericalModelDic = new Dictionary<int, Table_Monster_Numerical_Model>();

		static Dictionary<int, Table_MountContent> TabMountContent = new Dictionary<int, Table_MountContent>();
		
		static List<Table_Gang_Skill> gangSkillList = new List<Table_Gang_Skill>();
		//阻挡、非阻挡
		static Dictionary<string, List<blockInfo>> mapBlockList = new Dictionary<string, List<blockInfo>>();
		//区域表
		static List<blockInfo> mapRectList = new List<blockInfo>();
		public static Dictionary<int, Table_SkillGuiId> skillGuiIDList = new Dictionary<int,Table_SkillGuiId>();
		//机关
		public static Dictionary<int, Table_MechanismInfo> mechanismList = new Dictionary<int, Table_MechanismInfo>();
		//家族相关表
		public static Dictionary<int, Table_FireTemplate> fireMap = new Dictionary<int, Table_FireTemplate>();
		public static Dictionary<int, Table_FireEvolveTemplate> fireEvolveMap = new Dictionary<int, Table_FireEvolveTemplate>();
		public static Dictionary<int, Table_FirePropsTemplate> firePropMap = new Dictionary<int, Table_FirePropsTemplate>();
		private static List<Table_MessageSoundInfo> list_messagesound = new List<Table_MessageSoundInfo>();
		static List<Table_SoundListInfo> list_sound = new List<Table_SoundListInfo>();
        static Dictionary<int, Table_MonsterInfo> MonsterContentList = new Dictionary<int, Table_MonsterInfo>();
        /// <summary>
        /// Groups map monster rows by map id; each list keeps the order in which rows were added
        /// and may hold repeats.
        /// </summary>
        static Dictionary<int, List<Table_MapMonster>> mapMonsterDir = new Dictionary<int, List<Table_MapMonster>>();

		public static Dictionary<int, Table_FireOpenConsume> fireOpenConsumeList = new Dictionary<int, Table_FireOpenConsume>();
		public static List<Table_FireBillboardInfo> fireBillboardInfoList = new List<Table_FireBillboardInfo>();
		public static List<Table_FireKnowledgeInfo> fireKnowledgeInfoList = new List<Table_FireKnowledgeInfo>();

		//模型信息表
		public static Dictionary<int, Table_ModelInfo> npclist = new Dictionary<int, Table_ModelInfo>();

        #region 活动表的函数
        /// <summary>
        /// A later row with the same id replaces the stored object, so item ids already appended to
        /// the old object's ItemList stay with that old object and are not carried over.
        /// </summary>
        public static void AddTable_RewardActivity(Table_RewardActivity rl)
        {
            if (RewardActivityTable.ContainsKey(rl.id))
            {
                RewardActivityTable[rl.id] = rl;
            }
            else
            {
                RewardActivityTable.Add(rl.id, rl);
            }
        }
        /// <summary>
        /// The item is stored whatever its actId, but it is linked into the parent's ItemList only
        /// when that activity is already loaded, so activity rows must be added first. Adding the
        /// same actItemId twice replaces the stored item and appends its id to ItemList a second
        /// time.
        /// </summary>
        public static void AddTable_RewardActivityItems(Talbe_RewardActivityItems sf)
        {
            if (RewardActivityItemTable.ContainsKey(sf.actItemId))
            {
                RewardActivityItemTable[sf.actItemId] = sf;
            }
            else
            {
                RewardActivityItemTable.Add(sf.actItemId, sf);
            }
            if (RewardActivityTable.ContainsKey(sf.actId))
            {
                RewardActivityTable[sf.actId].ItemList.Add(sf.actItemId);
            }
        }
        /// <summary>
        /// Returns null for an unknown id rather than throwing.
        /// </summary>
        public static Table_RewardActivity GetActivityByID(int id)
        {
            if (RewardActivityTable.ContainsKey(id))
            {
                return RewardActivityTable[id];
            }
            return null;
        }
        public static Talbe_RewardActivityItems GetActivityItemByID(int id)
        {
            if (RewardActivityItemTable.ContainsKey(id))
            {
                return RewardActivityItemTable[id];
            }
            return null;
        }
        /// <summary>
        /// Scans every activity and overwrites the result on each match, so with several matches it
        /// returns the last one in the dictionary's enumeration order; with no match it returns
        /// null.
        /// </summary>
        public static Table_RewardActivity GetActivityByActivityType(ActivityType state)
        {
            Table_RewardActivity temVo = null;
            foreach (Table_RewardActivity tliv in RewardActivityTable.Values)
            {
                if (tliv.actType == (int)state)
                {
                    temVo = tliv;
                }
            }
            return temVo;
        }
        /// <summary>
        /// Returns whatever Table_RewardActivity.LoadTable reports; parsing and storing happen
        /// inside that call.
        /// </summary>
        public static bool InitRewardActivityTable(string text)
        {
            return Table_RewardActivity.LoadTable(text);
        }
        #endregion

		#region 移动配置表
		static List<Table_MoveJianTouContent> moveJianToulist = new List<Table_MoveJianTouContent>();
		
		public static void AddMoveJianTouConfig(Table_MoveJianTouContent info)
		{
			moveJianToulist.Add(info);
		}
		/// <summary>
		/// Returns the live list, not a copy, so a caller that changes it changes the stored table.
		/// </summary>
		public static List<Table_MoveJianTouContent> GetMoveJianTouConfig()
		{
			return moveJianToulist;
		}
		/// <summary>
		/// Assigns a new empty list instead of clearing the old one, so a list obtained earlier
		/// from GetMoveJianTouConfig keeps its old rows.
		/// </summary>
		public static void CleraMoveJianTouConfig()
		{
			moveJianToulist = new List<Table_MoveJianTouContent>();
		}
		#endregion
		
		#region MovieList配置表
		static List<Table_MovieListContent> movielist = new List<Table_MovieListContent>();
		
		public static void AddMovieListConfig(Table_MovieListContent info)
		{
			movielist.Add(info);
		}
		/// <summary>
		/// Returns the live list, not a copy.
		/// </summary>
		public static List<Table_MovieListContent> GetMovieListConfig()
		{
			return movielist;
		}
		/// <summary>
		/// Assigns a new list, so references handed out earlier by GetMovieListConfig keep the old
		/// rows.
		/// </summary>
		public static void CleraMovieListConfig()
		{
			movielist = new List<Table_MovieListContent>();
		}
		#endregion
		
		#region MovieGoTo配置表
		static Dictionary<string, Table_MovieGoToContent> movieGoTolist = new Dictionary<string, Table_MovieGoToContent>();
		
		public static void AddMovieGoToConfig(Table_MovieGoToContent info)
		{
			if (movieGoTolist.ContainsKey(info.name))
			{
				movieGoTolist[info.name] = info;
			}
			else
			{
				movieGoTolist.Add(info.name, info);
			}
		}
		/// <summary>
		/// Returns the row's skip value for the name, or 0 when no row has that name; a row whose
		/// skip is 0 therefore looks the same as a missing one.
		/// </summary>
		public static int GetMovieGoToConfig(string name)
		{
			Table_MovieGoToContent info = null;
			if (movieGoTolist.TryGetValue(name, out info))
			{
				return info.skip;
			}
			else
			{
				return 0;
			}
		}
		#endregion

		#region LoopTask常量配置表
		/// <summary>
		/// Filled by AddLoopTaskInfo, which uses Dictionary.Add, so a repeated id throws
		/// ArgumentException.
		/// </summary>
		public static Dictionary<int, Table_LoopTaskInfo> loopTaskCase = new Dictionary<int, Table_LoopTaskInfo>();
		#endregion

		#region 个人试炼常量配置表
		public static Dictionary<int, Table_PersonalChallengeContent> personalChallengeLevel = new Dictionary<int, Table_PersonalChallengeContent>();

		static List<Table_PersonalChallengeRewardContent> personalChallengeReward = new List<Table_PersonalChallengeRewardContent>();

		#endregion

		#region 游戏参数表
		static Dictionary<int, Table_StrengthConsumeContent> strengthConsumeContentDic = new Dictionary<int, Table_StrengthConsumeContent>();
		/// <summary>
		/// Keyed by a string made of level and property type joined by a dash, built the same way
		/// on add and on lookup.
		/// </summary>
		static Dictionary<string, Table_StrengthPropertyContent> strengthPropertyContentDic = new Dictionary<string, Table_StrengthPropertyContent>();
		#endregion
		
		static Dictionary<int, Table_MapConfigInfo> mapConfigInfoDic = new Dictionary<int, Table_MapConfigInfo>();
		
		#region 地图表
		static List<Table_MapInfo> maplist = new List<Table_MapInfo>();
		/// <summary>
		/// Set by LoadMap or the curMap setter and read by GetCurrentSlgMapResourcePath.
		/// </summary>
		static Table_MapInfo _curmap = null;
		/// <summary>
		/// Holds the result of Table_MapInfo.LoadTable from TableInitMapList; LoadMap refuses to
		/// run until it is true.
		/// </summary>
		static bool bInit = false;
		#endregion
		#region 游戏默认参数表
		static Dictionary<string, string> gameParamsDic = new Dictionary<string, string>();
		#endregion
		#region 自动确认包 local
		/// <summary>
		/// Set of resource paths, with root prefix and extension removed, built by
		/// TableInitLocalConfig; values are written as 0 and only the keys are consulted.
		/// </summary>
		static Dictionary<string, byte> localLoadConfig = new Dictionary<string, byte>();
		#endregion
		#region 加载文字
		static List<Table_LoadingTxt> loadingtxtList = new List<Table_LoadingTxt>();
		/// <summary>
		/// Level used for the last filtered loading-text lookup; starting at -1 means a first call
		/// with any other level builds temList.
		/// </summary>
		static float lastLv = -1;
		/// <summary>
		/// Cached rows that matched lastLv, reused while the same level is asked for again.
		/// </summary>
		static List<Table_LoadingTxt> temList;
		#endregion
		
		//大对象池和界面层级深度
		static Dictionary<string, Table_PoolManager> poolManagerDic = new Dictionary<string, Table_PoolManager>();
		static Dictionary<string, Table_UIWindowDepth> uiWindowDepthDic = new Dictionary<string, Table_UIWindowDepth>();
		
		/// <summary>
		/// Pool of blockInfo objects recycled by ClearMapRectInfo and ClearMapBlockList and handed
		/// out again by getFreeBlockInfo; Queue.Synchronized makes each single call on the queue
		/// thread-safe.
		/// </summary>
		static Queue reUseBlockQueue = Queue.Synchronized(new Queue());

		//从回收队列中取一个阻挡信息
		public static blockInfo getFreeBlockInfo()
		{
			// The Count check and the Dequeue run under one lock, so two callers cannot both see
			// the last pooled item and race for it.
			lock ("abc")
			{
				if (reUseBlockQueue.Count > 0)
				{
					blockInfo info = reUseBlockQueue.Dequeue() as blockInfo;
					// An entry that is null or not a blockInfo is replaced by a fresh object
					// instead of being returned.
					if (info == null)
					{
						return new blockInfo();
					}
					// Recycled objects are reset again on the way out, even though the clear
					// methods already reset them before enqueuing.
					info.reSet();
					return info;
				}
				return new blockInfo();
			}
		}

		/// <summary>
		/// Drops every pooled object; later getFreeBlockInfo calls allocate new ones until a clear
		/// method refills the pool.
		/// </summary>
		public static void ClearBlockQueue()
		{
			reUseBlockQueue.Clear();
		}

		/// <summary>
		/// Null or empty paths count as absent; otherwise this tests membership in the set built by
		/// TableInitLocalConfig, so a path must be given without the resource root and without its
		/// extension.
		/// </summary>
		public static bool LocalExistsPath(string p)
		{
			if (string.IsNullOrEmpty(p))
			{
				return false;
			}
			return localLoadConfig.ContainsKey(p);
		}
		
		#region 游戏参数表
		/// <summary>
		/// Last write wins for a repeated key.
		/// </summary>
		public static void AddGameParamsToDic(string key, string value)
		{
			if (gameParamsDic.ContainsKey(key))
			{
				gameParamsDic[key] = value;
			}
			else
			{
				gameParamsDic.Add(key, value);
			}
		}
		/// <summary>
		/// Returns null rather than throwing for an unknown key, so callers must handle null before
		/// parsing the value.
		/// </summary>
		public static string GetGameParamsByKey(string key)
		{
			if (gameParamsDic.ContainsKey(key))
			{
				return gameParamsDic[key];
			}
			return null;
		}
		#endregion
		#region 场景参数表
		public static void AddMapConfigInfoToDic(Table_MapConfigInfo info)
		{
			if (mapConfigInfoDic.ContainsKey(info.mapId))
			{
				mapConfigInfoDic[info.mapId] = info;
			}
			else
			{
				mapConfigInfoDic.Add(info.mapId, info);
			}
		}
		public static Table_MapConfigInfo GetMapConfigInfo(int mapId)
		{
			if (mapConfigInfoDic.ContainsKey(mapId))
			{
				return mapConfigInfoDic[mapId];
			}
			return null;
		}
		#endregion
		#region 强化表
		/// <summary>
		/// Builds the key from level and type, for example level 3 and type 2 give "3-2";
		/// GetIntensifyProperty must build the same string to find the row.
		/// </summary>
		public static void AddStrengthPropertyContentToDic(Table_StrengthPropertyContent info)
		{
			string strKey = info.strengthLevel + "-" + info.propertyType;
			if (strengthPropertyContentDic.ContainsKey(strKey))
			{
				strengthPropertyContentDic[strKey] = info;
			}
			else
			{
				strengthPropertyContentDic.Add(strKey, info);
			}
		}
		
		/// <summary>
		/// Instance method, unlike its neighbours, so it needs a TableManager object; returns null
		/// when no row matches the level and type pair.
		/// </summary>
		public Table_StrengthPropertyContent GetIntensifyProperty(int StrengthGrade, int propertyType)
		{
			Table_StrengthPropertyContent info = null;
			strengthPropertyContentDic.TryGetValue(StrengthGrade + "-" + propertyType, out info);
			return info;
		}
		
		public static void AddStrengthConsumeContentToDic(Table_StrengthConsumeContent info)
		{
			if (strengthConsumeContentDic.ContainsKey(info.strengthLevel))
			{
				strengthConsumeContentDic[info.strengthLevel] = info;
			}
			else
			{
				strengthConsumeContentDic.Add(info.strengthLevel, info);
			}
		}
		
		/// <summary>
		/// Looks up the row for the next level, not the given one: grade 4 reads the row stored
		/// with strengthLevel 5, and the highest grade yields null when no higher row exists.
		/// </summary>
		public static Table_StrengthConsumeContent GetIntensifyConsumeInfo(int StrengthGrade)
		{
			Table_StrengthConsumeContent info = null;
			strengthConsumeContentDic.TryGetValue((StrengthGrade + 1), out info);
			return info;
		}
		#endregion
		#region 成就表
		public static void AddAchievementInfoToDic(Table_AchievementInfo info)
		{
			if (achievementInfoDic.ContainsKey(info.id))
			{
				achievementInfoDic[info.id] = info;
			}
			else
			{
				achievementInfoDic.Add(info.id, info);
			}
		}

		/// <summary>
		/// 怪物数值模型
		/// </summary>
		/// <param name="info"></param>
		public static void AddMonsterNumericalModelDic( Table_Monster_Numerical_Model info )
		{
			// Keyed by level, so each level has at most one model; a later row for the same level
			// replaces the earlier one.
			if( monsterNumericalModelDic.ContainsKey( info.level ) )
			{
				monsterNumericalModelDic[ info.level ] = info;
			}
			else
			{
				monsterNumericalModelDic.Add( info.level , info );
			}
		}

		public static Table_AchievementInfo GetAchievementInfoById(int id)
		{
			Table_AchievementInfo info = null;
			achievementInfoDic.TryGetValue(id, out info);
			return info;
		}
		#endregion
		#region ResourceLocation表的操作
		public static void AddResourceLocation(Table_ResourceLocation rl)
		{
			if(TabResourceLocation.ContainsKey(rl.id))
			{
				TabResourceLocation[rl.id] = rl;
			}
			else
			{
				TabResourceLocation.Add(rl.id,rl);
			}
		}
		
		/// <summary>
		/// Exposes the live dictionary, so callers can add or remove rows without going through
		/// AddResourceLocation.
		/// </summary>
		public static Dictionary<int,Table_ResourceLocation> GetTableResourceLocation
		{
			get 
			{
				return TabResourceLocation;
			}
		}
		#endregion

		#region UpLevelInfo 玩家升级基本数据表
		public static void AddUpLevelInfoToDic(Table_UpLevelInfo info)
		{
			if (upLevelInfoDic.ContainsKey(info.level))
			{
				upLevelInfoDic[info.level] = info;
			}
			else
			{
				upLevelInfoDic.Add(info.level, info);
			}
		}

		/// <summary>
		/// Falls back to the row keyed 1 when the level is missing and more than one row is loaded;
		/// with zero or one row a missing level returns null. For example, with levels 1 to 100
		/// loaded, level 150 returns the level 1 row.
		/// </summary>
		public static Table_UpLevelInfo GetUpLevelInfoFromLevel(int level)
		{
			if (upLevelInfoDic.ContainsKey(level))
			{
				return upLevelInfoDic[level];
			}
			else
			{
				if (upLevelInfoDic.Count > 1)
				{
					return upLevelInfoDic[1];
				}
			}
			return null;
		}
		#endregion
		
		#region TableContent表的操作
		
		////////////// 物品显示表 ///////头
		
		public static void AddItemContent(Table_ItemContent item)
		{
			if (TabItemContent.ContainsKey(item.id))
			{
				TabItemContent[item.id] = item;
			}
			else
			{
				TabItemContent.Add(item.id, item);
			}
		}
		
		public static Table_ItemContent GetItemContent(int modelId)
		{
			if (TabItemContent.ContainsKey(modelId))
			{
				return TabItemContent[modelId];
			}
			return null;
		}
		
		public static void AddTaskContent(Table_TaskContent task)
		{
			if (TabTaskContent.ContainsKey(task.questId))
			{
				TabTaskContent[task.questId] = task;
			}
			else
			{
				TabTaskContent.Add(task.questId, task);
			}
		}
		
		public static Table_TaskContent GetTaskContent(int key)
		{
			if(TabTaskContent.ContainsKey(key))
			{
				return TabTaskContent[key];
			}
			return null;
		}

		//战魂副本
		public static void AddSoulFightContent(Table_SoulFightContent sf)
		{
			if(TabSoulFightContent.ContainsKey(sf.id))
			{
				TabSoulFightContent[sf.id] = sf;
			}
			else
			{
				TabSoulFightContent.Add(sf.id,sf);
			}
		}
		
		public static Table_SoulFightContent GetSoulfightContent(int key)
		{
			if(TabSoulFightContent.ContainsKey(key))
			{
				return TabSoulFightContent[key];
			}
			return null;
		}
		
		public static void AddSoulFightNode(int key , Table_SoulFightNode node)
		{
			if(TabSoulFightContent.ContainsKey(key))
			{
				// Nodes attach to a realm already stored under the key; nodes for an unknown realm
				// are dropped, so realm rows must load first.
				TabSoulFightContent[key].AddNodes(node);
			}
		}
		
		public static void AddSoulSoulFightPools(int key, Table_SoulFightPools node)
		{
			if(TabSoulFightContent.ContainsKey(key))
			{
				// Pools follow the same rule as nodes: dropped when the realm has not been added
				// yet.
				TabSoulFightContent[key].AddPools(node);
			}
		}
		
		//通过nodeId 获取当前境界
		public static Table_SoulFightContent GetSoulfightContentByNodeId(int id)
		{
			// Copies the values and scans each realm's node list; returns the first realm in
			// enumeration order that holds the node id, or null when none does.
			List<Table_SoulFightContent> temtl = new List<Table_SoulFightContent> (TabSoulFightContent.Values);
			for(int i = 0;i<temtl.Count;i++)
			{
				for(int j = 0;j<temtl[i].nodeslist.Count;j++)
				{
					Table_SoulFightNode temt = temtl[i].nodeslist[j];
					
					if(temt.nodeId == id)
					{
						return temtl[i];
					}
				}
			}
			return null;
		}
		
		public static List<Table_SoulFightContent> GetSoulfightContentList(int index)
		{
			List<Table_SoulFightContent> ret = new List<Table_SoulFightContent>();
			
			// Keeps realms whose id lies strictly between index*22000 and (index+1)*22000; for
			// index 1 that is 22001 to 43999, so the two bound values themselves are never
			// included.
			int nextMax = (index + 1) * 22000;
			int currMax = index * 22000;
			
			List<Table_SoulFightContent> table = new List<Table_SoulFightContent> (TabSoulFightContent.Values);
			for(int i = 0;i<table.Count;i++)
			{
				Table_SoulFightContent content = table[i];
				if(content.id < nextMax && content.id > currMax)
				{
					ret.Add(content);
				}
			}
			return ret;
		}
		
		public static int GetSoulfightContentCount()
		{
			return TabSoulFightContent.Count;
		}
		
		public static Table_SoulFightContent GetNextSoulfightContent(int currRealmId)
		{
			// The next realm is found by adding 1000 to the current id, for example 5000 looks up
			// 6000; null when that id was never added.
			if(TabSoulFightContent.ContainsKey(currRealmId+1000))
			{
				return TabSoulFightContent[currRealmId + 1000];
			}
			return null;
		}
		
		public static string DouHun_GetRealmByNodeId(int nodeId)
		{
			// Walks realms in enumeration order and searches only those whose id is below nodeId;
			// the first realm whose id is not below nodeId ends the search with null, so the
			// result depends on realms having been added in ascending id order.
			List<Table_SoulFightContent> table = new List<Table_SoulFightContent> (TabSoulFightContent.Values);
			for(int i = 0;i<table.Count;i++)
			{
				Table_SoulFightContent realm = table[i];
				if(nodeId > realm.id)
				{
					for(int j = 0;j<realm.nodeslist.Count;j++)
					{
						Table_SoulFightNode temt = realm.nodeslist[j];
						if(temt.nodeId == nodeId)
						{
							return temt.name;
						}
					}
				} 
				else
				{
					return null;
				}
			}
			return null;
		}

		public static void AddBuffEffectContent(Table_BuffEffectContent content)
		{
			if(TabBuffEffectContent.ContainsKey(content.id))
			{
				TabBuffEffectContent[content.id] = content;
			}
			else
			{
				TabBuffEffectContent.Add(content.id,content);
			}
		}
		
        /// <summary>
        /// Appends without a key, so duplicates are kept and every gang-skill lookup scans the
        /// whole list.
        /// </summary>
        public static void AddGangSkill(Table_Gang_Skill skill)
        {
            gangSkillList.Add(skill);
        }
		

        public static Table_BuffEffectContent GetBuffInfo(int buffid)
		{
			Table_BuffEffectContent info = null;
			if (TabBuffEffectContent.TryGetValue(buffid, out info))
			{
				return info;
			}
			return null;
		}

        //无双羽翼
        public static void AddWingsscrollsContent(Table_WingsscrollsContent content)
        {
            // Keyed by Level, so one content row per level; scrolls are attached to it afterwards
            // by AddWingsscroll.
            if (TabWingsscrollsContent.ContainsKey(content.Level))
            {
                TabWingsscrollsContent[content.Level] = content;
            }
            else
            {
                TabWingsscrollsContent.Add(content.Level, content);
            }
        }

        //无双羽翼卷轴
        public static void AddWingsscroll(int key, Table_Wingsscroll node)
        {
            // A scroll for a level that has no content row yet is dropped, so the level rows must
            // be added first.
            if (TabWingsscrollsContent.ContainsKey(key))
            {
                TabWingsscrollsContent[key].Addscroll(node);
            }
        }

        //无双羽翼外形
        public static void AddWindwingsShow(Table_Wind_wingsShow content)
        {
            // Keyed by itemNum; a later row with the same itemNum replaces the earlier one.
            if (TabWind_wingsShow.ContainsKey(content.itemNum))
            {
                TabWind_wingsShow[content.itemNum] = content;
            }
            else
            {
                TabWind_wingsShow.Add(content.itemNum, content);
            }
        }
        //无双羽翼
        public static Table_WingsscrollsContent GetWingsscrollsContent(int key)
        {
            if (TabWingsscrollsContent.ContainsKey(key))
            {
                return TabWingsscrollsContent[key];
            }
            return null;
        }

        //无双羽翼外形
        public static Table_Wind_wingsShow GetWingsShow(int key)
        {
            if (TabWind_wingsShow.ContainsKey(key))
            {
                return TabWind_wingsShow[key];
            }
            return null;
        }

        //无双养成
        public static void AddWindMake(Table_WindMakeContent content)
        {
            if (TabWindMakeContent.ContainsKey(content.id))
            {
                TabWindMakeContent[content.id] = content;
            }
            else
            {
                TabWindMakeContent.Add(content.id, content);
            }
        }
        public static Table_WindMakeContent GetWindMakeContent(int key)
        {
            if (TabWindMakeContent.ContainsKey(key))
            {
                return TabWindMakeContent[key];
            }
            return null;
        }

        //无双养成
        public static Dictionary<int, Table_WindMakeContent> GetWindMakeContentList()
        {
            // Returns the live dictionary, not a copy.
            return TabWindMakeContent;
        }
		#endregion

		#region 阻挡信息
		public static List<blockInfo> GetMapBlockInfo(string key)
		{
			// Takes the same lock as AddMapBlockList and ClearMapBlockList; the returned list is
			// the stored one, not a copy, and null means the key has never been added.
			lock (mapBlockList)
			{
				List<blockInfo> ret = null;
				mapBlockList.TryGetValue(key, out ret);
				return ret;
			}
		}
		#endregion
		#region 区域信息
		public static List<blockInfo> GetMapRectInfo()
		{
			return mapRectList;
		}
		/// <summary>
		/// Both this property and GetMapRectInfo return the live list; the setter swaps in a new
		/// list without touching rectListGroup.
		/// </summary>
		public static List<blockInfo> MapRectInfo
		{
			get { return mapRectList; }
			set { mapRectList = value; }
		}
		#endregion
		#region 区域组信息
		//区域组表 index:GridMonster_Can ==》 bool 
		static Dictionary<int, bool> rectListGroup = new Dictionary<int, bool>();
		
		/// <summary>
		/// Returns a copy of the distinct val values recorded by AddMapRectInfo, in the
		/// dictionary's enumeration order.
		/// </summary>
		public static List<int> GetRectGroupInfo()
		{
			return new List<int>(rectListGroup.Keys);
		}
		#endregion
		#region 跳转点信息
		static List<JumpPointData> mapJumpPointList = new List<JumpPointData>();
		
		/// <summary>
		/// Returns the live list, so ClearJumpPointList also empties any list a caller is holding.
		/// </summary>
		public static List<JumpPointData> GetJumpPointList()
		{
			return mapJumpPointList;
		}
		
		public static void ClearJumpPointList()
		{
			mapJumpPointList.Clear();
		}
		
		public static void AddJumpPointInfo(JumpPointData data)
		{
			mapJumpPointList.Add(data);
		}
		#endregion
		/// <summary>
		/// Every rect is appended, but its val enters rectListGroup only once, so the group set
		/// stays free of duplicates; ClearMapRectInfo empties the list but leaves rectListGroup as
		/// it was.
		/// </summary>
		public static void AddMapRectInfo(blockInfo info)
		{
			mapRectList.Add(info);
			if (!rectListGroup.ContainsKey(info.val))
			{
				rectListGroup.Add(info.val, true);
			}
		}
		
		public static void ClearMapRectInfo()
		{
			// Pops from the end so each RemoveAt is cheap, resets each non-null entry and pushes
			// it into the reuse pool; the final Clear runs on a list that is already empty.
			while (mapRectList.Count > 0)
			{
				blockInfo temp = mapRectList[mapRectList.Count - 1];
				mapRectList.RemoveAt(mapRectList.Count - 1);
				if (temp != null && reUseBlockQueue != null)
				{
					temp.reSet();
					reUseBlockQueue.Enqueue(temp);
				}
			}
			mapRectList.Clear();
		}
		public static void AddTransPoint(int key, Table_TransPointContent node)
		{
			// Only the first node for a key is kept and passed to TransPointFinder.ReadTrans;
			// later nodes with the same key are ignored, not replaced.
			if(!transPoinContentList.ContainsKey(key))
			{
				transPoinContentList.Add(key, node);
                TransPointFinder.getInstance().ReadTrans(node);
			}
		}
		
		public static List<Table_TransPointContent> GetTransPointByMapId(int mapId)
		{
			// Scans every transfer point and returns a new list, empty when the map has none.
			List<Table_TransPointContent> ret = new List<Table_TransPointContent>();
			foreach (Table_TransPointContent vo in transPoinContentList.Values)
			{
				if (vo.mMapId == mapId)
				{
					ret.Add(vo);
				}
			}
			return ret;
		}
		
		public static void AddMapBlockList(blockInfo info, string key)
		{
			// Creating the list for a new key happens under the lock, so concurrent adds cannot
			// create two lists for one key.
			lock (mapBlockList)
			{
				if (!mapBlockList.ContainsKey(key))
				{
					mapBlockList[key] = new List<blockInfo>();
				}
				mapBlockList[key].Add(info);
			}
		}
		
		public static void ClearMapBlockList(string key)
		{
			lock (mapBlockList)
			{
				// Returns at once for a null or empty key; for a known key it recycles each entry
				// into the pool and leaves an empty list under the key, so GetMapBlockInfo then
				// returns an empty list rather than null.
				if (string.IsNullOrEmpty(key))
				{
					return;
				}
				if(mapBlockList.ContainsKey(key))
				{
					blockInfo temp;
					List<blockInfo> tempList = mapBlockList[key];
					while (tempList != null && tempList.Count > 0)
					{
						temp = tempList[tempList.Count - 1];
						tempList.RemoveAt(tempList.Count - 1);
						if (temp != null)
						{
							temp.reSet();
							reUseBlockQueue.Enqueue(temp);
						}
					}
					mapBlockList[key].Clear();
				}
			}
		}
		
		/// <summary>
		/// Keyed by the npcid argument rather than a field of the row; last write wins.
		/// </summary>
		public static void AddSkillContent(int npcid, Table_SkillContent aNpc)
		{
			if (SkillContentList.ContainsKey(npcid))
			{
				SkillContentList[npcid] = aNpc;
			}
			else
			{
				SkillContentList.Add(npcid, aNpc);
			}
		}
		public static Table_SkillContent GetSkillContent(int npcid)
		{
			Table_SkillContent temTable = null;
			if (SkillContentList.TryGetValue(npcid, out temTable))
			{
				return temTable;
			}
			return null;
		}
		
		/// <summary>
		/// Returns a new list, empty when no gang skill has that level.
		/// </summary>
		public static List<Table_Gang_Skill> GetGangSkillByLevel(int level)
		{
            return gangSkillList.FindAll(skill=>{
                return skill.level == level;
            });
		}

        /// <summary>
        /// 获取传送师所有该技能等级信息
        /// </summary>
        public static List<Table_Gang_Skill> GetGangSkillByGroupAndSkillId(int group, int skillId)
        {
            // Returns every row matching both group and skill id, one per level when the data
            // holds each level once.
            return gangSkillList.FindAll(sk => {
                return sk.group_id == group && sk.skillId == skillId;
            });
        }

        /// <summary>
        /// 获取具体等级传送技能信息
        /// </summary>
        public static Table_Gang_Skill GetGangSkillByGroupAndSkillIdAndLevel(int group,int skillId,int skillLeve)
        {
            // Returns the first match in insertion order, or null.
            return gangSkillList.Find(sk => { return sk.group_id == group && sk.skillId == skillId && sk.level == skillLeve; });
        }
		
		//添加技能等级信息
		public static void AddSkill_LevelContent(int key , Table_SkillLevelDesct node)
		{
			// Level descriptions attach to the skill row stored under the same key; without it
			// they are dropped, so skill content must load before its levels.
			if(SkillContentList.ContainsKey(key))
			{
				SkillContentList[key].AddLevels(node);
			}
		}
		
		public static void AddSkillLevelUp(int key , Table_SkillLevelup value)
		{
			if(SkillLevelupList.ContainsKey(key))
			{
				SkillLevelupList[key] = value;
			}
			else
			{
				SkillLevelupList.Add(key, value);
			}
		}
		
		public static Table_SkillLevelup GetSkillLevelUpByKey(int key)
		{
			Table_SkillLevelup rtn = null;
			SkillLevelupList.TryGetValue(key,out rtn);
			return rtn;
		}
		
		/// <summary>
		/// Returns the live dictionary, not a copy.
		/// </summary>
		public static Dictionary<int,Table_SkillLevelup> getSkillLevelsList()
		{
			return SkillLevelupList;
		}
		
		//添加日常活动的数据
		public static void AddActivityContent(int groupID, Table_ActivityInFo vo)
		{
			// Groups rows by activity_group, not by the groupID argument, and also indexes them by
			// id. Re-adding an id replaces it in the id index but appends it to its group again,
			// so the group list can hold both the old and the new row.
			if (!groupActivity.ContainsKey(vo.activity_group))
			{
				groupActivity[vo.activity_group] = new List<Table_ActivityInFo>();
			}
			groupActivity[vo.activity_group].Add(vo);
			if (xmlActivityList.ContainsKey(vo.id))
			{
				xmlActivityList[vo.id] = vo;
			}
			else
			{
				xmlActivityList.Add(vo.id, vo);
			}
		}
		
		public static void AddInstanceContent(int instanceID , Table_InstanceInfo sf)
		{
			if(xmlInstanceList.ContainsKey(instanceID))
			{
				xmlInstanceList[instanceID] = sf;
			}
			else
			{
				xmlInstanceList.Add(instanceID,sf);
			}
		}

        //获取副本参数
        public static Table_InstanceInfo getXMLInstanceVoByID(int instanceID)
        {
            if (!xmlInstanceList.ContainsKey(instanceID))
            {
                return null;
            }
            return xmlInstanceList[instanceID];
		}

		//获取副本组参数
		public static Dictionary<int,Table_InstanceGroups> getXMLInstanceGroup()
		{
			return xmlInstanceGroupList;
		}

		/// <summary>
		/// Extra instance rows attach to an instance already stored under instanceID and are
		/// dropped otherwise, so instances must load first.
		/// </summary>
		public static void AddInstanceChongGuanContent(int instanceID, Table_InstanceChongGuan sf)
		{
            if (xmlInstanceList.ContainsKey(instanceID))
            {
                xmlInstanceList[instanceID].ChongguanTypeData.Add(sf);
            }
		}
        /// <summary>
        /// Same rule as the row above: progress units for an unknown instance are dropped.
        /// </summary>
        public static void AddInstanceProgressunitsContent(int instanceID, Table_InstanceProgressunits sf)
        {
            if (xmlInstanceList.ContainsKey(instanceID))
            {
                xmlInstanceList[instanceID].progressUnits.Add(sf);
            }

        }

		public static void AddInstanceGroupsContent(int groupID, Table_InstanceGroups sf)
		{
			// When groupID is already present the row replaces it under groupID; otherwise it is
			// added under sf.id, so the key of a new group comes from the row, not from the
			// argument.
			if(xmlInstanceGroupList.ContainsKey(groupID))
			{
				xmlInstanceGroupList[groupID] = sf;
			}
			else
			{
				xmlInstanceGroupList.Add(sf.id,sf);
			}
		}

		public static void AddInstGroupConsumeunitsContent(int groupID, Table_InstGroupConsumeunits sf)
		{
			// Inside a group, consumption rows are keyed by entryTimes and a repeated count
			// replaces the earlier row; rows for an unknown group are dropped, so groups must load
			// first.
			if(xmlInstanceGroupList.ContainsKey(groupID))
			{
                if (xmlInstanceGroupList[groupID].consumeInfoList.ContainsKey(sf.entryTimes))
                {
                    xmlInstanceGroupList[groupID].consumeInfoList[sf.entryTimes] = sf;
                }
                else
                {
                    xmlInstanceGroupList[groupID].consumeInfoList.Add(sf.entryTimes, sf);
                }
			}
		}

        //获取副本组参数
        public static Table_InstanceGroups getXMLInstanceGroupVoByid(int zid)
        {
            if (!xmlInstanceGroupList.ContainsKey(zid))
            {
                return null;
            }
            return xmlInstanceGroupList[zid];
        }

        //获取日常列表(不含越级活动状态)
        public static Table_ActivityInFo getXMLActivityVoByID(int activityID)
        {
            if (!xmlActivityList.ContainsKey(activityID))
            {
                return null;
            }
            return xmlActivityList[activityID];
        }


		public static void AddNpcConfig(int npcid, Table_NpcContent aNpc)
		{
			if (npcContentList.ContainsKey(npcid))
			{
				npcContentList[npcid] = aNpc;
			}
			else
			{
				npcContentList.Add(npcid, aNpc);
			}
		}
		
		//通过模型id，找到对应的npc组合
		public static Table_NpcContent GetNpcConfig(int npcid)
		{
			Table_NpcContent temTable = null;
			if (npcContentList.TryGetValue(npcid, out temTable))
			{
				return temTable;
			}
			return null;
		}

 
        //通过地图ID，获取所有该场景中的npcList
        public static Table_NpcContent[] GetNpcList(int mapid)
        {
            // Copies the values and filters by mapID, returning a new array that is empty when the
            // map has no NPCs.
            List<Table_NpcContent> arr = new List<Table_NpcContent>();
            List<Table_NpcContent> npclist = new List<Table_NpcContent>(npcContentList.Values);
            for (int i = 0; i < npclist.Count; i++)
            {
                Table_NpcContent npc = npclist[i];
                if (npc.mapID == mapid)
                {
                    arr.Add(npc);
                }
            }
            return arr.ToArray();
        }

        public static IEnumerable<Table_NpcContent> NpcContentListIter
        {
            // A live view over the dictionary's values; adding NPCs while iterating it makes the
            // enumerator throw InvalidOperationException.
            get { return npcContentList.Values; }
        }
		public static Dictionary<int, Table_NpcContent> GetNpcContentList
		{
			get { return npcContentList; }
		}

		#region 采集物相关
		public static void AddCollectConfig(int modelId, Table_CollectContent collectContent)
		{
			if (collectContentList.ContainsKey(modelId))
			{
				collectContentList[modelId] = collectContent;
			}
			else
			{
				collectContentList.Add(modelId, collectContent);
			}
		}
		
		public static Table_CollectContent GetCollectConfig(int modelId)
		{
			Table_CollectContent temTable = null;
			if (collectContentList.TryGetValue(modelId, out temTable))
			{
				return temTable;
			}
			return null;
		}
		
		public static bool GetCurrModelLimit(int modelId)
		{
			Table_CollectContent temTable = null;
			if (collectContentList.TryGetValue(modelId, out temTable))
			{
				// True only when the collect row exists and its questLimit is 1 or 2; any other
				// value, or an unknown model, gives false.
				return temTable.questLimit == 1 || temTable.questLimit == 2;
			}
			return false;
		}
		#endregion
		
		
		public static void AddVipPriviledge(int id, Table_PrivilegeModeContent info)
		{
			if (vipPrivilegeModeContentList.ContainsKey(id))
			{
				vipPrivilegeModeContentList[id] = info;
			}
			else
			{
				vipPrivilegeModeContentList.Add(id, info);
			}
		}
		
		
		public static Table_PrivilegeModeContent GetVipPriviledge(int id)
		{
			Table_PrivilegeModeContent temTable = null;
			vipPrivilegeModeContentList.TryGetValue(id, out temTable);
			return temTable;
		}
		
		//添加vip等级信息
		public static void AddVipInfo(int level,Table_VipModeContent info)
		{
			if(TabVipModeInfo.ContainsKey(level))
			{
				TabVipModeInfo[level] = info;
			}else
			{
				TabVipModeInfo.Add(level,info);
			}
		}
		
		public static Table_VipModeContent GetVipModeInfo(int level)
		{
			Table_VipModeContent temt = null;
			TabVipModeInfo.TryGetValue(level,out temt);
			return temt;
		}		

		#region 红颜
		public static void AddBeautyLV(int level, int exp)
		{
			if (TabhongYanExpContentList.ContainsKey(level))
			{
				TabhongYanExpContentList[level] = exp;
			}
			else
			{
				TabhongYanExpContentList.Add(level, exp);
			}
		}
		
		public static int GetBeautyLV(int level)
		{
			// Uses the indexer, so an unknown level throws KeyNotFoundException; callers must pass
			// a level loaded through AddBeautyLV.
			return TabhongYanExpContentList[level];
		}
		
		public static void AddBeautyInitMeat(int time, Table_BeautyInitMateContent info)
		{
			if( TabHongYanClickContentList.ContainsKey( time ) )
			{
				TabHongYanClickContentList[time] = info;
			}
			else
			{
				TabHongYanClickContentList.Add(time, info);
			}
		}
		
		public static Table_BeautyInitMateContent GetBeautyInitMeat(int time)
		{
			if( TabHongYanClickContentList.ContainsKey( time ) )
			{	
				return TabHongYanClickContentList[ time ];
			}
			else
			{
				return null;
			}
		}
		
		
		public static void AddBeauty(int id, Table_BeautyContent info)
		{
			if (hongYanRoleContentList.ContainsKey(id))
			{
				hongYanRoleContentList[id] = info;
			}
			else
			{
				hongYanRoleContentList.Add(id, info);
			}
		}
		
		public static Table_BeautyContent GetBeauty(int id)
		{
			// Uses the indexer, so an unknown id throws KeyNotFoundException instead of returning
			// null.
			return hongYanRoleContentList[id];
		}
		
		public static Table_BeautyContent GetBeautyByBodyID(int bodyID)
		{
			// Returns the first beauty in enumeration order whose bodyId matches, or null.
			List<Table_BeautyContent> templist = new List<Table_BeautyContent>(hongYanRoleContentList.Values);
			for (int i = 0; i < templist.Count; i++)
			{
				if (templist[i].bodyId == bodyID)
				{
					return templist[i];
				}
			}
			return null;
		}

		public static Dictionary<int, Table_BeautyContent> GetAllBeauty()
		{
			return hongYanRoleContentList;
		}

		#endregion
		//书籍
		public static void AddBookModelInfo(int id, Table_BookModelInfo info)
		{
			if (bookModelInfoList.ContainsKey(id))
			{
				bookModelInfoList[id] = info;
			}
			else
			{
				bookModelInfoList.Add(id, info);
			}
		}
		
		public static Table_BookModelInfo GetBookModelInfoById(int id)
		{
			Table_BookModelInfo info = null;
			if (bookModelInfoList.TryGetValue(id, out info))
			{
				return info;
			}
			return null;
		}
		//消息表
		public static void AddTipMsgContentToDic(Table_TipMsgContent tip)
		{
			if (tipMsgContentDic.ContainsKey(tip.id))
			{
				tipMsgContentDic[tip.id] = tip;
			}
			else
			{
				tipMsgContentDic.Add(tip.id, tip);
			}
		}
		
		public static string GetTipMsg(int itemid)
		{
			// Id 0 returns at once, and both id 0 and unknown ids give string.Empty, never null.
			if (itemid == 0)
			{
				return string.Empty;
			}
			Table_TipMsgContent temTable = null;
			if (tipMsgContentDic.TryGetValue(itemid, out temTable))
			{
				return temTable.value;
			}
			return string.Empty;
		}
		
		public static string[] GetMsgPos(int itemId)
		{
			// Id 0 logs an error and returns null; otherwise the row's msgPos is split on commas,
			// so "1,3" gives two entries. Unknown ids return null.
			if (itemId == 0)
			{
				TDebug.LogError("unavaliable id");
				return null;
			}
			Table_TipMsgContent temTable = null;
			if (tipMsgContentDic.TryGetValue(itemId, out temTable))
			{
				return temTable.msgPos.Split(',');
			}
			return null;
		}
		
		public static string GetTipMsg(int itemid, string replaceItem)
		{
			// Replaces every "$1" in the template; an empty or missing template comes back as
			// string.Empty.
			string str = GetTipMsg(itemid);
			if (!string.IsNullOrEmpty(str))
			{
				str = str.Replace("$1", replaceItem);
			}
			return str;
		}
		
		public static string GetTipMsg(int itemid, string replaceItem1, string replaceItem2)
		{
			string str = GetTipMsg(itemid);
			if (!string.IsNullOrEmpty(str))
			{
				// "$1" is replaced before "$2", so if the first replacement text itself contains
				// "$2" that text is replaced by the second argument as well.
				str = str.Replace("$1", replaceItem1);
				str = str.Replace("$2", replaceItem2);
			}
			return str;
		}
		
		public static string GetTipMsg(int itemid, Dictionary<string, string> replaces)
		{
			string str = GetTipMsg(itemid);
			if (!string.IsNullOrEmpty(str))
			{
				// Applies each key as a literal placeholder in enumeration order; for example
				// {"#n#": "3"} turns "Get #n# items" into "Get 3 items", and later keys also act
				// on text inserted by earlier ones.
				List<string> keyCods = new List<string>(replaces.Keys);
				for (int i = 0; i < keyCods.Count; i++)
				{
					string key = keyCods[i];
					str = str.Replace(key, replaces[key]);
				}
			}
			return str;
		}
		//资源管理器
		public static void AddAssetInfo(Table_AssetInfo info)
		{
			// Keyed by the asset string; last write wins.
			if (TabAssetInfo.ContainsKey(info.asset))
			{
				TabAssetInfo[info.asset] = info;
			}
			else
			{
				TabAssetInfo.Add(info.asset, info);
			}
		}
		
		public static Table_AssetInfo GetAssetInfo(string key)
		{
			if (TabAssetInfo.ContainsKey(key))
			{
				return TabAssetInfo[key];
			}
			return null;
		}
		//剧情表
		public static void AddStory(int id, Table_StoryContent info)
		{
			if (storyContentList.ContainsKey(id))
			{
				storyContentList[id] = info;
			}
			else
			{
				storyContentList.Add(id, info);
			}
		}
		
		public static Table_StoryContent GetStory(int id)
		{
			Table_StoryContent temTable = null;
			storyContentList.TryGetValue(id, out temTable);
			return temTable;
		}
		
		public static void AddIconContent(Table_Icon icon)
		{
			if (IconContenList.ContainsKey(icon.id))
			{
				IconContenList[icon.id] = icon;
			}
			else
			{
				IconContenList.Add(icon.id, icon);
			}
		}
		
		public static Table_Icon GetIconInfoById(int id)
		{
			Table_Icon temTable;
			if (IconContenList.TryGetValue(id, out temTable))
			{
				return temTable;
			}
			return null;
		}

		//家族对应表
		public static void AddFireTemplate(Table_FireTemplate table)
		{
			if (fireMap.ContainsKey(table.id))
			{
				fireMap[table.id] = table;
			}
			else
			{
				fireMap.Add(table.id,table);
			}
		}
		
		public static void AddFireEvolveTemplate(Table_FireEvolveTemplate table)
		{
			if (fireEvolveMap.ContainsKey(table.nid))
			{
				fireEvolveMap[table.nid] = table;
			}
			else
			{
				fireEvolveMap.Add(table.nid,table);
			}
		}
		
		public static void AddFirePropsTemplate(Table_FirePropsTemplate table)
		{
			if (firePropMap.ContainsKey(table.propId))
			{
				firePropMap[table.propId] = table;
			}
			else
			{
				firePropMap.Add(table.propId,table);
			}
		}
		
		public static void AddFireOpenConsume(Table_FireOpenConsume table)
		{
			if (fireOpenConsumeList.ContainsKey((int)table.id))
			{
				fireOpenConsumeList[(int)table.id] = table;
			}
			else
			{
				fireOpenConsumeList.Add((int)table.id,table);
			}
		}
		
		/// <summary>
		/// Appended without a key, so duplicates are kept.
		/// </summary>
		public static void AddFireBillboardInfo(Table_FireBillboardInfo sf)
		{
			fireBillboardInfoList.Add(sf);
		}
		public static void AddFireKnowledgeInfo(Table_FireKnowledgeInfo sf)
		{
			fireKnowledgeInfoList.Add(sf);
		}
		
		public static Table_FireEvolveTemplate GetEvoTempById(int id)
		{
			Table_FireEvolveTemplate temTable = null;
			if (fireEvolveMap.TryGetValue(id, out temTable))
			{
				return temTable;
			}
			return null;
		}
		
		public static List<Table_FireEvolveTemplate> GetEvoTempListByPid(int nid)
		{
			// Collects every evolve template whose pid equals the given id, in enumeration order;
			// the list is new and may be empty.
			List<Table_FireEvolveTemplate> tempList = new List<Table_FireEvolveTemplate>();
			foreach (Table_FireEvolveTemplate vo in fireEvolveMap.Values)
			{
				if (vo.pid == nid)
				{
					tempList.Add(vo);
				}
			}
			return tempList;
		}
		
		public static bool IsMutationInNode(int nid)
		{
			// Counts templates whose pid equals nid and returns true only for two or more: one
			// match gives false, two give true.
			int mutationCount = 0;
			foreach (Table_FireEvolveTemplate vo in fireEvolveMap.Values)
			{
				if (vo.pid == nid)
				{
					mutationCount++;
				}
			}
			if (mutationCount > 1)
			{
				return true;
			}
			return false;
		}
		
		public static Table_FireEvolveTemplate GetFireTempNode(int nid)
		{
			// Scans values for nid; since AddFireEvolveTemplate keys by nid, this finds the same
			// row as GetEvoTempById.
			foreach (Table_FireEvolveTemplate vo in fireEvolveMap.Values)
			{
				if (vo.nid == nid)
				{
					return vo;
				}
			}
			return null;
		}
		
		public static Table_FireTemplate GetFireTempById(int id)
		{
			Table_FireTemplate temTable = null;
			if (fireMap.TryGetValue(id, out temTable))
			{
				return temTable;
			}
			return null;
		}
		
		/// <summary>
		/// Gets the model info.
		/// </summary>
		/// <returns>The model info.</returns>
		/// <param name="id">Identifier.</param>
		public static Table_ModelInfo GetModelInfo(int id)
		{
			if (npclist.ContainsKey(id))
			{
				return npclist[id];
			}
			return null;
		}
		
		/// <summary>
		/// 获取武器特效
		/// </summary>
		/// <returns>The weaponeffect URL.</returns>
		/// <param name="RoleId">武器物品id.</param>
		/// <param name="grade">强化等级.</param>
		public static string GetWeaponeEffectUrl(int RoleId, int grade)
		{
			// Returns the effect name of the first weapon-effect entry whose grade equals the
			// given grade; null when the model or a matching grade is missing.
			Table_ModelInfo temd = GetModelInfo(RoleId);
			if (temd == null)
			{
				return null;
			}
			List<Table_WeaponEff> temtl = temd.weaponefflist;
			for (int i = 0; i < temtl.Count; i++)
			{
				Table_WeaponEff teme = temtl[i];
				if (teme.grade == grade)
				{
					return teme.effname;
				}
			}
			return null;
		}
		
		public static string GetModelPathById(int id)
		{
			Table_ModelInfo temd = GetModelInfo(id);
			if (temd != null)
			{
				return temd.strFileName;
			}
			return null;
		}
		
		/// <summary>
		/// Gets the other effect URL.
		/// </summary>
		/// <returns>The other effect URL.</returns>
		/// <param name="id">character id .</param>
		public static string GetOtherEffectUrl(int id)
		{
			Table_ModelInfo teml = GetModelInfo(id);
			if (teml != null)
			{
				return teml.bindeff;
			}
			return null;
		}
		#region 添加ModelInfo信息
		public static void AddTableModelInfo(Table_ModelInfo t)
		{
			if (npclist.ContainsKey(t.mID))
			{
				npclist[t.mID] = t;
			}
			else
			{
				npclist.Add(t.mID, t);
			}
		}
		
		/// <summary>
		/// Jump parts attach to an existing model row and are dropped when the model id has not
		/// been added yet, so model rows must load first.
		/// </summary>
		public static void addJump2ModelInfo(int key, Table_JumpPartInfo value)
		{
			Table_ModelInfo temt = GetModelInfo(key);
			if (temt != null)
			{
				temt.addJumpList(value);
			}
		}
		
		/// <summary>
		/// Weapon effects follow the same rule and are dropped for an unknown model id.
		/// </summary>
		public static void addWeaponEff2ModelInfo(int key, Table_WeaponEff value)
		{
			Table_ModelInfo temt = GetModelInfo(key);
			if (temt != null)
			{
				temt.addWeaponEffList(value);
			}
		}
		#endregion
		#region Mount 信息
		public static void AddMountContent(Table_MountContent mc)
		{
			if (TabMountContent.ContainsKey(mc.tempId))
			{
				TabMountContent[mc.tempId] = mc;
			}
			else
			{
				TabMountContent.Add(mc.tempId, mc);
			}
		}
		
		public static Table_MountContent GetMountContent(int id)
		{
			if (TabMountContent.ContainsKey(id))
			{
				return TabMountContent[id];
			}
			return null;
		}
		
		public static Table_MountContent GetMountContentByBodyID(int id)
		{
			// Scans mounts by modelId and returns the first match in enumeration order, or null.
			List<Table_MountContent> templist = new List<Table_MountContent>(TabMountContent.Values);
			for (int i = 0; i < templist.Count; i++)
			{
				if (templist[i].modelId == id)
				{
					return templist[i];
				}
			}
			return null;
		}
		#endregion
		
		public static void AddSkillGui_IDInfo(int id, Table_SkillGuiId info)
		{
			if (skillGuiIDList.ContainsKey(id))
			{
				skillGuiIDList[id] = info;
			}
			else
			{
				skillGuiIDList.Add(id, info);
			}
		}
		
		/// <summary>
		/// Looks up by dictionary key and returns the row's id field, or -1 when the key is absent.
		/// </summary>
		public static int GetSkillGui_IDBySkillKey(int key)
		{
			Table_SkillGuiId vo = null;
			if (skillGuiIDList.TryGetValue(key, out vo))
			{
				return vo.id;
			}
			return -1;
		}
		
		/// <summary>
		/// Uses the same lookup as the method above but returns the row's key field, again -1 when
		/// absent.
		/// </summary>
		public static int GetSkillKeyBySkillID(int ID)
		{
			Table_SkillGuiId vo = null;
			if (skillGuiIDList.TryGetValue(ID, out vo))
			{
				return vo.key;
			}
			return -1;
		}
		
		// 声音表功能函数
		public static void AddSoundInfoList(Table_SoundListInfo sf)
		{
			list_sound.Add(sf);
		}
		
		public static void AddMessageSoundInfoList(Table_MessageSoundInfo sf)
		{
			list_messagesound.Add(sf);
		}
		
		/// <summary>
		/// The list is unkeyed, so this linear scan returns the first row with the id and a later
		/// duplicate is never returned.
		/// </summary>
		public static Table_SoundListInfo GetSoundInfo(int nId)
		{
			for (int i = 0; i < list_sound.Count; i++)
			{
				Table_SoundListInfo temVo = list_sound[i];
				if (temVo.id == nId)
				{
					return temVo;
				}
			}
			return null;
		}
		
		public static Table_MessageSoundInfo GetMessageSoundInfo(int nId)
		{
			for (int i = 0; i < list_messagesound.Count; i++)
			{
				Table_MessageSoundInfo temVo = list_messagesound[i];
				if (temVo.messageid == nId)
				{
					return temVo;
				}
			}
			return null;
		}

        //地图怪物表功能函数
        public static void AddMapMonster(int mapId, Table_MapMonster monster)
        {
            // Creates the per-map list on first use and appends afterwards.
            if (mapMonsterDir.ContainsKey(mapId))
            {
                mapMonsterDir[mapId].Add(monster);
            }
            else
            {
                List<Table_MapMonster> list = new List<Table_MapMonster>();
                list.Add(monster);
                mapMonsterDir.Add(mapId, list);
            }
        }

        //通过地图ID，获取地图怪物列表
        public static List<Table_MapMonster> GetMapMonsterListByMapId(int mapId)
        {
            // Returns the live list, or null rather than an empty list for a map with no monsters.
            if (mapMonsterDir.ContainsKey(mapId))
            {
                return mapMonsterDir[mapId];
            }
            return null;
        }

		//怪物表功能函数
		public static void AddMonsterInfo(int modelId, Table_MonsterInfo sf)
		{
			if (MonsterContentList.ContainsKey(modelId))
			{
				MonsterContentList[modelId] = sf;
			}
			else
			{
				MonsterContentList.Add(modelId, sf);
			}
		}

		public static Table_MonsterInfo GetMonsterConfig(int modelId)
		{
			Table_MonsterInfo temTable = null;
			if (MonsterContentList.TryGetValue(modelId, out temTable))
			{
				return temTable;
			}
			return null;
		}
		
        //权限场景表功能函数：所有场景的初始化加载
		public static void AddMapInfo(Table_MapInfo sf)
		{
			// Appended without a key; GetMapInfo returns the first row with a given mID.
			maplist.Add(sf);
		}

        public static Table_MapInfo curMap
        {
            get { return _curmap; }
            set { _curmap = value; }
        }

        //根据地图id加载场景
        public static bool LoadMap(int mapid)
        {
            // Refuses to run until TableInitMapList has loaded the map table successfully.
            if (!bInit)
            {
                return false;
            }
            Table_MapInfo mapinfo = GetMapInfo(mapid);
            // curMap is overwritten even when the id is unknown, so a failed load leaves no
            // current map and GetCurrentSlgMapResourcePath then returns null.
            curMap = mapinfo;
            if (curMap != null)
            {
                // Fog and ambient settings are applied only for a found map; otherwise the
                // previous scene's render settings stay in place.
                InitAmbientLigth(curMap);
            }
            return curMap == null ? false : true;
        }

		private static void InitAmbientLigth(Table_MapInfo info)
		{
			// Only the exact string "True" enables fog, and ambient light is set only inside this
			// branch, so a map with fog off keeps the previous ambient colour.
			if (info.fogenable.Equals("True"))
			{
				// An unrecognised fogmode leaves RenderSettings.fogMode unchanged, while density,
				// distances and colours are still applied.
				if (info.fogmode.Equals("Exponential"))
				{
					RenderSettings.fogMode = FogMode.Exponential;
				}
				else if (info.fogmode.Equals("Linear"))
				{
					RenderSettings.fogMode = FogMode.Linear;
				}
				else if (info.fogmode.Equals("ExponentialSquared"))
				{
					RenderSettings.fogMode = FogMode.ExponentialSquared;
				}
				RenderSettings.fogDensity = info.density;
				RenderSettings.fogStartDistance = info.startdistance;
				RenderSettings.fogEndDistance = info.enddistance;
				// Colours come from comma-separated strings whose first three parts become red,
				// green and blue, for example "0.5,0.6,0.7"; fewer than three parts throws
				// IndexOutOfRangeException.
				RenderSettings.fogColor = new Color(TTools.GetFloatFromString(info.fogcolor.Split(',')[0]), TTools.GetFloatFromString(info.fogcolor.Split(',')[1]), TTools.GetFloatFromString(info.fogcolor.Split(',')[2]));
                RenderSettings.ambientLight = new Color(TTools.GetFloatFromString(info.ambientcolor.Split(',')[0]), TTools.GetFloatFromString(info.ambientcolor.Split(',')[1]), TTools.GetFloatFromString(info.ambientcolor.Split(',')[2]));
			}
		}
		
		public static Table_MapInfo GetMapInfo(int id)
		{
			for (int i = 0; i < maplist.Count; i++)
			{
				if (maplist[i].mID == id)
				{
					return maplist[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Finds the maplist row with the current map's mID; null when no current map is set or no
		/// row matches.
		/// </summary>
		public static string GetCurrentSlgMapResourcePath()
		{
			for (int i = 0; i < maplist.Count; i++)
			{
				if (curMap != null && maplist[i].mID == curMap.mID)
				{
					return maplist[i].slgMapResoucePath;
				}
			}
			return null;
		}
		static List<Table_ChengHaoInfo> chengHaoList = new List<Table_ChengHaoInfo>();
		public static void AddChengHao(Table_ChengHaoInfo sf)
		{
			chengHaoList.Add(sf);
		}
		/// <summary>
		/// Attaches the property to the first title whose id equals tid and stops; properties for
		/// titles not yet added are dropped, so titles must load first.
		/// </summary>
		public static void AddChengHaoProperities(Table_ChengHaoInfoProperties sf)
		{
			for (int i = 0; i < chengHaoList.Count; i++)
			{
				if (chengHaoList[i].id == sf.tid)
				{
					chengHaoList[i].properties.Add(sf);
					break;
				}
			}
		}
		public static List<Table_ChengHaoInfo> GetChengHaoInfo()
		{
			return chengHaoList;
		}
		
		
		public static Table_ChengHaoInfo GetChengHaoInfo(int id)
		{
			for (int i = 0; i < chengHaoList.Count; i++)
			{
				if (chengHaoList[i].id == id)
				{
					return chengHaoList[i];
				}
			}
			return null;
		}
		
		#region 询情机关表
		public static void AddMechanismList(int id, Table_MechanismInfo model)
		{
			// The first row for an id wins; later duplicates are ignored.
			if (!mechanismList.ContainsKey(id))
			{
				mechanismList.Add(id, model);
			}
		}
		
		public static Table_MechanismInfo GetMechanismInfoById(int id)
		{
			if (mechanismList.ContainsKey(id))
			{
				return mechanismList[id];
			}
			return null;
		}
		
		//根据地图编号获取副本id
		public static List<int> GetFuBenIdByMapId(int mapid)
		{
			// Collects the instance ids of every challenge on the map and sorts them ascending, so
			// the first entry is the lowest id.
			List<int> ifuBenList = new List<int>();
			foreach(Table_PersonalChallengeContent lInfo in personalChallengeLevel.Values)
			{
				if(lInfo.MapId == mapid)
				{
					ifuBenList.Add (lInfo.InstanceId);
				}
			}
			ifuBenList.Sort();
			return ifuBenList;
		}
		
		public static void AddPersonalChallengeLevelInfo(Table_PersonalChallengeContent linfo)
		{
			// Uses Dictionary.Add, so a second row with the same InstanceId throws
			// ArgumentException.
			personalChallengeLevel.Add(linfo.InstanceId, linfo);
		}
		
		public static Table_PersonalChallengeContent GetPersonalChallengeLevelInfo(int id)
		{
			if(personalChallengeLevel.ContainsKey(id))
			{
				return personalChallengeLevel[id];
			}
			return null;
		}
		
		public static void AddPersonalChallengeRewardInfo(Table_PersonalChallengeRewardContent linfo)
		{
			personalChallengeReward.Add(linfo);
		}
		
		public static List<Table_PersonalChallengeRewardContent> GetPersonalChallengeRewardInfo()
		{
			return personalChallengeReward;
		}

		public static void AddLoopTaskInfo(Table_LoopTaskInfo linfo)
		{
			loopTaskCase.Add(linfo.id, linfo);
		}
		
		public static Table_LoopTaskInfo GetLoopTaskInfo(int id)
		{
			if (loopTaskCase.ContainsKey(id))
			{
				return loopTaskCase[id];
			}
			return null;
		}

		/// <summary>
		/// 获取怪物数值模型根据等级
		/// </summary>
		/// <returns>怪物数值信息.</returns>
		public static Table_Monster_Numerical_Model GetMonsterNumericalModelByLevel( int level)
		{
			Table_Monster_Numerical_Model temTable = null;
			monsterNumericalModelDic.TryGetValue(level, out temTable);
			return temTable;
		}

		/// <summary>
		/// 获取任务奖励经验经验值
		/// </summary>
		/// <returns>奖励获得的经验值.</returns>
		public static int GetTaskRewardExpCount(int expCount, int monsterCount, int currentPercenExp)
		{
			// Chooses one source in priority order: a positive expCount is returned as is;
			// otherwise a positive monsterCount is multiplied by the exp of the monster model at
			// the player's level; otherwise a positive percentage takes that share of the level's
			// exp. Every other case gives 0.
			if (expCount > 0)
			{
				return expCount;
			}
			else
			{
				if( monsterCount > 0 )
				{
					// The player's current level, cast to int, selects the monster model; a level
					// with no model gives 0.
					Table_Monster_Numerical_Model temTable = GetMonsterNumericalModelByLevel( (int)PlayerGameInfo.GetInst().Data.Level );
					if( temTable != null )
					{
						// The model exp is cast to int before multiplying, so 5 monsters at an exp
						// of 120 give 600.
						return monsterCount*( int )temTable.exp;
					}
					return 0;
				}
				else
				{
					if( currentPercenExp > 0 )
					{
						// The percentage is taken of the current level's exp, so 25 percent of
						// 4000 gives 1000; because GetUpLevelInfoFromLevel can fall back to the
						// level 1 row, an unknown level may use that row's exp.
						Table_UpLevelInfo temTable = GetUpLevelInfoFromLevel( (int)PlayerGameInfo.GetInst().Data.Level );
						if( temTable != null )
						{
							//currentPercenExp( 0 - 100 百分比 )
							return (int)(currentPercenExp*temTable.exp/100);
						}
						return 0;
					}
				}
			}
			return 0;
		}
		#endregion

		#region 加载文字
		/// <summary>
		/// With allRandom, picks any row uniformly; otherwise picks among rows with lvmin &lt;= lv
		/// &lt;= lvmax, so lv 10 matches a 1 to 20 row but not a 12 to 30 row. Returns string.Empty
		/// when nothing matches.
		/// </summary>
		public static string GetLoadingTxtByLevel(float lv,bool allRandom = false)
		{
			if (allRandom)
			{
				if (loadingtxtList.Count > 0)
				{
					return loadingtxtList[UnityEngine.Random.Range(0, loadingtxtList.Count)].content;
				}
				else
				{
					return string.Empty;
				}
			}
			// The filtered list is rebuilt only when the level changes, so rows added by
			// AddLoadingTxt after a call at the same level are not seen until another level is
			// asked for.
			if (!lv.Equals(lastLv))
			{
				lastLv = lv;
				temList = loadingtxtList.FindAll(x => x.lvmin <= lv && x.lvmax >= lv);
			}
			if (temList == null || temList.Count <= 0)
			{
				return string.Empty;
			}
			// Random.Range with int arguments excludes the upper bound, so r is always a valid
			// index.
			int r = UnityEngine.Random.Range(0, temList.Count);
			return temList[r].content;
		}
		#endregion
		public static void AddLoadingTxt(Table_LoadingTxt t)
		{
			loadingtxtList.Add(t);
		}
		/// <summary>
		/// Expects the first line to hold the file version and the second the build version, with
		/// every later line a resource path; null or empty text returns before any state is
		/// touched, and text with fewer than two lines fails at strs[1].
		/// </summary>
		public static void TableInitLocalConfig(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			string[] strs = text.Split('\n');
            string str = string.Empty;
            // Starts at index 2 so the two version lines are not treated as paths.
            for (int i = 2; i < strs.Length; i++)
            {
                str = strs[i];
                // Strips the resource root and the extension, so
                // "Assets/InsideRes/Resources/Res/ui/main.prefab" is stored as "ui/main", the form
                // LocalExistsPath expects.
                if (str.Contains("Assets/InsideRes/Resources/Res/"))
                {
                    str = str.Replace("Assets/InsideRes/Resources/Res/", string.Empty);
                }
                string strExe = System.IO.Path.GetExtension(str);
                if (!string.IsNullOrEmpty(strExe))
                {
                    str = str.Replace(strExe, string.Empty);
                }
                // Repeated paths are stored once.
                if (!localLoadConfig.ContainsKey(str))
                {
                    localLoadConfig.Add(str, 0);
                }
            }

            // verNum comes from GlobeBriage when useDll is set and from the file's first line
            // otherwise, while versionInFile always takes the first line.
            if (GlobeBriage.GetInst().useDll)
            {
                FileUnZipManager.GetIns().verNum = GlobeBriage.GetInst().GetClientVersion_Update();
            }
            else
            {
                FileUnZipManager.GetIns().verNum = strs[0];
            }
			FileUnZipManager.GetIns().versionInFile = strs[0];
            CatchCrash.buildver = strs[1];
            // Both versions are also written to PlayerPrefs.
            PlayerPrefs.SetString("buildver", strs[1]);
            PlayerPrefs.SetString("lastVerInFile", strs[0]);
        }
        public static void TableInitResourceLocation(string text, TableContent.OnTableLoadOver loadOver = null)
        {
			// Wraps the parameterless loadOver in an Action<object> so it fits LoadTable's
			// callback; a null loadOver yields a callback that does nothing.
			System.Action<object> callback = (obj)=>{
				if(loadOver != null)
					loadOver();
			};
            Table_ResourceLocation.LoadTable(text, callback);
        }
        public static void TableInitItemContent(string text)
        {
            Table_ItemContent.LoadTable(text);
        }
        public static void TableInitTaskContent(string text)
        {
            Table_TaskContent.LoadTable(text);
        }
        public static void TableInitTipMsgContent(string text)
        {
            Table_TipMsgContent.LoadTable(text);
        }
        public static void TableInitGameParams(string text)
        {
            Table_GameParams.LoadTable(text);
        }
        public static void TableInitSoulFightContent(string text, Action<object> loadOver)
        {
            Table_SoulFightContent.LoadTable(text, loadOver);
        }

        public static void TableTransPointContent(string text)
        {
            // Marks TransPointFinder ready before the transfer points are loaded.
            TransPointFinder.getInstance().isReady = true;
            bool five = Table_TransPointContent.LoadTable(text);
        }

        public static void TableInitBuffEffectContent(string text)
        {
            Table_BuffEffectContent.LoadTable(text);
        }

        public static void TableInitGangSkill(string text)
        {
            Table_Gang_Skill.LoadTable(text);
        }


        public static void TableInitMapConfigInfo(string text)
        {
            Table_MapConfigInfo.LoadTable(text);
        }

		//无双-羽翼-无双羽翼
        public static void TableInitWingsscrollsContent(string text)
        {
            Table_WingsscrollsContent.LoadTable(text);
        }

        //无双-羽翼-无双羽翼造型
        public static void TableInitWingsShow(string text)
        {
            Table_Wind_wingsShow.LoadTable(text);
        }

        public static void TableInitWindMakeContent(string text)
        {
            Table_WindMakeContent.LoadTable(text);
        }

        public static void TableInitSkillContent(string text)
        {
            Table_SkillContent.LoadTable(text);
        }

        public static void TableInitIcon(string text)
        {
            Table_Icon.LoadTable(text);
        }

        public static void TableInitUpLevelInfo(string text)
        {
            Table_UpLevelInfo.LoadTable(text);
        }
        public static void TableMapBlockInfo(string text, Action<object> callback, object parm)
        {
            Table_MapBlockInfo.LoadTable(text, callback, parm);
        }

        public static void TableMapJumpInfo(string text, Action<object> loadBack)
        {
            Table_MapJumpInfo.LoadTable(text, loadBack);
        }

        public static void TableMapRectInfo(string text, Action<object> callback)
        {
            Table_MapRectInfo.LoadTable(text, callback);
        }

        public static void TableInitSkillLevelUp(string text)
        {
            Table_SkillLevelup.LoadTable(text);
        }

        public static void TableInitNpcContent(string text)
        {
            Table_NpcContent.LoadTable(text);
        }
        public static void TableInitCollectContent(string text)
        {
            Table_CollectContent.LoadTable(text);
        }

        public static void TableInitPrivilegeModeContent(string text)
        {
            Table_PrivilegeModeContent.LoadTable(text);
        }

        public static void TableInitVipModeContent(string text)
        {
            Table_VipModeContent.LoadTable(text);
        }

        public static void TableInitBeautyInitMateContent(string text)
        {
            Table_BeautyInitMateContent.LoadTable(text);
        }

        public static void TableInitBeautyContent(string text)
        {
            Table_BeautyContent.LoadTable(text);
        }

        public static void TableInitBeautyLvContent(string text)
        {
            Table_BeautyLvContent.LoadTable(text);
        }

        public static void TableInitAssetInfo(string text, Action<object> callback)
        {
            Table_AssetInfo.LoadTable(text, callback);
		}
		public static void TableMechanismInfo(string text)
		{
			Table_MechanismInfo.LoadTable(text);
		}
		public static void TableInitPoolManager(string text)
		{
			Table_PoolManager.LoadTable(text);
		}	
		public static void TableInitUIWindowDepth(string text)
		{
			Table_UIWindowDepth.LoadTable(text);
		}		
		public static void TableInitStoryContent(string text)
		{
			Table_StoryContent.LoadTable(text);
		}

        public static void TableInitStrengthConsumeContent(string text)
        {
            Table_StrengthConsumeContent.LoadTable(text);
        }

        public static void TableInitStrengthPropertyContent(string text)
        {
            Table_StrengthPropertyContent.LoadTable(text);
        }

        public static void TableInitActivity(string text)
        {
            Table_ActivityInFo.LoadTable(text);
		}

		public static void TableInitAchievement( string text )
		{
			Table_AchievementInfo.LoadTable( text );
		}

        public static void TableInitMapMonster(string text)
        {
            Table_MapMonster.LoadTable(text);
        }

        public static void TableInitMonsterNumericalModel(string text)
        {
            Table_Monster_Numerical_Model.LoadTable(text);
        }

        public static void TableInitInstance(string text)
        {
            Table_InstanceInfo.LoadTable(text);
        }
        public static void TableInitInstGroup(string text)
        {
            Table_InstanceGroups.LoadTable(text);
        }
        public static void TableInitFireTemplate(string text)
        {
            Table_FireTemplate.LoadTable(text);
        }

        public static void TableInitFireEvolveTemplate(string text)
        {
            Table_FireEvolveTemplate.LoadTable(text);
        }
        public static void TableInitFireOpenConsume(string text)
        {
            Table_FireOpenConsume.LoadTable(text);
        }
        public static void TableInitFirePropsTemplate(string text)
        {
            Table_FirePropsTemplate.LoadTable(text);
        }
        public static void TableInitFireBillboardInfo(string text)
        {
            Table_FireBillboardInfo.LoadTable(text);
        }
        public static void TableInitFireKnowledgeInfo(string text)
        {
            Table_FireKnowledgeInfo.LoadTable(text);
        }
        public static void TableInitModelInfo(string text, Action<object> call, Action mainLoadOver)
        {
            Table_ModelInfo.LoadTable(text, call, mainLoadOver);
        }

        public static void TableInitBookModelInfo(string text)
        {
            Table_BookModelInfo.LoadTable(text);
        }

        public static void TableMovieGoToContest(string text)
        {
            Table_MovieGoToContent.LoadTable(text);
        }

        public static void TableMovieListContest(string text)
        {
            Table_MovieListContent.LoadTable(text);
        }

        public static void TableMoveJianTouContest(string text)
        {
            Table_MoveJianTouContent.LoadTable(text);
        }

        public static void TableInitMountContent(string text)
        {
            Table_MountContent.LoadTable(text);
        }

        public static void TableInitSkillGuiId(string text)
        {
            Table_SkillGuiId.LoadTable(text);
        }

        public static void TableInitSoundList(string text, Action<object> callback)
        {
            Table_SoundListInfo.LoadTable(text, callback);
        }

        public static void TableInitMonsterContent(string text)
        {
            Table_MonsterInfo.LoadTable(text);
        }

        public static void TableInitMapList(string text)
        {
            // bInit keeps LoadTable's result, which gates LoadMap.
            bInit = Table_MapInfo.LoadTable(text);
        }

        public static void TableInitTitleContent(string text)
        {
            Table_ChengHaoInfo.LoadTable(text);
        }

        
		public static void TableInitLoadingTxtContent (string text)
		{
			Table_LoadingTxt.LoadTable(text);
		}

        public static void InitLoopTaskInfo(string text)
        {
            Table_LoopTaskInfo.LoadTable(text);
        }

        public static void TableInitPersonChallegeTxtContent(string text)
        {
            Table_PersonalChallengeContent.LoadTable(text);
        }

        public static void TableInitPersonChallegeRewardTxtContent(string text)
        {
            Table_PersonalChallengeRewardContent.LoadTable(text);
        }

		//添加大对象池
		public static void AddPoolManager(Table_PoolManager pm)
		{
			// Null rows and rows without a path are ignored; otherwise the path keys the row and
			// last write wins.
			if(pm == null || string.IsNullOrEmpty(pm.path))
			{
				return;
			}
			if(!poolManagerDic.ContainsKey(pm.path))
			{
				poolManagerDic.Add(pm.path,pm);
			}else{
				poolManagerDic[pm.path] = pm;
			}
		}
		
		//通过路径获取对象池
		public static Table_PoolManager GetPoolManager(string path)
		{
			if(poolManagerDic.ContainsKey(path))
			{
				return poolManagerDic[path];
			}
			return null;
		}	
		
		//添加界面层级深度
		public static void AddUIWindowDepth(Table_UIWindowDepth window)
		{
			// Null rows and rows without a window name are ignored; otherwise the name keys the
			// row and last write wins.
			if(window == null || string.IsNullOrEmpty(window.windowStr))
			{
				return;
			}
			if(!uiWindowDepthDic.ContainsKey(window.windowStr))
			{
				uiWindowDepthDic.Add(window.windowStr,window);
			}
			else
			{
				uiWindowDepthDic[window.windowStr] = window;
			}
		}
		
		//通过界面名获取层级深度
		public static Table_UIWindowDepth GetUIWindowDepth(string str)
		{
			// Null or empty names return null before the dictionary is touched.
			if(string.IsNullOrEmpty(str))
			{
				return null;
			}
			if(uiWindowDepthDic.ContainsKey(str))
			{
				return uiWindowDepthDic[str];
			}
			return null;
		}
		
		/// <summary>
		/// Wraps ReaderPList with no callback and turns a false result into a TableException.
		/// </summary>
		private bool LoadTable(string text, SerializableTable _fun)
		{
			if (!ReaderPList(text, _fun))
			{
				throw TableException.ErrorReader("Load File{0} Fail!!!", new System.Object[] { "Read Table Error" });
			}
			return true;
		}

		public static object TextRead(object obj)
		{
			// Serialises table parsing under one lock, so this method never parses two tables at
			// once.
			lock ("readTable")
			{
				// The hashtable built by ReaderPList carries the text under "t", the row handler
				// under "fun" and the caller's parameter under "parm".
				Hashtable hs = obj as Hashtable;
				string strTxt = hs["t"].ToString();
				SerializableTable function = hs["fun"] as SerializableTable;

				string[] lins = strTxt.Split('\n');
				string[] words = null;
				for (int i = 0; i < lins.Length; i++)
				{
					string line = lins[i];
					// Trailing carriage returns are stripped so files with CRLF endings split the
					// same way; blank lines are skipped.
					line = line.TrimEnd('\r');
					if (!string.IsNullOrEmpty(line))
					{
						words = line.Split('\t');
					}
					else
					{
						continue;
					}
					// The first line is passed with its own first cell as the second argument, so
					// the handler can tell the header row apart; every other line gets parm as a
					// string. If the first line is blank, no line is passed this way.
					if (i == 0)
					{
						function(words, words[0]);
					}
					else
					{
						function(words, hs["parm"].ToString());
					}
				}
				// The parameter object is returned so that the completion callback receives it.
				return hs["parm"];
			}
		}

		public static bool ReaderPList(string text, SerializableTable _fun, Action<object> callBack = null, object parm = null)
		{
			// Empty text counts as success: the callback runs at once with parm and nothing is
			// parsed.
			if (string.IsNullOrEmpty(text))
			{
				if (callBack != null)
				{
					callBack(parm);
				}
				return true;
			}
			Hashtable hs = new Hashtable();
			hs["t"] = text;
			hs["fun"] = _fun;
			// A null parm becomes string.Empty so that TextRead's ToString call on it has a value.
			hs["parm"] = parm == null ? string.Empty : parm;
			ThreadsManager.ThreadProcess readTable = new ThreadsManager.ThreadProcess(TextRead);
			System.Action<object> call = new System.Action<object>((object obj) =>{
				if (callBack != null)
				{
					callBack(obj);
				}
			});
			// Parsing is handed to ThreadsManager with call as its completion, so this returns
			// true before any row is stored, and a true result does not mean the text parsed.
			ThreadsManager.GetInst().CreateThread(readTable, hs, call, 0);
			return true;
		}
	}

}
