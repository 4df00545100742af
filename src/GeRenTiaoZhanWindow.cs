/*
 * Drives the personal challenge window, which has three panels: a main map list, a level-select
 * panel for one map, and a star-reward panel. The window reads counts, levels and rewards from the
 * singleton GeRenTiaoZhanWindowManager and sends its requests through it. Clicking a map sends the
 * map ID, plus 100 in hard mode, and switches to the level panel. InitLevelPanel then builds one
 * row per level and selects the first one. InitLevelPanel2 and InitLevelPanel3 fill the details
 * for the selected level and load its boss model. The back button walks from a sub-panel to the
 * main panel, and from the main panel out to the activity window.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;

public class GeRenTiaoZhanWindow : UIWindow {

    /// <summary>
    /// Set in Init from the data object passed in. Every panel method returns early while it is
    /// null.
    /// </summary>
    private GeRenTiaoZhanWindowData windowData;
    private GeRenTiaoZhanWindowManager manager;
    //关卡选择界面上边的tab条的当前选择
    private ChallengeDegree ChallengeDegreeOfDifficulty = ChallengeDegree.Simple;
    //用来展示每一关boss模型的gameobject
    private GameObject monsterObj;
    //记录当前选择的地图名字在外面查看地图里面有没有资源什么的
    public string currMapName;

    /// <summary>
    /// FuBenId of the selected level row. It stays -1 until InitLevelPanel has built rows, and it
    /// is the ID sent when the enter button is pressed.
    /// </summary>
    private int currentFuBenID = -1;
    /// <summary>
    /// Maps each FuBenId to its row in the level list, so ChangeLevelClick can swap the selected
    /// and unselected backgrounds of the old and new rows. It is cleared and refilled on every
    /// InitLevelPanel.
    /// </summary>
    private Dictionary<int, LevelSelectItemData> itemDataDic = new Dictionary<int, LevelSelectItemData>(); 
    /// <summary>
    /// Flat list of item ID and count pairs for the selected level, refilled by InitLevelPanel2.
    /// Fixed awards add their parsed count, and each random award adds a count of 1.
    /// </summary>
    private List<int> sweepRewardList = new List<int>();

	// Use this for initialization
	public override void Init( Window data ) {
        // The data must be read and the manager fetched before InitMainPanel, because
        // InitMainPanel reads both.
        windowData = (GeRenTiaoZhanWindowData)data;
        manager = GeRenTiaoZhanWindowManager.GetInstance();
        InitMainPanel();
        base.Init(data);
        // Routes the shared frame's back button to BackOnClick for as long as this window is up.
        DiKuangWindowManager.GetInstance().ChangeBtn(true, BackOnClick);
	}

    /// <summary>
    /// From the main panel, this closes the window frame and opens the whole-day activity window.
    /// From either sub-panel, it returns to the main panel and shows the reward tip again only if
    /// the manager reports IfCanGetReward == 1.
    /// </summary>
    void BackOnClick()
    {
        if (windowData == null)
        {
            return;
        }
        if (windowData.MainPanel.activeInHierarchy)
        {
            DiKuangWindowManager.GetInstance().OnClickClose(false, null);
            ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.wholeDay);
        }
        else 
        {
            windowData.MainPanel.SetActive(true);
            windowData.SelectLevelPanel.SetActive(false);
            windowData.StarRewardPanel.SetActive(false);
            if (GeRenTiaoZhanWindowManager.GetInstance().IfCanGetReward == 1)
            {
                windowData.RewardTips.SetActive(true);
            }
            else
            {
                windowData.RewardTips.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The difficulty buttons and the panel buttons use UIEventListener.Get, while map buttons get
    /// a freshly added listener that carries their MapBtnInfo as its parameter.
    /// </summary>
    public override void AddListenerEvent()
    {
        //主界面上的按钮响应事件
        UIEventListener.Get(windowData.StarRewardBtn).onClick = StarRewardBtnOnClick;
        UIEventListener.Get(windowData.sweepBtn).onClick = OnClickSweep;
        UIEventListener.Get(windowData.EnterBtn).onClick = EnterBtnClick;
        UIEventListener.Get(windowData.SimpleDegreeBtn).onClick = SimpleBtnClick;
        UIEventListener.Get(windowData.HardDegreeBtn).onClick = HardBtnClick;

        int count_1 = windowData.MapBtnInfoList.Count;
        for (int i = 0; i < count_1; i++)
        {
            // Only maps already flagged open get a click listener. ChangeDegree is what sets
            // IsMapOpen, so it has to have run before this for a map to be clickable.
            if ( windowData.MapBtnInfoList[i].IsMapOpen )
            {
                UIEventListener tempListener = windowData.MapBtnInfoList[i].MapBtn.AddComponent<UIEventListener>();
                tempListener.onClick = MapBtnOnClick;
                tempListener.parameter = windowData.MapBtnInfoList[i];
            }           
        }
    }

    void SimpleBtnClick(GameObject go)
    {
        // The field is stored before the refresh because MapBtnOnClick and InitLevelPanel later
        // read it to choose hard map IDs and the hard count text.
        ChallengeDegreeOfDifficulty = ChallengeDegree.Simple;
        ChangeDegree(ChallengeDegree.Simple);
    }

    void HardBtnClick(GameObject go)
    {
        ChallengeDegreeOfDifficulty = ChallengeDegree.Difficult;
        ChangeDegree(ChallengeDegree.Difficult);
    }
    void EnterBtnClick(GameObject go)
    {
        // Sends currentFuBenID, which is still -1 if no level panel has been built.
        ActivityWindowManager.GetInstance().Send_24000(currentFuBenID);
    }

    void StarRewardBtnOnClick(GameObject go)
    {
        if (windowData == null)
        {
            return;
        }
        // This only switches panels and sends request 140111. The reward rows themselves are built
        // by InitStarRewardPanel.
        windowData.StarRewardPanel.SetActive(true);
        windowData.MainPanel.SetActive(false);
        manager.Send_140111();
    }

    /// <summary>
    /// The row's listener parameter holds the FuBenId set in InitLevelPanel. This relies on
    /// currentFuBenID already being a key in itemDataDic. Clicking the selected row again does
    /// nothing.
    /// </summary>
    void ChangeLevelClick(GameObject go )
    {
        UIEventListener tempListener = go.GetComponent<UIEventListener>();
        int levelID = (int)tempListener.parameter;
        if(levelID != currentFuBenID)
        {
            itemDataDic[levelID].SelectedBG.gameObject.SetActive(true);
            itemDataDic[levelID].UnSelectedBG.gameObject.SetActive(false);
            itemDataDic[currentFuBenID].SelectedBG.gameObject.SetActive(false);
            itemDataDic[currentFuBenID].UnSelectedBG.gameObject.SetActive(true);
            currentFuBenID = levelID;
            // Only the detail area and the boss model are rebuilt. The row list is not rebuilt.
            InitLevelPanel2(levelID);
        }
        
    }

    void MapBtnOnClick(GameObject go)
    {
        if (windowData == null)
        {
            return;
        }
        UIEventListener tempListener = go.GetComponent<UIEventListener>();
        // The parameter is the MapBtnInfo attached in AddListenerEvent.
        GeRenTiaoZhanWindowData.MapBtnInfo info = tempListener.parameter as GeRenTiaoZhanWindowData.MapBtnInfo;
        if (info.IsMapOpen)
        {
            windowData.SelectLevelPanel.SetActive(true);
            windowData.MainPanel.SetActive(false);
            // Stored so that InitLevelPanel can show it as the panel title.
            currMapName = info.MapName;
            int mapID = info.MapId; 
            if(ChallengeDegreeOfDifficulty == ChallengeDegree.Difficult)
            {
                // Hard levels use the easy map ID plus 100, so in hard mode map 3 is requested as
                // 103.
                mapID += 100;
            }
            manager.Send_140101(mapID);
        }
    }

    void GoToGetReward(GameObject go)
    {
        
        UIEventListener tempListener = go.GetComponent<UIEventListener>();
        // The reward ID was stored as this button's listener parameter in InitStarRewardPanel.
        int rewardID = (int)tempListener.parameter;
        manager.Send_140113(rewardID);
    }
    /// <summary>
    /// Walks the reward rows already in the table and switches each one whose RewardDic entry is
    /// now IsGot to the claimed state. Each row's RewardID must be a key in RewardDic. Rows are
    /// never switched back to unclaimed here.
    /// </summary>
    public void RefreshRewardPanel()
    {
        RewardSelectItemData[] RewardDataList = windowData.RewardSelectUITable.transform.GetComponentsInChildren<RewardSelectItemData>();
        for (int i = 0; i < RewardDataList.Length; i++)
        {
            PersonalChallengeReward temp = GeRenTiaoZhanWindowManager.GetInstance().RewardDic[RewardDataList[i].RewardID];
            if (temp.IsGot)
            {
                RewardDataList[i].GotBtnState.SetActive(true);
                RewardDataList[i].GetBtn.SetActive(false);
            }
        }
    }

    public void InitStarRewardPanel()
    {
        if (windowData == null)
        {
            return;
        }
        // The rows are destroyed and rebuilt from RewardDic, so every call shows the manager's
        // current state.
        windowData.RewardSelectUITable.DestroyChildren();
        GameObject itemObj = null;
        RewardSelectItemData itemData = null;
        foreach (PersonalChallengeReward starRewardData in manager.RewardDic.Values)
        {
            itemObj = Instantiate(windowData.RewardSelectItemTemplateObj) as GameObject;
            itemObj.name = starRewardData.RewardID.ToString();
            itemObj.transform.parent = windowData.RewardSelectUITable.gameObject.transform;
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localScale = Vector3.one;
            itemData = itemObj.GetComponent<RewardSelectItemData>();
            itemData.RewardID = starRewardData.RewardID;
            itemData.RewardDescription.text = starRewardData.Description;
            // A row has three states. Claimed shows only the claimed marker. Claimable shows the
            // get button, wired to GoToGetReward. Locked shows the can't-get button.
            if (starRewardData.IsGot)
            {
                itemData.GotBtnState.SetActive(true);
                itemData.GetBtn.SetActive(false);
            }
            else
            {
                itemData.GotBtnState.SetActive(false);
                if (starRewardData.CanGot)
                {
                    itemData.GetBtn.SetActive(true);
                    itemData.CanNotGetBtn.SetActive(false);
                    UIEventListener tempLisener = itemData.GetBtn.AddComponent<UIEventListener>();
                    tempLisener.onClick = GoToGetReward;
                    tempLisener.parameter = starRewardData.RewardID;
                }
                else
                {
                    itemData.GetBtn.SetActive(false);
                    itemData.CanNotGetBtn.SetActive(true);
                }
            }
            // AwardStr is a list of id:count entries separated by semicolons. Each entry fills the
            // row slot with the same index, and empty entries are skipped but still use up an
            // index. For example, "101:2;102:5;" fills slots 0 and 1, and the trailing empty part
            // is ignored.
            string[] AwardStr = starRewardData.AwardStr.Split( ';' );
            for (int i = 0; i < AwardStr.Length; i++)
            {
                if (AwardStr[i] == string.Empty)
                {
                    continue;
                }
                int ItemID = int.Parse(AwardStr[i].Split(':')[0]);
                int ItemCount = int.Parse(AwardStr[i].Split(':')[1]);
                itemData.RwardList[i].SetActive(true);
                EquipItemData tempData = itemData.RwardList[i].GetComponent<EquipItemData>();
                // The slot object is named after the item ID because OnClickRewardItem parses the
                // name back into an ID to show the tip.
                itemData.RwardList[i].name = ItemID.ToString();
                Table_ItemContent ItemCon = TableManager.GetItemContent(ItemID);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.PersonalChallenge, tempData.equipIconSpt, ItemCon.icon_id );
                int EquipQuality = ItemCon.GetEquipQualityIconId(false);
                // A quality icon ID of zero or below means no quality frame, so the frame sprite
                // is hidden.
                if (EquipQuality <= 0)
                {
                    tempData.equipQualitySpt.gameObject.SetActive(false);
                }
                else
                {
                    tempData.equipQualitySpt.gameObject.SetActive(true);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.PersonalChallenge, tempData.equipQualitySpt, EquipQuality );
                }
                tempData.countLbl.text = ItemCount.ToString();

                UIEventListener.Get(itemData.RwardList[i]).onClick = GeRenTiaoZhanWindowManager.GetInstance().OnClickRewardItem;
            }
        }
        windowData.RewardSelectUITable.Reposition();
    }

    /// <summary>
    /// The reward tip follows IfCanGetReward, the star total comes from the manager, and the map
    /// list always starts in easy mode. The ChallengeDegreeOfDifficulty field also starts as
    /// Simple.
    /// </summary>
    void InitMainPanel()
    {
        if (windowData == null)
        {
            return;
        }
        if (GeRenTiaoZhanWindowManager.GetInstance().IfCanGetReward == 1)
        {
            windowData.RewardTips.SetActive(true);
        }
        else
        {
            windowData.RewardTips.SetActive(false);
        }
        windowData.GotStarsNum.text = GeRenTiaoZhanWindowManager.GetInstance().TotleStarsNum.ToString();
        ChangeDegree(ChallengeDegree.Simple);
    }

    /// <summary>
    /// Updates the count text, background tint and map buttons for one difficulty. Each map reads
    /// its entry in the manager's MapAchieveStars using the easy ID, or the easy ID plus 100 for
    /// hard. A map with no entry is skipped, so its star label and open state stay as they were.
    /// </summary>
    private void ChangeDegree(ChallengeDegree degree)
    {
        //mapID 100以上的都是困难关卡
        if(windowData == null)
        {
            return;
        }
        string str = string.Empty;
        if (degree == ChallengeDegree.Simple)
        {
            str = manager.SimpleRemaindChanceNum.ToString() + "/" + manager.SimpleTotleChanceNum.ToString();
            
            // Easy mode leaves the background untinted, and hard mode tints it red.
            windowData.BGTexture.color = new Color( 1.0f, 1.0f, 1.0f);

            
        }
        else if (degree == ChallengeDegree.Difficult)
        {
            str = manager.HardRemaindChanceNum.ToString() + "/" + manager.HardTotleChanceNum.ToString();

            windowData.BGTexture.color = new Color(167.0f / 255.0f, 0.0f, 0.0f);
            
        }
        // The text shows remaining and total counts, for example "今日次数：2/5".
        windowData.ChallengeChanceNum.text = StringUtil.GetText("今日次数：") + str;

        //开放的关卡有哪些
        int count = windowData.MapBtnInfoList.Count;
        for (int i = 0; i < count; i++)
        {
            int mapID = windowData.MapBtnInfoList[i].MapId;
            if (degree == ChallengeDegree.Difficult)
            {
                mapID += 100;
            }
            GeRenTiaoZhanWindowManager.MapInfo mapInfo;
            if (GeRenTiaoZhanWindowManager.GetInstance().MapAchieveStars.TryGetValue(mapID, out mapInfo))
            {
                windowData.MapBtnInfoList[i].MapStarsNumLabel.text = mapInfo.starsNum.ToString();
            }
            else
            {
                continue;
            }

            int level = (int)PlayerGameInfo.GetInst().Data.Level;
            // A map counts as open once the player's level reaches that map's levelLimit.
            if (level >= mapInfo.levelLimit)
            {
                windowData.MapBtnInfoList[i].OpenState.SetActive(true);
                windowData.MapBtnInfoList[i].CloseState.SetActive(false);
                windowData.MapBtnInfoList[i].IsMapOpen = true;
            }
            else
            {
                windowData.MapBtnInfoList[i].OpenState.SetActive(false);
                windowData.MapBtnInfoList[i].CloseState.SetActive(true);
                windowData.MapBtnInfoList[i].IsMapOpen = false;
            }
        }
    }

    /// <summary>
    /// Rebuilds the level list from the manager's LevelDic. The first level in dictionary order
    /// becomes the selected one, and its details are then filled. If LevelDic is empty,
    /// firstLevelID stays -1, so InitLevelPanel2 and InitLevelPanel3 find no entry and change
    /// nothing.
    /// </summary>
    public void InitLevelPanel()
    {
        if (windowData == null)
        {
            return;
        }
        windowData.MapName.text = currMapName;
        string str = string.Empty;
        if (ChallengeDegreeOfDifficulty == ChallengeDegree.Simple)
        {
            str = manager.SimpleRemaindChanceNum.ToString() + "/" + manager.SimpleTotleChanceNum.ToString();
        }
        else if (ChallengeDegreeOfDifficulty == ChallengeDegree.Difficult)
        {
            str = manager.HardRemaindChanceNum.ToString() + "/" + manager.HardTotleChanceNum.ToString();
        }
        windowData.ChanceNum.text = StringUtil.GetText("今日次数：") + str;

        // Cleared together with the destroyed rows, so ChangeLevelClick never points at rows from
        // an earlier map.
        itemDataDic.Clear();

        windowData.LevelSelectUITable.DestroyChildren();
        GameObject levelItemObj = null;
        LevelSelectItemData levelItemData = null;
        int firstLevelID = -1;
        foreach (PersonalChallengeLevel stageData in manager.LevelDic.Values)
        {
            if (firstLevelID == -1)
            {
                firstLevelID = stageData.FuBenId;
                // Selection resets to the first level each time the panel is rebuilt.
                currentFuBenID = firstLevelID;
            }
            levelItemObj = Instantiate(windowData.LevelSelectItemTemplateObj) as GameObject;
            levelItemObj.name = stageData.FuBenId.ToString();
            levelItemObj.transform.parent = windowData.LevelSelectUITable.gameObject.transform;
            levelItemObj.transform.localPosition = Vector3.zero;
            levelItemObj.transform.localScale = Vector3.one;
            levelItemData = levelItemObj.GetComponent<LevelSelectItemData>();
            UIEventListener tempListener = levelItemData.LevelBtn.AddComponent<UIEventListener>();
            tempListener.onClick = ChangeLevelClick;
            // ChangeLevelClick reads this FuBenId back from the listener parameter.
            tempListener.parameter = stageData.FuBenId;


            levelItemData.LevelName.text = stageData.FuBenName;
            // Star slots are named Star1 to Star3. The sprite under each slot above the earned
            // count is hidden, so a level with 1 star hides the sprites under Star2 and Star3.
            for (int i = 1; i <= 3; i++)
            {
                if ( i > stageData.StarNumOfThisLevel )
                {
                    Transform star = levelItemData.StarsParent.FindChild("Star" + i.ToString());
                    star = star.FindChild("Sprite");
                    if (star != null)
                    {
                        star.gameObject.SetActive(false);
                    }
                }
            }
            if (stageData.FuBenId == firstLevelID)
            {
                levelItemData.SelectedBG.gameObject.SetActive(true);
                levelItemData.UnSelectedBG.gameObject.SetActive(false);
            }
            else
            {
                levelItemData.SelectedBG.gameObject.SetActive(false);
                levelItemData.UnSelectedBG.gameObject.SetActive(true);
            }
            if (!itemDataDic.ContainsKey(stageData.FuBenId))
            {
                itemDataDic.Add(stageData.FuBenId, levelItemData);
            }

        }
        windowData.LevelSelectUITable.Reposition();

        InitLevelPanel2(firstLevelID);
    }

    /// <summary>
    /// Fills the detail area for one level from LevelDic and then asks InitLevelPanel3 for the boss
    /// model. If the ID is missing, the details are left unchanged.
    /// </summary>
    public void InitLevelPanel2( int levelID )
    {
        if (windowData == null)
        {
            return;
        }
        if (manager.LevelDic.ContainsKey(levelID))
        {
            PersonalChallengeLevel stageData = manager.LevelDic[levelID];
            //扫荡
            if (stageData.StarNumOfThisLevel >= 3)
            {
                windowData.sweepBtn.SetActive(true);
            }
            else
            {
                windowData.sweepBtn.SetActive(false);
            }
            windowData.LevelName.text = stageData.FuBenName;
            windowData.ThreeStarsRewardCondition.text = stageData.Time_Limit3.ToString() + StringUtil.GetText("秒"); ;
            windowData.TwoStarsRewardCondition.text = stageData.Time_Limit2.ToString() + StringUtil.GetText("秒");
            windowData.OneStarsRewardCondition.text = stageData.Time_Limit1.ToString() + StringUtil.GetText("秒");
            windowData.ConstantReward.text = stageData.AwardOnly.ToString();
            windowData.RecommendFightNum.text = stageData.FightPower.ToString(); ;
            // A record time of zero or below means no record, shown as "---". Otherwise the time
            // goes through GetMS for display.
            if (stageData.PlayerBestRecordTime > 0)
            {
                windowData.BestServerPlayerNameAndScore.text = string.Format("{0} {1}", stageData.RecordPlayerName, stageData.PlayerBestRecordTime.GetMS() );
            }
            else
            {
                windowData.BestServerPlayerNameAndScore.text = "---";
            }
            if (stageData.MyBestRecordTime > 0)
            {
                windowData.MyBestScore.text = string.Format("{0}", stageData.MyBestRecordTime.GetMS() );
            }
            else
            {
                windowData.MyBestScore.text = "---";
            }

            sweepRewardList.Clear();
            // AwardSure is a list of id:count entries separated by semicolons. Slots beyond the
            // number of entries are hidden. For example, "10:3;20:1" fills two slots and adds 10,
            // 3, 20, 1 to sweepRewardList.
            string[] sureAward = stageData.AwardSure.Split(';');
            for (int i = 0; i < windowData.CertainAwardList.Count; i++)
            {
                if (i >= sureAward.Length)
                {
                    windowData.CertainAwardList[i].SetActive(false);
                    continue;
                }
                int ItemID = int.Parse(sureAward[i].Split(':')[0]);
                int ItemCount = int.Parse(sureAward[i].Split(':')[1]);
                windowData.CertainAwardList[i].SetActive(true);
                EquipItemData tempData = windowData.CertainAwardList[i].GetComponent<EquipItemData>();
                windowData.CertainAwardList[i].name = ItemID.ToString();
                Table_ItemContent ItemCon = TableManager.GetItemContent(ItemID);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.PersonalChallenge, tempData.equipIconSpt, ItemCon.icon_id);
                int EquipQuality = ItemCon.GetEquipQualityIconId(false);
                if (EquipQuality <= 0)
                {
                    tempData.equipQualitySpt.gameObject.SetActive(false);
                }
                else
                {
                    tempData.equipQualitySpt.gameObject.SetActive(true);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.PersonalChallenge, tempData.equipQualitySpt, EquipQuality);
                }
                tempData.countLbl.text = ItemCount.ToString();

                UIEventListener.Get(windowData.CertainAwardList[i]).onClick = GeRenTiaoZhanWindowManager.GetInstance().OnClickRewardItem;
                sweepRewardList.Add(ItemID);
                sweepRewardList.Add(ItemCount);
            }

            // AwardRandomShow holds only item IDs separated by semicolons. Each one fills the slot
            // with the same index and adds the pair ID, 1 to sweepRewardList. The loop after it
            // hides the unused slots.
            string[] randomAward = stageData.AwardRandomShow.Split(';');
            for (int i = 0; i < randomAward.Length; i++)
            {
                int ItemID = int.Parse(randomAward[i]);
                windowData.RandomAwardList[i].SetActive(true);
                EquipItemData tempData = windowData.RandomAwardList[i].GetComponent<EquipItemData>();
                windowData.RandomAwardList[i].name = ItemID.ToString();
                Table_ItemContent ItemCon = TableManager.GetItemContent(ItemID);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.PersonalChallenge, tempData.equipIconSpt, ItemCon.icon_id );
                int EquipQuality = ItemCon.GetEquipQualityIconId(false);
                if (EquipQuality <= 0)
                {
                    tempData.equipQualitySpt.gameObject.SetActive(false);
                }
                else
                {
                    tempData.equipQualitySpt.gameObject.SetActive(true);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.PersonalChallenge, tempData.equipQualitySpt, EquipQuality );
                }

                UIEventListener.Get(windowData.RandomAwardList[i]).onClick = GeRenTiaoZhanWindowManager.GetInstance().OnClickRewardItem;
                sweepRewardList.Add(ItemID);
                sweepRewardList.Add(1);
            }
            for (int i = randomAward.Length; i < windowData.RandomAwardList.Count; i++)
            {
                windowData.RandomAwardList[i].SetActive(false);
            }

        }
        InitLevelPanel3(levelID);
    }

    /// <summary>
    /// Looks up the boss model for the level and loads its asset bundle asynchronously, passing the
    /// level data through to the callback. Nothing is loaded if the model table has no entry.
    /// </summary>
    public void InitLevelPanel3(int levelID)
    {
        if (manager.LevelDic.ContainsKey(levelID))
        {
            PersonalChallengeLevel stageData = manager.LevelDic[levelID];
            Table_ModelInfo modelinfo = TableManager.GetModelInfo(stageData.BossModelId);
            if (modelinfo == null)
            {
                return;
            }
            ResourceLoad.Load(modelinfo.strFileName, OnLoadMonsterModelOver, null, stageData, ResourceLoad.LoadResEnum.ASSETBUNDLE);
        }
    }

    /// <summary>
    /// Runs when the boss model load finishes. Any earlier model is destroyed first so only one
    /// boss is shown. The result is dropped if the window has been cleaned up in the meantime.
    /// </summary>
    private void OnLoadMonsterModelOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null || windowData == null)
        {
            return;
        }
        if (monsterObj != null)
        {
            GameObject.Destroy(monsterObj);
            monsterObj = null;
        }
        PersonalChallengeLevel stageData = parameter as PersonalChallengeLevel;
        // BossModelPos and BossModelScale are comma-separated x,y,z strings, for example "0,-1,2"
        // or "1,1,1".
        string[] bossPos = stageData.BossModelPos.Split( ',' );
        string[] bossScale = stageData.BossModelScale.Split( ',' );
        Vector3 pos = new Vector3(System.Convert.ToSingle(bossPos[0]), System.Convert.ToSingle(bossPos[1]), System.Convert.ToSingle(bossPos[2]));
        Vector3 scale = new Vector3(System.Convert.ToSingle(bossScale[0]), System.Convert.ToSingle(bossScale[1]), System.Convert.ToSingle(bossScale[2]));
        // Pooled resources arrive as a Transform that is used directly. Others are instantiated as
        // a new copy.
        if (isPoolRes)
            monsterObj = (obj as Transform).gameObject;
        else
            monsterObj = Instantiate(obj) as GameObject;          

        if (monsterObj != null)
        {
            GameObjectHelper.SetParent_GO(monsterObj, windowData.ModelPar);
            monsterObj.transform.localPosition = pos;
            monsterObj.transform.localScale = scale;
            monsterObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

            // NGUITools.SetLayer puts the model and all its children on layer 19.
            NGUITools.SetLayer(monsterObj,19);

            // The model must have a "bodyctrl" child with an Animation that has a "stand" clip.
            // The clip is restarted from time 0 and looped.
            Transform bodyControl = monsterObj.transform.GetChildByName("bodyctrl");
            bodyControl.gameObject.animation.playAutomatically = true;

            AnimationState _bodystate = bodyControl.gameObject.animation["stand"];
            _bodystate.time = 0;
            _bodystate.blendMode = AnimationBlendMode.Blend;
            _bodystate.wrapMode = WrapMode.Loop;
            bodyControl.gameObject.animation.Play("stand");
        }
    }

    void OnClickSweep(GameObject go)
    {
    }

    /// <summary>
    /// A null parameter hands the back button back to this window. True closes the whole window,
    /// and false sends request 140109.
    /// </summary>
    void OnSweepViewBack(object parameter)
    {
        if(parameter == null )
        {
            DiKuangWindowManager.GetInstance().ChangeBtn(true, BackOnClick);
        }
        else
        {
            bool condition = (bool)parameter;
            if (condition == true)
            {
                GeRenTiaoZhanWindowManager.GetInstance().Close();
            }
            else
            {
                manager.Send_140109();
            }
        }
    }

    /// <summary>
    /// Selects easy or hard map data. Hard differs by the +100 on map IDs and by which chance
    /// counts are shown.
    /// </summary>
    public enum ChallengeDegree
    {
        Simple,
        Difficult
    }
}
