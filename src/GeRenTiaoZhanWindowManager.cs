/*
 * Holds the personal challenge state and opens or closes its window. PersonalChallengeReward and
 * PersonalChallengeLevel are plain records kept in RewardDic and LevelDic, and are filled from
 * config tables. The manager is a lazily created singleton stored on UIManager. When its resource
 * finishes loading, it builds the window, attaches the data components and fills the star rewards.
 * The window reads the counts, dictionaries and MapAchieveStars directly, and sends its requests
 * through the Send_ methods. Each request is a command ID followed by any arguments.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.GameInfo;


/// <summary>
/// One star reward. AwardStr is a list of id:count entries separated by semicolons. CanGot is set
/// by InitStarRewardData when TotleStarsNum reaches AwardCountLimit, and IsGot marks the reward as
/// already claimed.
/// </summary>
public class PersonalChallengeReward
{
    public int RewardID;
    public string Description;
    public string AwardStr;
    public int AwardType;
    public int AwardMapId;
    public int AwardCountLimit;
    public bool IsGot;
    public bool CanGot;
}

/// <summary>
/// One level of the challenge, keyed by FuBenId. InitLevelDic copies the config fields from the
/// table. The record times, record name and StarNumOfThisLevel are not set there.
/// </summary>
public class PersonalChallengeLevel
{
    public int FuBenId;
    public string FuBenName;
    public int MapId;
    public int BossModelId;
    public string BossModelPos;
    public string BossModelScale;
    public int FightPower;
    public int Time_Limit1;
    public int Time_Limit2;
    public int Time_Limit3;
    public string AwardSure;
    public int AwardOnly;
    public string AwardRandomShow;
    public string RecordPlayerName;
    public int PlayerBestRecordTime;
    public int MyBestRecordTime;
    public int StarNumOfThisLevel; 
}

public class GeRenTiaoZhanWindowManager : BaseUIWindowManager
{
    private GeRenTiaoZhanWindow window;
    private GeRenTiaoZhanWindowData data;
    //简单模式剩余挑战次数
    public int SimpleRemaindChanceNum;
    //简单模式总挑战次数
    public int SimpleTotleChanceNum;
    //困难模式剩余挑战次数
    public int HardRemaindChanceNum;
    //困难模式总挑战次数
    public int HardTotleChanceNum;
    //已经获取的星星数量
    public int TotleStarsNum;

    public int TimeCounter = 0;
    //键值对 作用表 存放关卡信息，key：关卡ID，value：关卡信息
    public Dictionary<int, PersonalChallengeLevel> LevelDic = new Dictionary<int, PersonalChallengeLevel>();

    //键值对 作用表 存放星星奖励数据， key：奖励ID，value：奖励信息
    public Dictionary<int, PersonalChallengeReward> RewardDic = new Dictionary<int, PersonalChallengeReward>();

    /// <summary>
    /// The window shows its reward tip only when this equals 1.
    /// </summary>
    public int IfCanGetReward;

    /// <summary>
    /// Star total and required player level for one map. The key is the map ID, plus 100 for hard
    /// mode.
    /// </summary>
    public class MapInfo
    {
        public int starsNum;
        public int levelLimit;
    }

    public Dictionary<int, MapInfo> MapAchieveStars = new Dictionary<int, MapInfo>();

    /// <summary>
    /// Creates and initializes the instance once, on first use, and stores it in
    /// UIManager.geRenTiaoZhanWindowManager.
    /// </summary>
    public static GeRenTiaoZhanWindowManager GetInstance()
    {
        if (UIManager.geRenTiaoZhanWindowManager == null)
        {
            UIManager.geRenTiaoZhanWindowManager = new GeRenTiaoZhanWindowManager();
            UIManager.geRenTiaoZhanWindowManager.VInit();
        }

        return UIManager.geRenTiaoZhanWindowManager;
    }

    public override void VInit()
    {
        base.VInit();
        FullScreen = true;
        LoadDiKuangWindow = true;
        CanShowFullScreen = true;
        strWindowName =  "UI/GerentiaozhanWindow";
        nUIdepth = 1;
        WindowType = UIWindowType.GERENTIAOZHAN;
    }

    /// <summary>
    /// The data components are attached to the window root and to both row templates before
    /// window.Init, because Init and the later row instances read them. OnOpenCallBack runs even
    /// when no object was loaded.
    /// </summary>
    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            window = new GeRenTiaoZhanWindow();
            data = UIObject.AddAndCreateConnection<GeRenTiaoZhanWindowData>(m_aObj);
            tm = data;
            UIObject.AddAndCreateConnection<LevelSelectItemData>(data.LevelSelectItemTemplateObj);
            UIObject.AddAndCreateConnection<RewardSelectItemData>(data.RewardSelectItemTemplateObj );
            window.Init(data);

            AddWindowToList(window);
            InitStarRewardData();

        }
        OnOpenCallBack();
    }

    /// <summary>
    /// Clears both dictionaries so the next open rebuilds the rewards from the table.
    /// InitStarRewardData adds only missing IDs, so without this clear CanGot would keep its old
    /// values.
    /// </summary>
    public override void Close()
    {
        IconManager.UnLoadResources(ResourcesReferenceTypeEnum.PersonalChallenge);
        LevelDic.Clear();
        RewardDic.Clear();
        
        base.Close();

        RemoveWindowFromList(window);

        if (window != null)
        {
            
            window.Clean();
            window = null;
        }
        data = null;
    }

    //从配置表查找关卡信息存入字典
    public void InitLevelDic()
    {
        // Updates only the entries already present in LevelDic, by looking up each FuBenId in the
        // level table. The level panel is then rebuilt if the window exists.
        foreach (PersonalChallengeLevel stageInfo in LevelDic.Values)
        {
            Table_PersonalChallengeContent tempData = TableManager.GetPersonalChallengeLevelInfo(stageInfo.FuBenId);
            stageInfo.FuBenName = tempData.InstanceName;
            stageInfo.MapId = tempData.MapId;
            stageInfo.BossModelId = tempData.BossModelId;
            stageInfo.BossModelPos = tempData.ModelPos;
            stageInfo.BossModelScale = tempData.ModelScale;
            stageInfo.FightPower = tempData.FightPower;
            stageInfo.Time_Limit1 = tempData.Time_Limit1;
            stageInfo.Time_Limit2 = tempData.Time_Limit2;
            stageInfo.Time_Limit3 = tempData.Time_Limit3;
            stageInfo.AwardSure = tempData.AwardSure;
            stageInfo.AwardOnly = tempData.AwardOnly;
            stageInfo.AwardRandomShow = tempData.AwardRandomShow;
        }
        if (window != null)
        {
            window.InitLevelPanel();
        }
    }

    public void OnClickRewardItem(GameObject obj)
    {
        // The clicked object's name must be an item ID, which the window sets on each award slot.
        ItemTipsWindowManager.GetInstance.ShowItemTips(int.Parse( obj.name ));
    }

    //从配置表查找星星奖励了存入字典
    private void InitStarRewardData()
    {
        // Adds one entry per table row whose ID is not yet in RewardDic. For example, with
        // TotleStarsNum 12, a row with CountLimit 10 gets CanGot true, while CountLimit 15 leaves
        // it false. IsGot stays false here.
        List<Table_PersonalChallengeRewardContent> RewardFromTable = TableManager.GetPersonalChallengeRewardInfo();
        for (int i = 0; i < RewardFromTable.Count; i++)
        {
            if (!RewardDic.ContainsKey(RewardFromTable[i].Id))
            {
                PersonalChallengeReward rewardData = new PersonalChallengeReward();
                rewardData.RewardID = RewardFromTable[i].Id;
                rewardData.Description = RewardFromTable[i].Description;
                rewardData.AwardStr = RewardFromTable[i].Award;
                rewardData.AwardType = RewardFromTable[i].Type;
                rewardData.AwardMapId = RewardFromTable[i].MapId;
                rewardData.AwardCountLimit = RewardFromTable[i].CountLimit;
                if (TotleStarsNum >= RewardFromTable[i].CountLimit)
                {
                    rewardData.CanGot = true;
                }
                RewardDic.Add(rewardData.RewardID, rewardData);
            }
        }
    }

    public void RefreshRewardPanel()
    {
        window.RefreshRewardPanel();
    }

    public void InitStarRewardPanel()
    {
        if (window != null)
        {
            window.InitStarRewardPanel();
        }
    }

    //打开挑战界面
    public void Send_140109()
    {
        RequestCommand cmd = new RequestCommand();
        cmd.add(140109);
        Net.VSendMessage(cmd);
    }

    //进入挑战
    public void Send_140101(int id)
    {
        // The map ID follows the command ID. The window has already added 100 for hard mode.
        RequestCommand cmd = new RequestCommand();
        cmd.add(140101);
        cmd.add(id);
        Net.VSendMessage(cmd);
    }

    //打开星星奖励界面
    public void Send_140111()
    {
        RequestCommand cmd = new RequestCommand();
        cmd.add(140111);
        Net.VSendMessage (cmd);
    }
    //领取星星奖励，rewardID,奖励ID
    public void Send_140113( int rewardID)
    {
        RequestCommand cmd = new RequestCommand();
        cmd.add(140113);
        // The reward ID follows the command ID. It comes from the get button's listener parameter.
        cmd.add(rewardID);
        Net.VSendMessage(cmd);
    }
}
