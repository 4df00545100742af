/*
 * Drives start-up as a state machine that advances once per tick, and loads every configuration
 * table along the way. Create sets the first wait state. Each VTick then moves one state, so the
 * finish handlers fire on the sixth tick. On the fourth step, LoadConfigXML fetches the
 * resource-location list once and requests every table it names. Table texts come back through
 * LoadTableTextOver, which routes them to TableManager by row id and raises a shared counter;
 * showTips turns that counter into LoginHelper's ConfigP progress value. The finish event depends
 * only on the state and the config flag, not on how many tables have arrived.
 */
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using UnityEngine;
using System;
using System.Collections.Generic;


namespace MelroLix.ARpg.Game
{
    public class GameInitialization : TBaseClass, InterfaceMoudle
    {
        #region HandleEvent

        public delegate void OnInitFinishHander();
        public delegate void OnInitFailHander();

        /// <summary>
        /// Both events are filled only through the constructor. The raise wrappers check for null,
        /// so a null handler argument leaves the event empty and nothing fires.
        /// </summary>
        private event OnInitFinishHander InitFinishEvent;
        private event OnInitFailHander InitFailEvent;

        #endregion

        /// <summary>
        /// UpdateInitState walks these in declared order, one per tick. eInit_NON is the default
        /// before Create and is set again after the finish event; in that state UpdateInitState
        /// does nothing.
        /// </summary>
        private enum EInitState
        {
            eInit_NON,
            eInit_WaitGateOK,
            eInit_WaitServerOK,
            eInit_WaitInitXML,
            eInit_WaitInitXMLOK,
            eInit_WaitInitPackageOK,
            eInit_PackageOK,
            eInit_AllOK

        }

        /// <summary>
        /// Relative path of the resource-location list, appended to
        /// ConstantConfig.DOWNLOAD_XML_PATH.
        /// </summary>
        private const string RESOURCES_LOCATION_PATH = "gameres/resources_location.txt";
        private EInitState m_eState;
        /// <summary>
        /// LoadConfigXML sets this on the fourth step whether or not the list was fetched. VTick
        /// needs it together with eInit_AllOK before firing the finish event.
        /// </summary>
        private bool m_bInitConfigXML;
        private long lNowTime;

        /// <summary>
        /// Stores the finish and fail handlers. PlayEffectManager.GetInstance() is called only for
        /// its effect; its result is discarded.
        /// </summary>
        public GameInitialization(OnInitFinishHander funcInitFinish, OnInitFailHander funcInitFail)
        {
            InitFinishEvent += funcInitFinish;
            InitFailEvent += funcInitFail;
            PlayEffectManager.GetInstance();
        }

        /// <summary>
        /// Starts the sequence at eInit_WaitGateOK and stamps the local time in lNowTime; nothing
        /// advances until VTick runs. Returns false in every case.
        /// </summary>
        public bool Create(InterfaceSourceManager iSourceManager)
        {
            m_eState = EInitState.eInit_WaitGateOK;

            lNowTime = TTools.GetLocalSystemMillilsTime();
            return false;
        }

        public override void VRelease()
        {
        }
        public void VOnApplicationPause()
        {
        }

        public void VOnLevelLoaded()
        {
        }
        /// <summary>
        /// Number of tables finished, failed or returned empty. It is a float so showTips divides
        /// without integer truncation. Nothing here resets it.
        /// </summary>
        private float count = 0;
        /// <summary>
        /// UpdateInitState runs before the check, so the tick that moves eInit_PackageOK to
        /// eInit_AllOK also fires the finish handlers. Setting eInit_NON afterwards stops them from
        /// firing again.
        /// </summary>
        public override void VTick(float deltaTime)
        {
            UpdateInitState();
            if (m_bInitConfigXML && m_eState == EInitState.eInit_AllOK)
            {
                OnInitFinishEvent();
                m_eState = EInitState.eInit_NON;
            }
        }
        private void OnInitFailedEvent()
        {
            if (InitFailEvent != null)
            {
                InitFailEvent.Invoke();
            }
        }

