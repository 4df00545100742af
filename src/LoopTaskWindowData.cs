/*
 * Holds the loop task window's references: two progress mixes and a big-reward table with a
 * progress sprite and label. It also holds reward buttons, tips, the last letter, the current case
 * rewards and start and continue buttons. Three serializable sub-panels (CaseCover, CaseFile,
 * FirstLetter) each expose a selfObj root.
 */
using UnityEngine;

public class LoopTaskWindowData : Window
{
    public UIMix alreadyCaseMix;
    public UIMix weekCaseMix;
    public UILabel heartNumLbl;
    public UITable bigRewardTbl;
    public UISprite bigRewardScheduleSpt;
    public UILabel bigRewardScheduleLbl;
    /// <summary>
    /// Three button objects for the big reward's states: acceptable, not acceptable and already
    /// received.
    /// </summary>
    public GameObject acceptRewardBtn;
    public GameObject unAcceptRewardBtn;
    public GameObject alreadyGetRewardBtn;
    public GameObject tipsBtn;
    public GameObject tipsObj;
    //左侧最后几条信息
    public UILabel lastLetterTitleLbl;
    public GameObject lastLetterObj;
    //当前委托的奖励列表
    public GameObject curCaseRewardObj;
    public UITable curCaseRewardTbl;
    //extra
    public GameObject extraObj;
    public GameObject extraItemObj;
    //开始委托按钮
    public GameObject startCheckBtn;
    //继续环任务
    public GameObject continueCheckBtn;

    /// <summary>
    /// CaseCover adds a separate collider object; CaseFile carries its own progress table.
    /// </summary>
    public CaseCover caseCover;
    public CaseFile caseFile;
    public FirstLetter firstLetter;
    //模板
    public GameObject moBanItemObj;
    public GameObject moBanTaskObj;
    
    [System.Serializable]
    public class CaseCover
    {
        public GameObject selfObj;
        public UILabel curCaseTitleLbl;
        public GameObject selfCollider;
    }
    [System.Serializable]
    public class CaseFile
    {
        public GameObject selfObj;
        public UILabel titleLbl;
        public UILabel placeLbl;
        public UILabel timeLbl;
        public UILabel peopleLbl;
        public GameObject rewardObj;
        public UILabel caseDesLbl;
        public UITable caseProgressTbl;

    }
    [System.Serializable]
    public class FirstLetter
    {
        public GameObject selfObj;
        public UILabel letterNameLbl;
        public UILabel selfNameLbl;
        public UILabel caseDesLbl;
        public UILabel casePeopleLbl;
    }
}
