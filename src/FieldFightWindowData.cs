/*
 * Exposes the references of a Window that shows map points, several dialogs and a reward panel.
 * Each dialog's references are grouped in a nested class marked System.Serializable, so Unity
 * serializes it and shows it as one foldout field on this component. Most dialogs carry a root
 * object, a close button and a BoxCollider on their background. No code here drives them; the
 * fields only tie scene objects to whatever controls the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class FieldFightWindowData : Window {
    public Transform jiaZuResultTemplate;
    public List<FieldFightMapPointData> mapPointList;
    public UILabel fightTitleLbl;
    public UILabel noticeFightTimeLbl;
    public GameObject detailDesBtn;
    public GameObject fieldFightObj;
    public GameObject rewardObj;
    public GoToDialog goToDialogUI;
    public AreaFightInfoDialog areaInfoDialogUI;
    public DetailDialog detailDialogUI;
    public JiaZuResultDialog jiaZuResultUI;
    public MoveDialog moveDialogUI;
    public RewardUI rewardUI;
    /// <summary>
    /// Without this attribute Unity would not serialize the nested class, and rewardUI would lose
    /// its inspector assignments; the same holds for every nested class below.
    /// </summary>
    [System.Serializable ()]
    public class RewardUI
    {
        public GameObject jiaZuRewardBtn;
        public GameObject personalRewardBtn;
        public GameObject jiaZuRewardObj;
        public GameObject personalRewardObj;
        public UISprite jiaZuCheckSpt;
        public UISprite personalCheckSpt;
        /// <summary>
        /// Two reward lists, one per button and check sprite pair, plus a single extra item and
        /// label on the personal side.
        /// </summary>
        public List<ItemInfoData> jiaZuRewardList;
        public List<ItemInfoData> personalRewardList;
        public ItemInfoData personalExtraReward;
        public UILabel personalExtraDesLbl;
    }

    [System.Serializable ()]
    public class JiaZuResultDialog
    {
        public GameObject noDataObj;
        public GameObject current;
        public BoxCollider bgCollider;
        public GameObject closeBtn;
        public UILabel titleNameLbl;
        public UITable rankintTable;
        public UIScrollView scrollView;

        public GameObject areaBattleInfoBtn;
        public GameObject rightNowGoBtn;
    }
    [System.Serializable ()]
    public class DetailDialog
    {
        public GameObject current;
        public BoxCollider bCollider;
        public UILabel startTimeLbl;
        public GameObject selectRewardBtn;
        public GameObject rightNowJoinBattleBtn;
        public GameObject closeBtn;
    }
    [System.Serializable ()]
    public class GoToDialog
    {
        public BoxCollider bCollider;
        public GameObject currentObj;
        public UILabel titleLbl;
        public GameObject closeBtn;
        public UILabel desTitleLbl;
        /// <summary>
        /// A list of labels rather than fixed fields, so the number of ranking lines is set by how
        /// many are wired in.
        /// </summary>
        public List<UILabel> rankingLblList;
        public GameObject noDataObj;
        public GameObject goToBtn;
        public GameObject detailBtn;
    }
    [System.Serializable ()]
    public class AreaFightInfoDialog
    {
        public BoxCollider bgBCollider;
        public GameObject current;
        public UILabel titleLbl;
        public GameObject closeBtn;
        public List<FieldFightRankingData> rankingList;
        public GameObject jiaZuRtBtn;
        public GameObject rightNowJoinBattle;
    }

    [System.Serializable ()]
    public class MoveDialog
    {
        public BoxCollider bgCollider;
        public UILabel targetPointLbl;
        public GameObject current;
        public GameObject closeBtn;
        public GameObject transBtn;
        public GameObject moveBtn;
    }
}