        private void OnInitFinishEvent()
        {
            if (InitFinishEvent != null)
            {
                InitFinishEvent.Invoke();
            }             
        }

        /// <summary>
        /// Each call moves exactly one stage by calling the transition to the next state.
        /// eInit_AllOK and eInit_NON fall to the default and stay put.
        /// </summary>
        private void UpdateInitState()
        {
            switch (m_eState)
            {
                case EInitState.eInit_WaitGateOK:
                {
                    ChangeInitStateToWaitServerOk();
                }
                break;
                case EInitState.eInit_WaitServerOK:
                {
                    ChangeInitStateToWaitInitXML();
                }
                break;
                case EInitState.eInit_WaitInitXML:
                {
                    ChangeInitStateToWaitInitXMLOK();
                }
                break;
                case EInitState.eInit_WaitInitXMLOK:
                {
                    ChangeInitStateToWaitInitPackageOk();
                }
                break;
                case EInitState.eInit_WaitInitPackageOK:
                {
                    ChangeInitStateToPackageOK();
                }
                break;
                case EInitState.eInit_PackageOK:
                {
                    ChangeInitStateToAllOk();
                }
                break;
                default:
                break;
            }
        }

        private void ChangeInitStateToWaitInitXML()//2
        {
            m_eState = EInitState.eInit_WaitInitXML; 
        }

        private void ChangeInitStateToWaitInitXMLOK()//3
        {
            m_eState = EInitState.eInit_WaitInitXMLOK;   
        }

        private void LoadConfigXML()
        {
            // Tables are read once: after a drop, initialization runs again over loaded tables.
            if (TableManager.GetTableResourceLocation.Count == 0)
            {
                LoadResourceslocationListXML();
            }
            // The flag is set right after the list is requested, without waiting for any table
            // callback, so the finish event can fire while tables are still arriving.
            m_bInitConfigXML = true; 
        }

        private void ChangeInitStateToWaitInitPackageOk()//4
        {
            // The state changes before LoadConfigXML runs, so the next tick moves on to
            // eInit_PackageOK whatever the load does.
            m_eState = EInitState.eInit_WaitInitPackageOK;
            LoadConfigXML();                
        }

        void ChangeInitStateToPackageOK()
        {
            m_eState = EInitState.eInit_PackageOK;
        }

        private void ChangeInitStateToWaitServerOk()//1
        {
            GameThread.AddLoadingLog("Connecting gate ok");
            m_eState = EInitState.eInit_WaitServerOK;
        }

        private void ChangeInitStateToAllOk()//5
        {
            m_eState = EInitState.eInit_AllOK;
            GameThread.AddLoadingLog("Recv server list ok");
        }

        #region 初始化游戏数据

        private void LoadResourceslocationListXML()
        {
            // The request carries no user object; its text goes to LoadResourceFormText.
            ResourceLoad.GetIns().LoadTable(ConstantConfig.DOWNLOAD_XML_PATH + RESOURCES_LOCATION_PATH, LoadResourceFormText, null);
        }

        private void LoadSoundConfig()
        {  
        }

        private void ReadMessageSoundConfig(string text, object obj)
        {
        }

        private void ReadSoundConfig(string text, object obj)
        {
        }
        private void LoadResourceFormText(string text, object obj)
        {
            // TableManager builds the resource-location table from the raw text and then calls
            // OnLoadResourceOver.
            TableManager.TableInitResourceLocation(text, OnLoadResourceOver);
        }
        
