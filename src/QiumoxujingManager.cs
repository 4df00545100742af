using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;

/// <summary>
/// The QiuMoXuJing (区魔虚境) instance: its window beside the main window and what the server
/// tells about the run: the pass reached and its time, the platforms, the reward elements, the
/// rewards of a pass (the small and the big ones together), the max-blood buff offer, the box
/// price, the hidden boss and the fire effect.
/// </summary>
public class QiumoxujingManager : BaseUIWindowManager
{
    private static QiumoxujingManager instance;

    public int passNumber;
    public bool isSaveTime;
    public long savetime;
    public List<int> currPlatformList = new List<int>();
    public List<int> rewardElementList = new List<int>();
    public List<int> RewardItemIdList = new List<int>();
    public List<int> RewardItemIdListByBig = new List<int>();
    public List<int> rewardItemList = new List<int>();
    public int rewardMoney;
    public int buffBuyCount;
    public int buffMaxCount;
    public int buffPrice;
    public bool isHiddenBossShow;
    public bool isFireEffectShow;

    public static QiumoxujingManager GetInstance()
    {
        if (instance == null)
        {
            instance = new QiumoxujingManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/QiumoxujingWindow";
        disPoseAllUI = false;
    }

    public void SetPassNumber(int pass)
    {
        passNumber = pass;
    }

    public void SetRewardElement(List<int> elementList)
    {
        rewardElementList = elementList;
    }

    /// <summary>
    /// The rewards of the pass: the small rewards and then the big ones.
    /// </summary>
    public void CombineSmallAndBig()
    {
        rewardItemList = new List<int>(RewardItemIdList);
        rewardItemList.AddRange(RewardItemIdListByBig);
    }

    public void SetRewardPanelOpenShow(int moneyNum)
    {
        rewardMoney = moneyNum;
    }

    public void SetBuffDesc(int buyCount, int maxCount, int price)
    {
        buffBuyCount = buyCount;
        buffMaxCount = maxCount;
        buffPrice = price;
    }

    /// <summary>
    /// The price of the next box; the box window opens to draw it.
    /// </summary>
    public void SetCurrPrice(int boxPrice)
    {
        BoxAwardWindowManager.GetInstance().SetBoxPrice(boxPrice);
        if (!BoxAwardWindowManager.GetInstance().IsOpen)
        {
            BoxAwardWindowManager.GetInstance().Open();
        }
    }

    /// <summary>
    /// What the opened boxes gave, played in the box window while it is loaded.
    /// </summary>
    public void SetBoxRewardInfo(List<BoxResultInfo> boxInfo)
    {
        if (BoxAwardWindowManager.GetInstance().LoadOver)
        {
            BoxAwardWindowManager.GetInstance().SetBoxRewardInfo(boxInfo);
        }
    }

    public void SetHiddenBossShow()
    {
        isHiddenBossShow = true;
    }

    public void showFireEffect(bool isShow)
    {
        isFireEffectShow = isShow;
    }

    /// <summary>
    /// Lays the window out again after the frame window closed.
    /// </summary>
    public void RepositionAgainM()
    {
        if (m_aObj != null)
        {
            m_aObj.SetActive(true);
        }
    }

    /// <summary>
    /// Goes on to the next pass.
    /// </summary>
    public void SendNextPassEvent()
    {
        send_QiumoNextPass cmd = (send_QiumoNextPass)TEngineFactory.CreateCommand(CommandType.eCmdType_QiuMoXuJingNextPass);
        CommandManager.GetIns().VQueueCommand(cmd);
    }
}
