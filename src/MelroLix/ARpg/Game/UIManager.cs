/*
 * Gives each window manager type one public static slot that any game code can read and reset, and
 * being static the slots outlive scene loads. Nothing here assigns them, so each starts null, and
 * code that reads a field directly rather than through that manager's GetInstance can get null
 * before first use or after a clear.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Holds the one instance of every window manager. Each manager's GetInstance creates it here
    /// on first use (and runs VInit); clearing a field makes the next GetInstance build a fresh one.
    /// </summary>
    public static class UIManager
    {
        /// <summary>
        /// The fields run roughly in alphabetical order of their types, and field names mostly
        /// follow the type name in camel case, with the exceptions noted below, so search by type
        /// when a field is not found by name.
        /// </summary>
        public static ActivityWindowManager activityWindowManager;
        public static AnOtherFireManager anOtherFireManager;
        public static BackPackManager backPackManager;
        public static BatchUseWindowManager batchUseWindowManager;
        public static BeHurtWindowManager beHurtWindowManager;
        /// <summary>
        /// This slot is named box_award_manager, with underscores, unlike the fields around it.
        /// </summary>
        public static BoxAwardWindowManager box_award_manager;
        public static CdkWindowManager cdkWindowManager;
        public static ChatUpWindowManager chatUpWindowManager;
        public static ChatWindowManager chatWindowManager;
        public static ChengHaoWindowManager chengHaoWindowManager;
        public static ConfirmWindowManager confirmWindowManager;
        public static CreateAndSelectWindowManager createAndSelectWindowManager;
        public static DiaNpcWindowManager diaNpcWindowManager;
        public static DiKuangWindowManager diKuangWindowManager;
        public static DouYiWindowManager douYiWindowManager;
        public static EquipTipsWindowManager equipTipsWindowManager;
        public static EquipWindowManager equipWindowManager;
        public static ExitInstanceWindowManager exitInstanceWindowManager;
        public static FengYunBangRankingWindowManager fengYunBangRankingWindowManager;
        public static FengYunBangWindowManager fengYunBangWindowManager;
        public static FengYunShopWindowManager fengYunShopWindowManager;
        public static FieldFightCalcWindowManager fieldFightCalcWindowManager;
        public static FirstRechargeWindowManager firstRechargeWindowManager;
        public static FuBenJieSuanWindowManager fuBenJieSuanWindowManager;
        public static FuBenTaoLunWindowManager fuBenTaoLunWindowManager;
        public static GeRenTiaoZhanWindowManager geRenTiaoZhanWindowManager;
        /// <summary>
        /// The type is GetRewardWindowManage, without a final r, while the field is
        /// getRewardWindowManager.
        /// </summary>
        public static GetRewardWindowManage getRewardWindowManager;
        /// <summary>
        /// The field is spelled goodFriend while its type is spelled Goodfreind.
        /// </summary>
        public static GoodfreindWindowManager goodFriendWindowManager;
        public static HealthWindowManager healthWindowManager;
        public static ItemTipWindowManager itemTipWindowManager;
        /// <summary>
        /// Named jiangLiWindow although it holds a JiangLiWindowManager.
        /// </summary>
        public static JiangLiWindowManager jiangLiWindow;
        public static JiaZuWindowManager jiaZuWindowManager;
        public static KefuWindowManager kefuWindowManager;
        public static KuaFuWindowManager kuaFuWindowManager;
        public static LeftNoticeWindowManager leftNoticeWindowManager;
        public static LevelAwardWindowManager levelAwardWindowManager;
        public static LoadingWindowManager loadingWindowManager;
        public static LockSceneWindowManager lockSceneWindowManager;
        /// <summary>
        /// Ends in a lowercase manager, as do waitWindowmanager and yinDaoWindowmanager, and
        /// because C# names are case-sensitive a reference to loginWindowManager would not compile.
        /// </summary>
        public static LoginWindowManager loginWindowmanager;
        public static LoopTaskRewardManager loopTaskRewardManager;
        public static LoopTaskWindowManager loopTaskWindowManager;
        public static MainWindowManager mainWindowManager;
        public static MapWindowManager mapWindowManager;
        /// <summary>
        /// UIMountNetLogic reaches this through MountWindowManager.GetInstance for each mount
        /// reply, so a reply that arrives before any use of the mount window fills this slot.
        /// </summary>
        public static MountWindowManager mountWindowManager;
        public static MoviePlayWindowManager moviePlayWindowManager;
        public static NpcTalkWindowManager npcTalkWindowManager;
        public static PhotoTaskWindowManager photoTaskWindowManager;
        public static PictureSystemWindowManager pictureSystemWindowManager;
        public static PlayEffectManager playEffectManager;
        public static ProgressBarWindowManager progressBarWindowManager;
        /// <summary>
        /// Named qbigSkill with a lowercase b, where the type has QBig.
        /// </summary>
        public static QBigSkillWindowManager qbigSkillWindowManager;
        public static RankingWindowManager rankingWindowManager;
        public static RoleInfoWindowManager roleInfoWindowManager;
        public static ShiBaiWindowManager shiBaiWindowManager;
        public static ShortCutArrowWindowManager shortCutArrowWindowManager;
        public static ShortCutWindowManager shortCutWindowManager;
        public static ShowBuffWindowManager showBuffWindowManager;
        public static SkillWindowManager skillWindowManager;
        public static SystemMessageManager systemMessageManager;
        public static TaskWindowManager taskWindowManager;
        /// <summary>
        /// TeamManager, like PlayEffectManager, SystemMessageManager and a few others, has no
        /// Window in its type name but is kept here the same way.
        /// </summary>
        public static TeamManager teamManager;
        public static TurnTableWindowManager turnTableWindowManager;
        public static UnlockNewSystemPromptWindowManager unlockNewSystemPromptWindowManager;
        public static UserAgreementManager userAgreementManager;
        public static VipWindowManager vipWindowManager;
        public static WaitWindowManager waitWindowmanager;
        public static WorldBossWindowManager worldBossWindowManager;
        public static WorldMapWindowManager worldMapWindowManager;
        public static XuanJiWindowManager xuanJiWindowManager;
        public static YinDaoWindowManager yinDaoWindowmanager;
        public static YunBiaoMyCargoWindowManager yunBiaoMyCargoWindowManager;
        public static YunBiaoRewardWindowManager yunBiaoRewardWindowManager;
        public static YunBiaoWindowManager yunBiaoWindowManager;
    }
}