        /// <summary>
        /// Requests every table in the resource-location list: row 203 first, then every other row
        /// in the order Values yields them. A null row, or row 203 met again in the loop, only
        /// refreshes progress.
        /// </summary>
        private void OnLoadResourceOver()
        {            
            showTips();
            Table_ResourceLocation tab132 = null;
            // If there is no row 203, tab132 stays null and TableLoad ignores it.
            TableManager.GetTableResourceLocation.TryGetValue(203, out tab132);			
            TableLoad(tab132);
            List<Table_ResourceLocation> list = new List<Table_ResourceLocation>(TableManager.GetTableResourceLocation.Values);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && list[i].id != 203)
                {
                    TableLoad(list[i]);
                }
                else
                {
                    showTips();
                }
            }
        }

        /// <summary>
        /// Builds the download path from the row's url without its first character. For example, a
        /// url of "/cfg/npc.txt" becomes DOWNLOAD_XML_PATH + "cfg/npc.txt". The row id is passed as
        /// the callback object, so each id must match a T_RESINFO_TYPE value. A null row does
        /// nothing and is not counted.
        /// </summary>
        private void TableLoad(Table_ResourceLocation tab)
        {            
            if (tab != null)
            {                
                // An empty url makes Substring(1) throw here, outside the try.
                string str = tab.url.Substring(1);        
                try
                {                    
                    ResourceLoad.GetIns().LoadTable(ConstantConfig.DOWNLOAD_XML_PATH + str, LoadTableTextOver, tab.id);

                }
                catch (Exception e)
                {
                    // A failed request is logged and counted as finished, so progress can still
                    // reach 1.
                    CatchCrash.onCatchLog(string.Format("{0} : {1} : {2}", "GameInitialization", e.ToString(), e.StackTrace));
                    count++;
                    showTips();
                }
            }
        }
        /// <summary>
        /// Maps progress onto 0.05 to 1 with p = count / rows * 0.95 + 0.05. For example, 10 of 40
        /// rows gives 0.25 * 0.95 + 0.05 = 0.2875. Once count reaches the row count, ConfigP is
        /// pinned to exactly 1.
        /// </summary>
        void showTips()
        {
            float p = (count / TableManager.GetTableResourceLocation.Values.Count) * 0.95f + 0.05f;
            LoginHelper.GetInstace().ConfigP = p;
            if (count >= TableManager.GetTableResourceLocation.Values.Count)
            {
                LoginHelper.GetInstace().ConfigP = 1f;
            }
        }
        /// <summary>
        /// Callback for each table request. type is the row id that TableLoad boxed; it must be an
        /// int and selects the parser through T_RESINFO_TYPE. The counter rises before the
        /// empty-text check, so an empty reply counts as done but returns without refreshing
        /// progress.
        /// </summary>
        private void LoadTableTextOver(string text, object type)
        {            
            count++;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }                
            int typeId = (int)type;
            switch ((T_RESINFO_TYPE) typeId)
            {
                case T_RESINFO_TYPE.E_NPC:
                    TableManager.TableInitNpcContent(text);
                    break;
                case T_RESINFO_TYPE.E_MONSTER:
                    TableManager.TableInitMonsterContent(text);
                    break;
                case T_RESINFO_TYPE.E_COLLECT:
                    TableManager.TableInitCollectContent(text);
                    break;
                case T_RESINFO_TYPE.E_ITEM:
                    TableManager.TableInitItemContent(text);
                    break;
                case T_RESINFO_TYPE.E_MOUNT:
                    TableManager.TableInitMountContent(text);
                    break;
			    case T_RESINFO_TYPE.E_SKILL:
			        TableManager.TableInitSkillContent(text);
			        break;
			    case T_RESINFO_TYPE.E_ICON:
			        TableManager.TableInitIcon(text);	
			        break;			    
			    case T_RESINFO_TYPE.E_UP_LEVEL:
			        TableManager.TableInitUpLevelInfo(text);
			        break;
			    case T_RESINFO_TYPE.E_TASK:
			        TableManager.TableInitTaskContent(text);
			        break;
			    case T_RESINFO_TYPE.E_WRONGTIP:
			        TableManager.TableInitTipMsgContent(text);
			        break;
			    case T_RESINFO_TYPE.E_GAME_PARAM:
			        TableManager.TableInitGameParams(text);
			        break;
			    case T_RESINFO_TYPE.E_SKILL_LEVEL_UP:
			        TableManager.TableInitSkillLevelUp(text);
			        break;
			    case T_RESINFO_TYPE.E_DOUHUN:
			        System.Action<object> DOUHUN = (object obj) =>
			        {
			            count++;
			            showTips();
			        };
			        // This undoes the count++ made on entry; the DOUHUN callback adds it back and
			        // refreshes progress once TableManager reports the table done. E_NPCLIST and
			        // E_SOUNDLIST follow the same pattern, so progress for these three moves only
			        // on their completion callbacks.
			        count--;
			        TableManager.TableInitSoulFightContent(text, DOUHUN);
			        break;				
			    case T_RESINFO_TYPE.E_STORY:
			        TableManager.TableInitStoryContent(text);
			        break;				
                case T_RESINFO_TYPE.E_INTENSIFY_CONSUME:
                    TableManager.TableInitStrengthConsumeContent(text);
			        break;
			    case T_RESINFO_TYPE.E_INTENSIFY_PROPERTY:
			        TableManager.TableInitStrengthPropertyContent(text);
			        break;
			    case T_RESINFO_TYPE.E_INSTANCE :
			        TableManager.TableInitInstance(text);
			        break;
			    case T_RESINFO_TYPE.E_INSTANCE_GROUP:
			        TableManager.TableInitInstGroup(text);
			        break;
			    case T_RESINFO_TYPE.E_ACTIVITY:
			        TableManager.TableInitActivity(text);
			        break;
			    case T_RESINFO_TYPE.E_NAJIE:
			        TableManager.TableInitAchievement(text);
			        break;
			    case T_RESINFO_TYPE.E_MONSTER_NUMERICAL_MODEL:
			        TableManager.TableInitMonsterNumericalModel(text);
			        break;
			    case T_RESINFO_TYPE.E_MAPMONSTER:
			        TableManager.TableInitMapMonster(text);
			        break;
			    case T_RESINFO_TYPE.E_VIP_MODE:
			        TableManager.TableInitVipModeContent(text);
			        break;
			    case T_RESINFO_TYPE.E_PRIVILEGE_MODE:
			        TableManager.TableInitPrivilegeModeContent(text);
			        break;
			    case T_RESINFO_TYPE.E_BUFF:
			        TableManager.TableInitBuffEffectContent(text);
			        break;
			    case T_RESINFO_TYPE.E_GANG_SKILL:
			        TableManager.TableInitGangSkill(text);
			        break;
			    case T_RESINFO_TYPE.E_TITLE_CONTENT:
			        TableManager.TableInitTitleContent(text);
			        break;
			    case T_RESINFO_TYPE.E_FIRE_CONTENT:
                    TableManager.TableInitFireTemplate(text);
			        break;
			    case T_RESINFO_TYPE.E_FIRE_EVOLUTION:
			        TableManager.TableInitFireEvolveTemplate(text);
			        break;
			    case T_RESINFO_TYPE.E_FIRE_PROP:
			        TableManager.TableInitFirePropsTemplate(text);
			        break;
			    case T_RESINFO_TYPE.E_FIRE_RANK:
			        TableManager.TableInitFireBillboardInfo(text);
			        break;
			    case T_RESINFO_TYPE.E_FIRE_TITLE:
			        TableManager.TableInitFireKnowledgeInfo(text);
			        break;
			    case T_RESINFO_TYPE.E_FIRE_OPEN_SYSTEM_COST:
			        TableManager.TableInitFireOpenConsume(text);
			        break;
			    case T_RESINFO_TYPE.E_MOVIE_GOTO:
			        TableManager.TableMovieGoToContest(text);
			        break;			    
			    case T_RESINFO_TYPE.E_SKILLGUI_ID:
			        TableManager.TableInitSkillGuiId(text);
			        break;			    
			    case T_RESINFO_TYPE.E_DOUYI_MAKE:
			        TableManager.TableInitWindMakeContent(text);
			        break;
			    case T_RESINFO_TYPE.E_DOUYI_SCROLLS:
			        TableManager.TableInitWingsscrollsContent(text);
			        break;
			    case T_RESINFO_TYPE.E_DOUYI_PARAMS:
			        TableManager.TableInitWingsShow(text);
			        break;
			    case T_RESINFO_TYPE.E_BEAUTY:
			        TableManager.TableInitBeautyContent(text);
			        break;
			    case T_RESINFO_TYPE.E_BEAUTY_LV:
			        TableManager.TableInitBeautyLvContent(text);
			        break;
			    case T_RESINFO_TYPE.E_BEAUTY_INITMATE:
			        TableManager.TableInitBeautyInitMateContent(text);
			        break;
			    case T_RESINFO_TYPE.E_TRANSPOINT:
			        TableManager.TableTransPointContent(text);
			        break;
			    case T_RESINFO_TYPE.E_NPCLIST:
			        System.Action<object> npclist = (object obj) =>
			        {
			        };
			        // Completion callback for the model info table: it restores the count,
			        // refreshes progress and calls LoginHelper.step8. The object callback above
			        // does nothing.
			        System.Action npc = () => { 
			                                count++;
			                                showTips();
			                                LoginHelper.GetInstace().step8();
			        };                    
			        count--;
			        TableManager.TableInitModelInfo(text, npclist, npc);
			        break;
			    case T_RESINFO_TYPE.E_MAP:
			        TableManager.TableInitMapConfigInfo(text);
			        break;
			    case T_RESINFO_TYPE.E_SOUNDLIST:
			        // This callback restores the count but does not call showTips, so its step
			        // appears at the next refresh.
			        System.Action<object> soundlist =(object obj)=> 
			        { 
			            count++;			            
			        };
			        count--;
			        TableManager.TableInitSoundList(text, soundlist);
			        break;
			    case T_RESINFO_TYPE.E_MAPLIST:
			        TableManager.TableInitMapList(text);
			        break;
			    case T_RESINFO_TYPE.E_MOVIELIST:
			        TableManager.TableMovieListContest(text);
			        break;
			    case T_RESINFO_TYPE.E_MOVEJIANTOU:
			        TableManager.TableMoveJianTouContest(text);
			        break;
			    case T_RESINFO_TYPE.E_RewardActivity:
			        TableManager.InitRewardActivityTable(text);
			        break;
			    case T_RESINFO_TYPE.E_WARFORGE_MODEL:
			        TableManager.TableMechanismInfo(text);
			        break;
			    case T_RESINFO_TYPE.E_POOLMANAGER:
			        TableManager.TableInitPoolManager(text);
			        break;
			    case T_RESINFO_TYPE.E_LoopTask:
			        TableManager.InitLoopTaskInfo(text);
			        break;
			    case T_RESINFO_TYPE.E_BOOKMODELINFO:
			        TableManager.TableInitBookModelInfo(text);
			        break;
			    case T_RESINFO_TYPE.E_PERSONCHALLEGE:
			        TableManager.TableInitPersonChallegeTxtContent(text);
			        break;
			    case T_RESINFO_TYPE.E_PERSONCHALLEGEREWARD:
			        TableManager.TableInitPersonChallegeRewardTxtContent(text);
			        break;
			    case T_RESINFO_TYPE.E_INTERNATIONAL_TEXT_IN_CODE:
			        StringUtil.Init(text);
			        break;			    			    			    			    
			    // Ids with no matching case are counted as done and their text is dropped.
			    default:
			        break;
			}
            // Refreshes after each table. For the three deferred cases the count is unchanged at
            // this point.
            showTips();		    
        }
        #endregion
    }
}
