/*
 * Runs the cross-server 3v3 arena window: a single shared manager loads the window prefab, binds
 * its KuaFuWindowData, and asks the server for base data each time the window loads. Matchmaking
 * state lives in Match_Type and matchTime, and static delegates that other code assigns are fired
 * by TDelayInvok timers that repeat once per second, keyed by name. During battle, mid_list is
 * split by TeamIndex and mapped onto six slots (1-3 left, 4-6 right); those slots then drive
 * icons, transparency, blood pips and a spinning highlight for the local player. Requests to the
 * server are RequestCommand messages sent without a reply path here, and both server switches go
 * through LoginTo. The small data classes at the end carry player, battle, base-info, reward and
 * countdown values.
 */
using UnityEngine;
using ZLib;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Close resets only some fields (is_get_position, data, mid_list, player_leave_id, window);
    /// others, such as the kill counts, leave_count and the slot maps, keep their values on this
    /// shared instance.
    /// </summary>
    public class KuaFuWindowManager : BaseUIWindowManager
    {
        private KuaFuWindow window;
        public KuaFuWindowData data;
        public bool is_break_server = false;
        /// <summary>
        /// Parameterless callback type shared by the view refresh, result, match-time and team-wait
        /// hooks below.
        /// </summary>
        public delegate void UpdateData();
        public delegate void MatchResult(MATCH_TYPE type);
        //委托:显示MainView界面
        public static KuaFuWindowManager.UpdateData UpdateView;
        //委托:显示结算界面
        public static KuaFuWindowManager.UpdateData ShowResultView;
        //委托:匹配时间
        public static KuaFuWindowManager.UpdateData OnMatchTime;
        //委托:显示3v3自己的Time;
        public static KuaFuWindowManager.UpdateData TeamWaitTime;
        //委托:显示匹配成功还是失败的状态
        public static KuaFuWindowManager.MatchResult OnMatchResult;

        //己方击杀数
        public int a_kill_num = 0;
        //敌方击杀数
        public int b_kill_num = 0;
        public static GameObject my_head_model;
        public bool is_get_my_icon = false;
        //bool型是否获得远程玩家战斗位置
        public bool is_get_position = true;
        //bool是否有玩家逃走
        public bool is_get_leaveid = true;
        //获取所有玩家位置集合
        public Dictionary<int,int> player_position = new Dictionary<int, int>();
        //获取两个队伍职业集合
        public Dictionary<int, int> player_occ = new Dictionary<int, int>();
        //获取退出玩家集合
        public Dictionary<int, int> player_leave_id = new Dictionary<int, int>();
        //已经参战玩家集合
        public Dictionary<int, int> player_has_id = new Dictionary<int, int>();
        //没有参战玩家集合
        public Dictionary<int, int> player_hasnotoin_id = new Dictionary<int, int>();
        //3V3中途玩家列表
        public List<KuaFuPalyerBattleData> mid_list = new List<KuaFuPalyerBattleData>();
        public enum BATTLE_MISSION_TYPE : sbyte
        { 
            Type_3v3=0,//3V3类型
            Type_TianMu=1,//天幕类型
        }

        //状态机
        public enum SHOW_VIEW_TYPE {
            INIT=0,
			MAIN_VIWE,//主界面
			BATTLE_VIEW,//战斗界面
			RESULT_VIEW,//结算界面
			SHOP_VIEW,//商店界面
			RECEIVE_REWARD_VIEW,//领取奖励界面
		}
        //匹配结果
        public enum MATCH_TYPE : sbyte
        {
            /// <summary>
            /// Match_Type returns to Init on timeout, on leaving battle and after the confirm
            /// dialog opens; values after Init number from 1 in declaration order.
            /// </summary>
            Init=0,//默认状态,还没开始
            Personal_Success,//个人匹配
            Team_Success,//团队匹配成功
            Personal_Failure,//个人匹配失败
            Team_Failure,//团队匹配失败
        }
        // 状态机判断变量
        bool m_bATeamBattleResult;
        bool m_bBTeamBattleResult;
        int m_iJiFen;//积分
        int m_iRongYu;//荣誉
        int m_iWeiWang;//威望
        // 匹配状态
        bool m_bOneSelfMatch;//是否你自己
        bool m_bTeamMatch;//是否队伍
        /// <summary>
        /// Elapsed match ticks: MatchTime adds one per tick, KuaFu_Match and ConfirmCallBack set it
        /// back to 0, and GetHMS formats it.
        /// </summary>
        int matchTime = 0;//匹配时间
        SHOW_VIEW_TYPE currView;//状态机界面
        MATCH_TYPE match_type;//匹配信息
        public bool is_all_in = false;
        /// <summary>
        /// Next key for player_leave_id; AddLeaveId post-increments it, so keys run 0, 1, 2 and so
        /// on.
        /// </summary>
        public int leave_count;
        public int hs_not_in_count;
        public bool is_light_myicon = false;
        public bool is_result_type = false;

        /// <summary>
        /// Set to Time.time by KuaFuMatch when a match result arrives.
        /// </summary>
        public float CurrentTime; //各种时间
        public int Minute = 0;
        public int Second = 0;
        public string MinuetLabel;
        public string SecondLabel;
        /// <summary>
        /// Transform of the local player's slot effect; RotationEff spins it each update,
        /// OnDelayShowSpriteEff shows it, and RemoveRotationEff clears it.
        /// </summary>
        private Transform effTran;

        /// <summary>
        /// 0队伍A
        ///1队伍B
        /// </summary>
        public List<KuaFuPlayerData> leftPlayerDataList = new List<KuaFuPlayerData>();//A队伍列表
        public List<KuaFuPlayerData> rightPlayerDataList = new List<KuaFuPlayerData>();//B队伍列表
        /// <summary>
        /// Filled by DivideTwoGroups(list) from entries with TeamIndex 0; the right list takes
        /// TeamIndex 1, and any other index lands in neither.
        /// </summary>
        List<KuaFuPalyerBattleData> left_battle_message = new List<KuaFuPalyerBattleData>();//A队信息列表
        List<KuaFuPalyerBattleData> right_battle_message = new List<KuaFuPalyerBattleData>();//B队信息列表
        List<KuaFuRewardData> rewardDataList = new List<KuaFuRewardData>();//领取奖励列表
        KuaFuUIData m_cKuaFuUIData = new KuaFuUIData();//跨服基本信息

        public KuaFuWindowManager()
        {

        }

        /// <summary>
        /// Creates the instance held in UIManager.kuaFuWindowManager on first use and runs VInit
        /// once, right after construction; later calls return that same object.
        /// </summary>
        public static KuaFuWindowManager GetInst()
        {
            if (UIManager.kuaFuWindowManager == null)
            {
                UIManager.kuaFuWindowManager = new KuaFuWindowManager();
                UIManager.kuaFuWindowManager.VInit();
            }
            return UIManager.kuaFuWindowManager;

        }

        //打开3v3竞技界面
        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
            //关闭主界面的一些窗口
            MainWindowManager.GetInstance().ShowAndHide(false);
        }

        //关闭3v3竞技界面
        public override void Close() 
        {
            //清理全部变量
            if (TDelayInvok.Instance.IsInvoking("ShowTeamWaitTime"))
            {
                TDelayInvok.Instance.CancelInvoke("ShowTeamWaitTime");
            }
            // Only the match-time and team-wait hooks are cleared; UpdateView, ShowResultView and
            // OnMatchResult keep their handlers across Close.
            ClearDelegate();
            // Stops the rotation update and drops effTran before the window is cleaned, because
            // effTran points into this window's prefab.
            RemoveRotationEff();
            if (window!=null&&!string.IsNullOrEmpty(window.currEffPath))
            {
                // The bundle path is read from window, so this has to run before window is cleaned
                // and set to null below.
                ResourceLoad.UnLoadAssetBundle(window.currEffPath, null, false);
            }
            //基础销毁
            base.Close();
            //恢复主界面的一些窗口
            MainWindowManager.GetInstance().ShowAndHide(true);
            // Pairs with AddWindowToList in LoadResObjOk.
            RemoveWindowFromList(window);
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            //所有参数重置
            is_get_position = true;
            data = null;
            // mid_list has to be assigned again before UpdateKillNumAndDie or GetPlayerPosition
            // run, since both read it.
            mid_list = null;
            if (player_leave_id != null)
            {
                player_leave_id.Clear();
            }
            window = null;
            SoundManager.UnLoadSoundRes(WindowSoundSource.KuaFu);
        }

        //清理所有委托
        void ClearDelegate()
        {
            OnMatchTime = null;
            TeamWaitTime = null;
        }

        /// <summary>
        /// Sets the prefab path, UI depth 10 and window type; GetInst calls this once, right after
        /// construction.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/3V3Window";//3v3竞技界面
            nUIdepth = 10;
            WindowType = UIWindowType.KUA_FU;
        }
        //获取所有的Data属性
        public List<KuaFuPlayerData> LeftPlayerDataList
        {
            get { return leftPlayerDataList; }
            set { leftPlayerDataList = value; }
        }
        public List<KuaFuPlayerData> RightPlayerDataList
        {
            get { return rightPlayerDataList; }
            set { rightPlayerDataList = value; }
        }
        public List<KuaFuRewardData> RewardDataList
        {
            get { return rewardDataList; }
            set { rewardDataList = value; }
        }
        public KuaFuUIData UIData
        {
            get { return m_cKuaFuUIData; }
            set { m_cKuaFuUIData = value; }
        }
        //各种类型
        public bool ATeamBattleResult
        {
            get { return m_bATeamBattleResult; }
            set { m_bATeamBattleResult = value; }
        }
        public bool BTeamBattleResult
        {
            get { return m_bBTeamBattleResult; }
            set { m_bBTeamBattleResult = value; }
        }
        public int JiFen
        {
            get { return m_iJiFen; }
            set { m_iJiFen = value; }
        }
        public int RongYu
        {
            get { return m_iRongYu; }
            set { m_iRongYu = value; }
        }
        public int WeiWang
        {
            get { return m_iWeiWang; }
            set { m_iWeiWang = value; }
        }
        public bool OneSelfMatch
        {
            get { return m_bOneSelfMatch; }
            set { m_bOneSelfMatch = value; }
        }
        public bool TeamMatch
        {
            get { return m_bTeamMatch; }
            set { m_bTeamMatch = value; }
        }
        public SHOW_VIEW_TYPE CurrView 
        {
            get { return currView; }
            set { currView = value; }
        }
        public MATCH_TYPE Match_Type
        {
            get { return match_type; }
            set { match_type = value; }
        }
        //资源加载成功调用
        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (obj != null)
            {
                // The window and its data binding are created only when the resource loaded; if
                // obj is null, data keeps its earlier value.
                window = new KuaFuWindow();
                //给prefab实例化挂载KuaFuWindowData脚本,这个脚本包含prefab所有挂载脚本公共信息
                data = UIObject.AddAndCreateConnection<KuaFuWindowData>(m_aObj,null);
                //挂载KuaFuRewardMod脚本,这可以让KuaFuWindowData访问子物体的脚本数据
                UIObject.AddAndCreateConnection<KuaFuRewardMod>(data.mainView.boxMoBan, null);
                tm = data;
                window.Init(data);
                // Pushes the stored kill counts into the new window, so they are shown again after
                // a reopen.
                ChangeKillNum(a_kill_num,b_kill_num);
                //向服务器获得3v3基础信息
                KuaFu_GetData();
                // The window is registered only after Init and the base data request.
                AddWindowToList(window);
            }
            //判断领取对象是否存在，存在就赋值
            if (MainWindowManager.GetInstance().moduleRedTipStates.ContainsKey(3))
            {
                // Copies the red-tip state stored under key 3 onto the reward button's red dot,
                // when that key exists.
                data.mainView.receiveRewardRedTip.SetActive(MainWindowManager.GetInstance().moduleRedTipStates[3]);
            }
            // Runs the open callback last, so callbacks such as ShowCountTime(object) and
            // OpenShowResultView find window built when loading succeeded.
            OnOpenCallBack();
        }
        /// <summary>
        /// Shows or hides the personal match label; does nothing until window and its data exist.
        /// </summary>
        public void SetPerson(bool is_or) { 
        if (window!=null&&window.data != null&&window.data.mainView.personalMatchLabel.gameObject!=null)
{
            window.data.mainView.personalMatchLabel.gameObject.SetActive(is_or);
}
        }
        
        public void SetPersonMatch(bool is_or) {
            if (window != null && window.data != null && window.data.mainView != null&&window.data.mainView.cancelPersonalMatch.gameObject!=null)
            {
                window.data.mainView.cancelPersonalMatch.gameObject.SetActive(is_or);
            }  
        }

        /// <summary>
        /// Copies UIData into window only when window already holds a non-null uiData; a window
        /// whose uiData is null is left as it is.
        /// </summary>
        public void SetUIDataInwindow()
        {
            if (window != null && window.uiData != null && UIData!=null) {
                window.uiData = UIData;
            }
        }

        /// <summary>
        /// Returns true only while window exists, that is between a successful load and Close.
        /// </summary>
        public bool ChangeMyNum()
{
 if (window != null)
{
return true;
}
 return false;
}

        //显示是否是3v3连入
        public void CheckIfNeedReConnectServer()
        {
            // Flags a reconnect only when the current server is the battle server and window is
            // alive.
            if ((GameKuaFu.GetInst().CurrServer == SERVER_TYPE.SERVER_TYPE_BATTLE) && (window!=null))
			{
				window.is_break_server = true;
			}
        }

        /// <summary>
        /// Forwards both counts straight to window, so window must not be null when this is called.
        /// </summary>
        public void ChangeKillNum(int num_a,int num_b)
        {
            window.ChangeCountNum(num_a,num_b);
        }

        /// <summary>
        /// Records the target server on GameKuaFu, connects, then clears PlayerGameInfo's temporary
        /// data; ConfirmCallBack and OnReturnGame both switch servers through here.
        /// </summary>
        public void LoginTo(SERVER_TYPE type)
        {
            GameKuaFu.GetInst().CurrServer = type;
            GameKuaFu.GetInst().ConnectServer();
            PlayerGameInfo.GetInst().ClearAllTemp();
        }

        public static void Message(string str)
        {
        }

        // 显示主界面
        public void ShowMainView() 
        {
            
			{
                // Reads KuaFuWindowData from the loaded root object rather than the data field,
                // and works only while m_aObj exists; it shows the main panel, hides the buy-count
                // and reward panels, and puts both match buttons back in their idle state.
                if (m_aObj != null) 
				{
                    KuaFuWindowData data=m_aObj.GetComponent<KuaFuWindowData>();
					Activity(data.mainView.paenlObj,true);
					Activity(data.mainView.buyCount.panelObj,false);
					Activity(data.rewardView.panelObj,false);
					data.mainView.personalMatchLabel.gameObject.SetActive(true);
					data.mainView.cancelPersonalMatch.gameObject.SetActive(false);
					data.mainView.teamMatchLabel.gameObject.SetActive(true);
					data.mainView.cancelTeamMatch.gameObject.SetActive(false);
					GetInst().TeamMatch = false;
                    // Reports the current Match_Type to OnMatchResult before the main view data is
                    // refreshed.
                    OnMatchResult(GetInst().Match_Type);
					MainViewDataRefresh();
				}
			}
        }

        // 刷新界面显示内容
        public void MainViewDataRefresh()
		{
            if (window != null)
			{
				window.UpdateMainViewData();
			}
		}

        //type:0,个人匹配成功，1团队匹配成功
        public void KuaFuMatch(sbyte type)
        {
            // Any type other than 0 or 1 leaves Match_Type at Init; for example, type 1 gives
            // Team_Success.
            Match_Type = MATCH_TYPE.Init;
            if (type == 0)
            {
                Match_Type = MATCH_TYPE.Personal_Success;
            }
            else if (type == 1)
            {
                Match_Type = MATCH_TYPE.Team_Success;


            }

            if (OnMatchResult != null)
            {
                OnMatchResult(Match_Type);
            }
            GetInst().CurrentTime = Time.time;
            // The MatchTime timer starts only if a handler is assigned to OnMatchTime; it fires at
            // once and then every second until KuaFu_Match or OpenConfirmWindow cancels it by
            // name.
            if (OnMatchTime != null)
            {
                //实现有规律的调用方法
                TDelayInvok.Instance.InvokeRepeating("MatchTime", MatchTime, 0f,1f, null);
            }
        }

        /// <summary>
        /// Starts the ShowTeamWaitTime timer, first call at once and then every second; Close,
        /// OpenConfirmWindow and KuaFu_Match cancel it by that name.
        /// </summary>
        public void AddTeamWaitTimeEvent()
        {
            TDelayInvok.Instance.InvokeRepeating("ShowTeamWaitTime", ShowTeamWaitTime, 0f, 1f, null);
        }

        /// <summary>
        /// Timer callback; cancelCallBack is left unchanged, so the timer repeats until it is
        /// cancelled by name.
        /// </summary>
        private void ShowTeamWaitTime(object obj, ref bool cancelCallBack)
        {
            if (TeamWaitTime != null)
            {
                TeamWaitTime();
            }
        }

        /// <summary>
        /// Stops both timers so matchTime stops counting while the player decides, then shows the
        /// confirm dialog whose answer goes to ConfirmCallBack.
        /// </summary>
        public void OpenConfirmWindow()
        {
            //取消匹配时间方法加入
            TDelayInvok.Instance.CancelInvoke("MatchTime");
            if (TDelayInvok.Instance.IsInvoking("ShowTeamWaitTime"))
            {
                TDelayInvok.Instance.CancelInvoke("ShowTeamWaitTime");
            }
			ConfirmWindowManager.GetInstance.Show (StringUtil.GetText("跨服战场"), StringUtil.GetText("请在{0}秒内点击确认进入跨服竞技场!","&"), 45, true, ConfirmCallBack, null, null, false);
			// Match_Type is reset after the dialog is shown, so later ShowMainView calls report
			// Init.
			Match_Type = MATCH_TYPE.Init;
        }

        //确认是否进入跨服战场
        void ConfirmCallBack(bool state, object parameter)
        {
            // Either answer sets matchTime back to 0.
            matchTime = 0;
			// Declining sends KuaFu_3V3_GoTo(0), sets the view state back to INIT and redraws the
			// main view.
			if (!state)
			{
                Message("   玩家取消进入跨服战场   ");
                KuaFu_3V3_GoTo(0);
				CurrView = SHOW_VIEW_TYPE.INIT;
                GetInst().ShowMainView();
			}
            else
            {
                // Accepting sets the cross-server game state, opens loading if it is not already
                // open, then connects to the battle server.
                TGameState.GetInst().SetGameState(ENUM_TGAMESTATE.GAMESTATE_KUAFU);
                if(!LoadingWindowManager.GetInst().IsOpen)
                    LoadingWindowManager.GetInst().Open();
                LoginTo(SERVER_TYPE.SERVER_TYPE_BATTLE);
            }
        }

        //匹配超时
        public void KuaFuMatchTimeOut()
        {
            // Button and countdown text resets happen only when data exists, but the cancel
            // request (isCancel 1) is always sent and OneSelfMatch is always cleared.
            Match_Type = MATCH_TYPE.Init;
            if (data != null)
            {
                data.mainView.personalMatchLabel.gameObject.SetActive(true);
                data.mainView.cancelPersonalMatch.gameObject.SetActive(false);
                data.mainView.teamMatchLabel.gameObject.SetActive(true);
                data.mainView.cancelTeamMatch.gameObject.SetActive(false);
                GetInst().TeamMatch = false;
                data.mainView.personalCountDown.text = string.Empty;
                data.mainView.teamCountDown.text = string.Empty;
            }
            KuaFu_Match(0, 0, 1);
            OneSelfMatch = false;
        }

        //设置等待时间
        public void ShowCountTime(int i, bool isShowLabel)
        {
            // When LoadOver is true the window is updated directly; otherwise the values are
            // packed into KuaFuTimeCount and the window is opened, and the private overload
            // applies them from the open callback.
            if (LoadOver)
            {
                window.ShowCountTime(i, isShowLabel);
            }	
            else
            {
                KuaFuTimeCount kuaFuTimeCount = new KuaFuTimeCount(i, isShowLabel);
                Open(ShowCountTime, kuaFuTimeCount);
            }
        }

        /// <summary>
        /// Open callback; parameter is the KuaFuTimeCount built by the public overload.
        /// </summary>
        private void ShowCountTime(object parameter)
        {
            if (parameter!= null)
            {
                KuaFuTimeCount kuaFuTimeCount = (KuaFuTimeCount)parameter;
                window.ShowCountTime(kuaFuTimeCount.count, kuaFuTimeCount.isShowLabel);
            }
        }

        //战斗结束
        public void OnBattleOver()
        {
            // Schedules OnReturnGame with a 30.0 delay so the player returns to the game server
            // without acting, and opens the window to show the result view.
            ZLib.Tick.AddDelayCallback(OnReturnGame, 30.0f);
            Open(OpenShowResultView, null);
        }

        private void OpenShowResultView(object parameter)
        {
            if(ShowResultView!=null)
                ShowResultView();
        }

        //离开战场 示意问：返回跨服游戏大厅
        public void LeaveBattle()
        {
            if (data != null)
            {
                data.mainView.personalMatchLabel.gameObject.SetActive(true);
                data.mainView.cancelPersonalMatch.gameObject.SetActive(false);
                data.mainView.teamMatchLabel.gameObject.SetActive(true);
                data.mainView.cancelTeamMatch.gameObject.SetActive(false);
            }
            Match_Type = MATCH_TYPE.Init;
            // Returns at once; OnReturnGame also removes the delayed callback that OnBattleOver
            // may have scheduled.
            OnReturnGame();
        }

        //延时切换服务器
        void OnReturnGame()
        {
            // Removing itself first means the delayed and immediate paths switch servers only
            // once; without it, leaving early would start a second switch when the delay ran out.
            ZLib.Tick.RemoveCallback(OnReturnGame);
            if(!LoadingWindowManager.GetInst().IsOpen)
                LoadingWindowManager.GetInst().Open();
            LoginTo(SERVER_TYPE.SERVER_TYPE_GAME);
        }

        //显示基础信息
        public void UpdateUIPanel()
        {
            if (UpdateView != null)
            {
                UpdateView();
            }
        }
        //取得活动面板领取奖励按钮的红点显示
        public int GetCurrCanRewardCount()
        {
            // Counts entries whose state equals CAN_GET; for example, states 1, 2, 1 give 2. The
            // empty check only skips the loop.
            if(RewardDataList.Count==0)
            {
                return 0;
            }
            int i=0;
            for (int j=0;j<RewardDataList.Count;j++ )
            {
                if (RewardDataList[j].state == (int)KUAFU_REWARD_STATE.CAN_GET)
                    i++;
            }
            return i;
        }

        public enum KUAFU_REWARD_STATE
        {
            NOT_GET = 0,//没有领取
            CAN_GET = 1,//能领取
            OVER = 2,//领取完毕

        }

        //匹配时间
        public string GetHMS(){
			return TTools.GetHMS(matchTime ,1);
		}

        /// <summary>
        /// OnMatchTime runs before the increment, so a handler reading GetHMS on the first tick
        /// sees 0.
        /// </summary>
        private void MatchTime(object obj, ref bool cancel) {
            if (OnMatchTime != null)
            {
                OnMatchTime();
            }
			matchTime++;
        }

        /// <summary>
        /// Slots 1-3 map to the left column and 4-6 to the right; any other slot, or a null data,
        /// returns null.
        /// </summary>
        public KuaFuWindowData.BattleSpriteInfo GetSpriteInfo(int pos){
			if(data != null)
			{
				switch(pos)
				{
				case 1:
					return data.battleView.left1_info;
				case 2:
					return data.battleView.left2_info;
				case 3:
					return data.battleView.left3_info;
				case 4:
					return data.battleView.right1_info;
				case 5:
					return data.battleView.right2_info;
				case 6:
					return data.battleView.right3_info;
				}
			}
				return null;
		}





        //----------------------自己3v3界面的内容--------------------------
        //展示所有头像和特效
        public void ShowCurrIntegral() {
            //头像和特效
            SetCurrSpriteIcon();
            //击杀数和死亡数
            UpdateKillNumAndDie();
            //重新排序
            data.battleView.left_table.Reposition();
            // Both tables are laid out again after their children change, so the new blood pips
            // line up.
            data.battleView.right_table.Reposition();
            // The highlight is shown after a 0.1 delay; SetCurrSpriteIcon has already hidden it
            // and started its rotation.
            ZLib.Tick.AddDelayCallback(OnDelayShowSpriteEff,0.1f);
        }

        //设置所有头像的数据（包括灰色和渐亮）
        private void SetCurrSpriteIcon() {
            // When the local player's IndexID has no entry in player_position, slot 1 is treated
            // as theirs.
            int six = 6;
            int position = 1;
            if (player_position.ContainsKey(PlayerGameInfo.GetInst().Data.IndexID)) {
                position = player_position[PlayerGameInfo.GetInst().Data.IndexID];
            }
            // The side labels depend on which side the local player's slot is on.
            SetLabelOfTwoGroups(position);
            // Slots with an occupation get their icon, and the local slot is also marked as self;
            // empty slots drop to half alpha.
            for(int i=1;i<=six;i++){
                if(player_occ.ContainsKey(i)){
                    ChangeSpriteIconAndEff(i ,player_occ[i] , position == i ? true : false); 
                }else{
                    ChangeSpriteAlphaAndEff(i,false);
                }
            }
        }

        //改变单个角色头像和特效
        private void ChangeSpriteIconAndEff(int pos,int Occupation,bool isSelf){
			//头像
			KuaFuWindowData.BattleSpriteInfo info = GetSpriteInfo(pos);
			if(info != null){
				info.icon.spriteName = SetSpriteIcon(Occupation);
				info.icon.alpha = 1;
				// The effect is hidden on every occupied slot; only the self slot records its
				// transform and registers RotationEff, and OnDelayShowSpriteEff shows it later.
				info.eff.gameObject.SetActive(false);
				//开启特效
				if(isSelf){
					effTran = info.eff.transform;
					ZLib.Tick.AddUpdate(RotationEff);
				}
			}
		}

        //改变单个角色头像的亮度
        private void ChangeSpriteAlphaAndEff(int pos, bool show)
        {
            //头像
            KuaFuWindowData.BattleSpriteInfo info = GetSpriteInfo(pos);
            //判断info是否存在
            if (info != null)
            {
                //头像渐亮
                info.icon.alpha = show ? 1 : .5f;
                //关掉选中特效
                info.eff.SetActive(false);
            }
        }

        //设置所有角色的击杀数和死亡数
        private void UpdateKillNumAndDie()
        {
            //判断args集合中的所有角色是否在游戏中
            for (int i = 0; i < mid_list.Count; i++)
            {
                // Only entries flagged is_in_game that GetPlayerPosition has already given a slot
                // are refreshed; the others keep their earlier display.
                if (mid_list[i].is_in_game && player_position.ContainsKey(mid_list[i].RoleId))
                {
                    //如果角色在游戏中，则刷新指定位置的击杀数和死亡数
                    RefreshKillAndDie(player_position[mid_list[i].RoleId], mid_list[i]);
                }
            }
        }
        //刷新自己头像左右的击杀数和血值
        private void RefreshKillAndDie(int pos, KuaFuPalyerBattleData info)
        {
            KuaFuWindowData.BattleSpriteInfo spriteInfo = GetSpriteInfo(pos);
            //判断info是否存在
            if (info != null)
            {
                // player_leave_id stores slots as values, so ContainsValue tells whether the
                // player in this slot left; a leaver's blood grid is hidden and the icon greyed.
                if (player_leave_id.ContainsValue(pos))
                {
                    //获取血值设为false
                    spriteInfo.blood.gameObject.SetActive(false);
                    //将该角色头像设置为灰色
                    spriteInfo.icon.alpha = 0.5f;
                }
                else
                {
                    //移除血条中所有预设的包的对象
                    spriteInfo.blood.DestroyChildren();
                    //设置spriteInfo中右边显示的数据,显示当前的血值（3滴血-当前死过的次数）
                    for (int j = 0; j < 3 - info.DieNum; ++j)
                    {
                        // Runs 3 - DieNum times, so DieNum 1 makes two pips and DieNum 3 makes
                        // none; each pip is a copy of live_model placed under the blood grid with
                        // position and scale reset.
                        UISprite sprite = (UISprite)Object.Instantiate(window.data.battleView.live_model);
                        Transform tran = sprite.transform;
                        tran.parent = spriteInfo.blood.transform;
                        tran.localPosition = Vector3.zero;
                        tran.localScale = Vector3.one;
                    }
                    //人物死亡则将头像设置为灰色，隐藏血条
                    if (info.DieNum == 3)
                    {
                        //获取血量  设为false
                        spriteInfo.blood.gameObject.SetActive(false);
                        //将头像设置阿灰色
                        spriteInfo.icon.alpha = 0.5f;
                    }
                }
                // Runs after either branch; at three deaths the grid is hidden and the icon
                // greyed, just as for a leaver.
                spriteInfo.blood.Reposition();
            }
        }
        //获得当前角色的头像
        public string SetSpriteIcon(int occ)
        {
            // Occupations 1 to 4 return a sprite name; any other value returns an empty string.
            string res = string.Empty;
            switch (occ)
            {
                //斗士
                case 1:
                    res = "主界面-头像-斗士";
                    break;
                //游侠
                case 2:
                    res = "主界面-头像-游侠";
                    break;
                //猎手
                case 3:
                    res = "主界面-头像-猎杀";
                    break;
                //元素
                case 4:
                    res = "主界面-头像-元素";
                    break;
            }
            return res;
        }
        //设置显示己方统计队伍和敌方统计队伍
        private void SetLabelOfTwoGroups(int position) {
            // For slots 1-3 my_count reads as own side and their_count as enemy; for slots 4-6 the
            // two texts swap.
            if (position == 1 || position == 2 || position == 3)
            {
                data.battleView.my_count.text = StringUtil.GetText("[6cd950]己方击杀数");
                data.battleView.their_count.text = StringUtil.GetText("[ff4242]敌方击杀数");
            }
            else {
                data.battleView.my_count.text = StringUtil.GetText("[ff4242]敌方击杀数");
                data.battleView.their_count.text = StringUtil.GetText("[6cd950]己方击杀数");
            }
        }

        //旋转特效
        private  void RotationEff() {
            if (effTran != null)
            {
                // Rotates about the z axis by 1000 degrees per second, scaled by frame time so
                // speed does not depend on frame rate.
                effTran.Rotate(Vector3.forward * Time.deltaTime * 1000);
            }
        }

        //移除旋转特效
        public void RemoveRotationEff()
        {
            ZLib.Tick.RemoveUpdate(RotationEff);
            effTran = null;
        }

        //延迟显示头像的特效
        private void OnDelayShowSpriteEff()
        {
            // Removes itself so the delayed callback runs only once.
            ZLib.Tick.RemoveCallback(OnDelayShowSpriteEff);
            if (effTran != null)
            {
                effTran.gameObject.SetActive(true);
            }
        }

        //按队伍划分战斗玩家，记录位置和职业
        private void DivideTwoGroups(List<KuaFuPalyerBattleData> list, Dictionary<int, int> dic, Dictionary<int, int> dic_occ)
        {
            // Left players take slots 1, 2, 3 in list order and right players take 6, 5, 4; for
            // example, right entries A and B get slots 6 and 5. dic maps RoleId to slot, dic_occ
            // maps slot to occupation, and Dictionary.Add throws if a RoleId or slot repeats.
            DivideTwoGroups(list);
            //获取左边队伍
            int i = 1;
            dic.Clear();
            dic_occ.Clear();
            for (int j = 0; j < left_battle_message.Count; j++)
            {
                dic.Add(left_battle_message[j].RoleId, i++);
                // Uses i - 1 because i was already advanced on the line above.
                dic_occ.Add(i - 1, (int)left_battle_message[j].Occ);
            }
            //获取右边队伍
            int j1 = 6;
            for (int k = 0; k < right_battle_message.Count; k++)
            {
                dic.Add(right_battle_message[k].RoleId, j1--);
                // Uses j1 + 1 because j1 was already decremented on the line above.
                dic_occ.Add(j1 + 1, (int)right_battle_message[k].Occ);
            }
        }

        //按队伍划分进入跨服的玩家
        private void DivideTwoGroups(List<KuaFuPalyerBattleData> list)
        {
            // Both team lists are cleared and refilled on every call.
            left_battle_message.Clear();
            right_battle_message.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].TeamIndex == 0)
                {
                    left_battle_message.Add(list[i]);
                }
                else if (list[i].TeamIndex == 1)
                {
                    right_battle_message.Add(list[i]);
                }
            }
        }

        //增加离开的玩家
        public void AddLeaveId(int role_id)
        {
            // Stores the leaver's slot under the next leave_count key; role ids without a slot are
            // ignored, and adding the same player twice stores the slot twice.
            if (player_position.ContainsKey(role_id))
            {
                player_leave_id.Add(leave_count++, player_position[role_id]);
            }
        }

        public void GetPlayerPosition()
        {
            // The slot maps are built once: is_get_position becomes false after the first build
            // and only Close sets it back, so later changes to mid_list do not change the slots.
            if (is_get_position == true)
            {
                DivideTwoGroups(mid_list, player_position, player_occ);
                is_get_position = false;
            }
        }


        //----------------------服务器相关------------------------
        //匹配
        public void KuaFu_Match(sbyte formType,sbyte battleType,sbyte isCancel) {
			// Every match or cancel request sets matchTime back to 0 and stops both timers before
			// sending.
			matchTime = 0;
			TDelayInvok.Instance.CancelInvoke("MatchTime");
            if (TDelayInvok.Instance.IsInvoking("ShowTeamWaitTime"))
            {
                TDelayInvok.Instance.CancelInvoke("ShowTeamWaitTime");
            }
			Message("Client->GameServer: 请求"+(isCancel == 0?",匹配":",取消匹配"));
			// Sends a fixed code, then formType, battleType and isCancel; by the status text, 0
			// asks for a match and other values cancel.
			RequestCommand requestCommand = new RequestCommand(); 
			requestCommand.add(130001);
			requestCommand.add(formType);
			requestCommand.add(battleType);
			requestCommand.add(isCancel);
			Net.VSendMessage(requestCommand); 
		}
		//跳转到3v3战场
		public void KuaFu_3V3_GoTo(sbyte type) {
			Message("请求进入3V3跨服战场");
			// ConfirmCallBack sends type 0 when the player declines the confirm dialog.
			RequestCommand requestCommand = new RequestCommand(); 
			requestCommand.add(130003);
			requestCommand.add(type);
			Net.VSendMessage(requestCommand);
		}
		//跳转到天幕战场
		public void KuaFu_TianMu_GoTo(sbyte type) {
			Message("请求进入天幕跨服战场");
			RequestCommand requestCommand = new RequestCommand(); 
			requestCommand.add(24062);
			requestCommand.add(type);
			Net.VSendMessage(requestCommand);
		}
		//获得初始数据
		public void KuaFu_GetData() {
			// LoadResObjOk sends this each time the window loads.
			RequestCommand requestCommand = new RequestCommand(); 
			requestCommand.add(130006);
			Net.VSendMessage(requestCommand);
		}
		//领取状态
		public void KuaFu_GetReward(int id) {
			RequestCommand requestCommand = new RequestCommand(); 
			requestCommand.add(130009);
			requestCommand.add(id);
			Net.VSendMessage(requestCommand);
		}
		//获得声望
		public void KuaFu_GetExp() {
			RequestCommand requestCommand = new RequestCommand(); 
			requestCommand.add(130011);
			Net.VSendMessage(requestCommand);
		}
        //购买比赛次数
        public void KuaFu_BuyTimes()
        {
            RequestCommand requestCommand = new RequestCommand();
            requestCommand.add(130012);
            Net.VSendMessage(requestCommand);
        }
        //快速购买钻石购买跨服次数
        public void KuaFu_BuyTimes_Vip()
        {
            // Sends a different code from the other requests here, followed by two fixed byte
            // values.
            RequestCommand requestCommand = new RequestCommand();
            requestCommand.add(110007);
            requestCommand.add((byte)1);
            requestCommand.add((byte)15);
            Net.VSendMessage(requestCommand);
        }
    }

    //所有队伍玩家ui数据结构方式
    public class KuaFuPlayerData
    {
        public int TeamIndex = 0;//队伍序号：0，1
        public int RoleId =0;//玩家id号
        public string Name =string.Empty;//玩家名字
        public int KillNum=0;//击杀数
        public int DieNum=0;//死亡数
        public bool Leave = false;//是否叛逃
        public bool IsWin = false;//本局是否胜利
    }
    //跨服每场战斗的玩家的信息
    public class KuaFuPalyerBattleData
    {
        /// <summary>
        /// DivideTwoGroups puts 0 on the left and 1 on the right.
        /// </summary>
        public int TeamIndex = 0;//队伍序号：0，1
        /// <summary>
        /// Key into player_position, which maps it to a slot from 1 to 6.
        /// </summary>
        public int RoleId = 0;//玩家id号
        public int KillNum = 0;//击杀数
        /// <summary>
        /// RefreshKillAndDie draws 3 - DieNum blood pips and greys the icon at 3.
        /// </summary>
        public int DieNum = 0;//死亡数
        public byte Occ = 0;//职业
        /// <summary>
        /// UpdateKillNumAndDie refreshes only entries where this is true.
        /// </summary>
        public bool is_in_game=false;//玩家退出了跨服战场
    }
    //跨服3v3基础数据
    public class KuaFuUIData 
    {
        public int Weiwang = 0;//威望
        public int WeiwangLevel = 0;//段位
        public int WeiwangMax=0;//最大威望
        public int WinNum = 0;//胜利场次
        public int LoseNum=0;//失败次数
        public int Jifen = 0;//积分
        public int Rongyu = 0;//荣誉
        public int TodayTimes = 0;//今日参加次数
        public int WinTimesOfWeek = 0;//本周获胜场次
        public int WinTimesCountOfWeek = 0;//本周竞技场场次
        public int Ranking = 0;//排名
        public int Exp =0;//声望
        public int Douqi = 0;//斗气
        public int MaxTimes = 0;//本日总场次
        public int TodayBuyTimes = 0;//今天已经购买次数
        public int BuyFare = 0;//购买次数钻石价格
    }
    //每天的领取活动奖励的数据结构
    public class KuaFuRewardData 
    {
        public int ItemId=-1;//物体id
        public int WinNum=-1;//涉及场次
        /// <summary>
        /// GetCurrCanRewardCount compares it with KUAFU_REWARD_STATE values.
        /// </summary>
        public sbyte state=0;//领取状态
    }
    //跨服时间
    public class KuaFuTimeCount
    {
        /// <summary>
        /// Carries the ShowCountTime arguments through Open's object parameter until the window has
        /// loaded.
        /// </summary>
        public int count;
        public bool isShowLabel;

        public KuaFuTimeCount(int count, bool isShowLabel)
        {
            this.count = count;
            this.isShowLabel = isShowLabel;
        }
    }
}
