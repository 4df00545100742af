/*
 * Runs the client-side auto-fight (guaji) loop for the player's own pawn, along with automatic
 * potion use. VTick runs the potion logic on every tick, even when auto-fight is off. When
 * auto-fight is on and the pawn can act, it then tries these in order: picking up nearby drops,
 * the copy guaji handler, walking back to the stored anchor position, and finally attacking with
 * the three-hit combo or the strongest ready skill. Turning IsAutoFight on records the current
 * position and map as the anchor, updates the main window and sends the new state to the server;
 * OnAutoFightBack applies a state without sending anything. Potions are chosen from the bag by the
 * mode in RobotSettingInfo, and a per-model cooling list is cleared by delayed callbacks.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;


public class AutoFightManager : MelroLix.ARpg.Game.TBaseClass
{
    /// <summary>
    /// Backing field for Instance; it is created on first access.
    /// </summary>
    static AutoFightManager g_inst = null;
    /// <summary>
    /// Raw flag. Writing it directly, as OnAutoFightBack does, skips the server request that the
    /// IsAutoFight setter sends.
    /// </summary>
    bool m_bIsAutoFight = false;

    /// <summary>
    /// Created lazily by Info. Members that use this field directly rely on Info having been read
    /// or set first.
    /// </summary>
    RobotSettingInfo info;

    #region GuaJiData
    /// <summary>
    /// Anchor point that AutoGoToBackFightPosi walks back to and that AutoFight measures
    /// fightRadius from. SetGuaJiPos writes it together with guajiMapId.
    /// </summary>
    Vector3 guajiPosi;
    int guajiMapId;
    #endregion
    
    #region CopyGuaJiData
    /// <summary>
    /// Created lazily by CopyGuaJi, so the getter always returns an object.
    /// </summary>
    CopyGuaJiInfo m_cCopyGuaJiInfo = null;
    #endregion
    #region skill
    /// <summary>
    /// Cache that the SkillList getter fills when it is empty. RefreshSkillList clears it so the
    /// next read rebuilds it from the current skills and settings.
    /// </summary>
    public List<AutoFightSkillInfo> skillList = new List<AutoFightSkillInfo>();
    #endregion

    /// <summary>
    /// Set to true by setAutoFightState and back to false by setAutoFightStateFalse about 0.05 s
    /// later.
    /// </summary>
    public bool lateAutoFightState = false;

    #region autoDrug
    /// <summary>
    /// Throttle for the mode 2 HP path: a check runs at most once per 0.5 s of frame time.
    /// </summary>
    MelroLix.ARpg.Engine.TTimer drugHpTimer = new MelroLix.ARpg.Engine.TTimer(0.5f);

    MelroLix.ARpg.Engine.TTimer drugMpTimer = new MelroLix.ARpg.Engine.TTimer(0.5f);

    /// <summary>
    /// Scratch lists for GetAvaliableDrugItem; each call clears and refills the one it is given.
    /// </summary>
    List<ItemInfo> tempRedDrugItemList = new List<ItemInfo>();

    List<ItemInfo> tempBlueDrugItemList = new List<ItemInfo>();

    /// <summary>
    /// Shared list that the bag query writes into; the HP and MP paths both reuse it within the
    /// same tick.
    /// </summary>
    List<ItemInfo> tempDrugItemList = new List<ItemInfo>();

    /// <summary>
    /// Model IDs skipped only when GetAvaliableDrugItem runs with sortMode 0; the other sort modes
    /// may still pick them.
    /// </summary>
    List<int> ForbitAutoEatItemMetaIDArr = new List<int>(){4025, 4033, 4034, 4026};
     
    #endregion

    #region v2
    /// <summary>
    /// Candidate lists for the mode 0/1 HP and MP paths, rebuilt on each attempt.
    /// </summary>
    List<ItemInfo> tempHPItemList = new List<ItemInfo>();

    List<ItemInfo> tempMPItemList = new List<ItemInfo>();
        
    /// <summary>
    /// After a potion is picked, AutoUseDrugHpA re-arms this timer at 0.5 s. So 4.0 only applies
    /// until the first pick, or until StartRedDrugCD sets a new value.
    /// </summary>
    TTimer time_red = new TTimer(4.0f);                 // 一个红药的持续时间      关键！注意数值

    TTimer time_public_red = new TTimer(1.0f);          // 一个红药的公共cd时间    拆分的

    TTimer time_blue = new TTimer(4.0f);                // 一个蓝药的持续时间

    TTimer time_public_blue = new TTimer(1.0f);         // 一个蓝药的公共cd       拆分的 
    #endregion

    /// <summary>
    /// Delayed-callback scheduler that drives the per-item cooling timers.
    /// </summary>
    TDelayInvok m_cInvok = TDelayInvok.Instance;
    /// <summary>
    /// Model IDs that are currently cooling. An ID is added when its use request is sent and
    /// removed when its delayed callback fires.
    /// </summary>
    List<int> coolingItems = new List<int>();

    #region func
    public static AutoFightManager Instance
    {
        get
        {
            if (g_inst == null)
            {
                g_inst = new AutoFightManager();
            }
            return g_inst;
        }
    }

    public bool IsAutoFight
    {
        get { return m_bIsAutoFight; }
        // Acts only when the value changes, so setting the same value twice sends no second
        // request. The anchor and UI are updated before the request is sent.
        set
        {
            if (m_bIsAutoFight != value)
            {
                m_bIsAutoFight = value;
                SetAutoFightInfo();
                ChangeAutoFightState(value);

            }
        }
    }

    /// <summary>
    /// Refreshes the auto-fight UI. When auto-fight is turning on, it also captures the pawn's
    /// current position and map as the anchor and starts copy guaji. Turning off leaves the old
    /// anchor in place.
    /// </summary>
    private void SetAutoFightInfo()
    {
        ShowAutoFight();
 
        if (true == m_bIsAutoFight)
        {
            SetGuaJiPos();
            if (null != CopyGuaJi)
            {
                CopyGuaJi.StartAuto();
            }
        }
    }
    
    public CopyGuaJiInfo CopyGuaJi
    {
        get
        {
            if (null == m_cCopyGuaJiInfo)
            {
                m_cCopyGuaJiInfo = new CopyGuaJiInfo();
            }
            return m_cCopyGuaJiInfo;
        }
    }

    public Vector3 GuajiPosi
    {
        get { return guajiPosi; }
        set { guajiPosi = value; }
    }

    public int GuajiMapId
    {
        get { return guajiMapId; }
        set { guajiMapId = value; }
    }

    public RobotSettingInfo Info
    {
        get
        {
            if (null==info)
            {
                info = new RobotSettingInfo();
            }
            return info;
        }
        set
        {
            info = value;
        }
    }
    /// <summary>
    /// Each step after the potion logic returns true when it has taken control for this tick, so at
    /// most one of pickup, copy guaji, return-home or attack runs per tick. For example, with
    /// autoPick on and a drop nearby, the pawn heads for the drop and does not attack this tick.
    /// </summary>
    public void VTick(float deltaTime)
    {
        AutoUseDrug();

        if (!IsAutoFight)
        {
            return;
        }

        MelroLix.ARpg.Game.HumanPawn selfPawn = MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn;
        if (null == selfPawn || selfPawn.IsDie || selfPawn.IsFly)
        {
            return;
        }


        if (selfPawn.CurrentState.IsCurrState(MelroLix.ARpg.Game.Pawn_State_Type.ePawnState_Jump))
        {
            return;
        }
        // Info.autoPick is checked first, so the drop search is skipped entirely when picking is
        // off.
        if (Info.autoPick && AutoGotoPickDrop())
        {
            return;
        }

        if (null != CopyGuaJi && CopyGuaJi.CheckCopyGuaJiInfo())
        {
            return;
        }


        if (AutoGoToBackFightPosi())
        {
            return;
        }

        AutoFight();
        
    }

    /// <summary>
    /// Returns true for as long as FindNearItem finds something, even while the pawn is already
    /// walking to it. This keeps the later steps blocked until the drop is gone.
    /// </summary>
    bool AutoGotoPickDrop()
    {
        MelroLix.ARpg.Game.SimpleActor item = MelroLix.ARpg.Game.ActorsManager.Instance.FindNearItem(true);
        if (null != item)
        {
            //判断角色是否在拣取
            if (null != MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn && 
                !MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn.CurrentState.IsCurrState(MelroLix.ARpg.Game.Pawn_State_Type.ePawnState_GotoPickItem))
            {
                // Issued only when the pawn is not already in the GotoPickItem state, so an
                // ongoing pick walk is not restarted every tick.
                MelroLix.ARpg.Game.DropItemLogic.GetInst().CheckSendPickupRequest();
                MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn.GotoPickItem(item.Data.IndexID);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only drops of ItemType 0 are filtered. pickItemLevel sets a minimum grade: 1 needs 1, 2
    /// needs 3, 3 needs 5, 4 needs 7. Any other level, including the default 0, accepts every drop.
    /// Example: level 2 rejects a grade 2 drop and accepts a grade 3 one.
    /// </summary>
    public bool IsWantedItem(MelroLix.ARpg.Game.SimpleActor item)
    {
        if (item.DropItem.ItemType == 0)
        {
            if (info.pickItemLevel == 1)
            {
                if (item.DropItem.ItemGrade < 1)
                {
                    return false;
                }
            }
            else if (info.pickItemLevel == 2)
            {
                if (item.DropItem.ItemGrade < 3)
                {
                    return false;
                }
            }
            else if (info.pickItemLevel == 3)
            {
                if (item.DropItem.ItemGrade < 5)
                {
                    return false;
                }
            }
            else if (info.pickItemLevel == 4)
            {
                if (item.DropItem.ItemGrade < 7)
                {
                    return false;
                }
            }
        }
        return true;
    }


    /// <summary>
    /// Switches the PK mode to Peace whenever auto-fight is on. Turning it off does not restore the
    /// previous mode.
    /// </summary>
    public void ShowAutoFight()
    {
        MainWindowManager.GetInstance().ShowAutoFight(IsAutoFight);
        if (IsAutoFight)
        {
            BattleModeManager.GetInstance.PKModel = PKModelEnum.Peace;
        }
    }
   
    /// <summary>
    /// Delayed-invoke callback. It cancels any pending call under its own key, raises
    /// lateAutoFightState, then schedules setAutoFightStateFalse to clear it 0.05 s later.
    /// </summary>
    private void setAutoFightState(object obj, ref bool cancelCallBack)
    {
        MelroLix.ARpg.Engine.TDelayInvok.Instance.CancelInvoke("setAutoFightState");

        lateAutoFightState = true;
        MelroLix.ARpg.Engine.TDelayInvok.Instance.Invoke("setAutoFightStateFalse", setAutoFightStateFalse, 0.05f, null);
    }
    private void setAutoFightStateFalse(object obj, ref bool cancelCallBack)
    {
        MelroLix.ARpg.Engine.TDelayInvok.Instance.CancelInvoke("setAutoFightStateFalse");
        lateAutoFightState = false;
    }
    #region CopyGuaJiFunc

    /// <summary>
    /// Forwards the index to the copy guaji handler.
    /// </summary>
    public void SetEliminateMonster(int index)
    {
        if (null != CopyGuaJi)
        {
            CopyGuaJi.SetEliminateMonster(index);
        }
    }

    #endregion

    #region GuaJiFunc
    /// <summary>
    /// Returns true when the pawn is already returning (RobotBackHome or copy auto-find state), or
    /// when it has just started a return because it is farther from the anchor than fightRadius. It
    /// returns false during knockback, dash, jump or fly, or when the pawn cannot take move input,
    /// which lets AutoFight run instead. Example: with fightRadius 14 and the pawn 15 units away
    /// and free to move, RobotBackHome is issued and the method returns true.
    /// </summary>
    bool AutoGoToBackFightPosi()
    {
        MelroLix.ARpg.Game.HumanPawn selfPawn = MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn;

        if (null == selfPawn)
        {
            return false;
        }
        //如果是体术状态，papa等状态时返回。在这些状态下玩家无法操作角色。
        if (selfPawn.CurrentState.IsCurrState(MelroLix.ARpg.Game.Pawn_State_Type.ePawnState_BeatBack) ||
            selfPawn.CurrentState.IsCurrState(MelroLix.ARpg.Game.Pawn_State_Type.ePawnState_Dash) ||
            selfPawn.CurrentState.IsCurrState(MelroLix.ARpg.Game.Pawn_State_Type.ePawnState_Jump) ||
            selfPawn.CurrentState.IsCurrState(MelroLix.ARpg.Game.Pawn_State_Type.ePawnState_Fly))
        {
            return false;
        }
 

        if (selfPawn.CurrentState.IsCurrState(MelroLix.ARpg.Game.Pawn_State_Type.ePawnState_RobotBackHome) ||
            selfPawn.CurrentState.IsCurrState(MelroLix.ARpg.Game.Pawn_State_Type.ePanwState_CopyGuaJiAutoFind))
        {
            return true;
        }

        if (TGameUtils.GetXOZDistance(selfPawn.Postion, GuajiPosi) > Info.fightRadius)
        {
            //当前无法控制角色
            if (!selfPawn.CanInputMove(true))
            {
                return false;
            }
            selfPawn.StateHandler.RobotBackHome(GuajiPosi, GuajiMapId);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes the field directly instead of going through Info.
    /// </summary>
    public void SetFightRadius(float radius)
    {
        info.fightRadius = radius;
    }

    /// <summary>
    /// Toggles through the property, so the server request and the anchor capture both run.
    /// </summary>
    public void StratAndStop()
    {
        IsAutoFight=!IsAutoFight;
    }

     /// <summary>
     /// Reached only after VTick has checked SelfPawn for null in the same tick.
     /// </summary>
     void AutoFight()
    {
        MelroLix.ARpg.Game.HumanPawn selfPawn = MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn;
        if (selfPawn.CurrentState.IsCurrState(MelroLix.ARpg.Game.Pawn_State_Type.ePawnState_MoveToActor))
        {
             return;
        }
        // Reaching this check while out of range means AutoGoToBackFightPosi could not start a
        // return, so the current target is dropped instead.
        if (TGameUtils.GetXOZDistance(MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn.Postion, GuajiPosi) > Info.fightRadius)//优化离出点多少米取消所有目标
        {
            selfPawn.IsTabBtnSelectEnemy = false;
            selfPawn.SeleteActor = null;
             return;
        }

        // While standing with a three-attack session, the combo logic drives the attack and no
        // skill is cast this tick.
        if (selfPawn.CurrentState.IsCurrState(MelroLix.ARpg.Game.Pawn_State_Type.ePawnState_Stand))
        {
            if (null != selfPawn.fsmSession.a3aSession && !selfPawn.IsDie)
            {
                selfPawn.StateHandler.ThinkAutoThreeAttack();
                return;
            }
        }

        // The chosen skill goes through the same button handler as a player tap, so the normal UI
        // casting path applies.
        if (selfPawn.HeroCDData.IsActionCDOK && selfPawn.HeroCDData.IsNetCDOK && !selfPawn.IsDie)
        {
            //自动战斗
            int skillId = GetSkillForAutoFight();
            MainWindowManager.GetInstance().OnClickSkillButton(skillId);
        }
    }
    /// <summary>
    /// 这里是自动战斗中主角释放技能的逻辑
    /// </summary>
    /// <returns>返回技能id</returns>
    int GetSkillForAutoFight()
    {
        MelroLix.ARpg.Game.HumanPawn selfPawn = MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn;
        // Fallback skill, taken from key 25, which is used when no listed skill qualifies.
        int skillId = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().SkillInfo.GetSkillByKey(25).id; ;
        // The loop skips skills whose useType is not 0, that are on cooldown, or that lack MP, and
        // keeps the one with the highest pow. On equal pow, the later skill replaces the earlier
        // unless the earlier has a larger UIPosition. Example: A with pow 5 at position 2 and B
        // with pow 5 at position 4 gives B; a pow 3 skill loses to both.
        int pow = -1;
        int _pos = -1;
        for (int i = 0; i < SkillList.Count; i++)
        {
            MelroLix.ARpg.GameInfo.SkillGui_ID skill = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().SkillInfo.GetSkillBySkillID(SkillList[i].m_iSkillId);
            if (null != skill)
            {
                if (skill.meta == null || skill.meta.useType != 0)
                {
                    continue;
                }
                if (!selfPawn.HeroCDData.CanAttack(skill.id) || !selfPawn.CheckMpisEnough(skill.id))
                {
                    continue;
                }
                int curPow = skill.meta.GetSkillLevelDesc(skill.skillLevel).pow;
                if (curPow < pow)
                {
                    continue;
                }
                if (curPow == pow)
                {
                    if (_pos > skill.UIPosition)
                    {
                        continue;
                    }
                }
                pow = curPow;
                skillId = skill.id;
                _pos = skill.UIPosition;
            }
        }
        return skillId;


    }

    /// <summary>
    /// Rebuilds only when the cache is empty. It takes the activated skills, drops the three-attack
    /// ones, and drops those marked 1 in the settings map for the current template (skillAutoInfo1
    /// for template 0, otherwise skillAutoInfo2). Skills missing from the map are included.
    /// </summary>
    private List<AutoFightSkillInfo> SkillList
    {
        get
        {
            if (skillList.Count == 0)
            {
                List<MelroLix.ARpg.GameInfo.SkillGui_ID> tempList = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().SkillInfo.GetActivatedSkill();
                int isActiveSkill = 0;
                for (int i = 0; i < tempList.Count; i++)
                {
                    if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().SkillInfo.IsThreeAttack(tempList[i].id))
                    {
                        continue;
                    }
                    if (MelroLix.ARpg.Game.SkillWindowManager.GetInstance().SkillData.curActTemplate == 0)
                    {
                        if (SetWindowManager.GetInstance().skillAutoInfo1.TryGetValue(tempList[i].id, out isActiveSkill))
                        {
                            if (isActiveSkill == 1)
                            {
                                continue;
                            }
                        }
                    }
                    else
                    {

                        if (SetWindowManager.GetInstance().skillAutoInfo2.TryGetValue(tempList[i].id, out isActiveSkill))
                        {
                            if (isActiveSkill == 1)
                            {
                                continue;
                            }
                        }
                    }
                    AutoFightSkillInfo info = new AutoFightSkillInfo();
                    info.m_iSkillId = tempList[i].id;
                    skillList.Add(info);
                }
            }
            return skillList;
        }

        set { skillList = value; }
    }

    /// <summary>
    /// Call after skills or auto-skill settings change so the next SkillList read rebuilds the
    /// cache.
    /// </summary>
    public void RefreshSkillList()
    {
        skillList.Clear();
    }

    /// <summary>
    /// Entry in the auto-fight skill list. Only m_iSkillId is filled by the code here.
    /// </summary>
    public class AutoFightSkillInfo
    {
        public int m_iSkillId;
        public int m_iLevel;

        public AutoFightSkillInfo()
        {
        }
    }

    /// <summary>
    /// Does nothing when there is no pawn, which leaves the previous anchor unchanged.
    /// </summary>
    public void SetGuaJiPos()
    {
        if (null != MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn)
        {
            SetGuaJiPos(MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn.Postion);
        }
    }

    public void SetGuaJiPos(Vector3 pos)
    {
        GuajiPosi = pos;
        // The map ID is read at call time, so the position and map are always recorded together.
        GuajiMapId = TableManager.curMap.mID;
    }
    #endregion

    #region AutoDrug

    /// <summary>
    /// Runs the HP path, then the MP path, on every tick. It returns early when there is no pawn or
    /// the pawn is dead.
    /// </summary>
    public void AutoUseDrug()
    {
        if (null==Info)
        {
            return;
        }
        MelroLix.ARpg.Game.HumanPawn selfPawn = MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn;
        if (null==selfPawn)
        {
            return;
        }
        if (selfPawn.IsDie)
        {
            return;
        }
        AutoUseHP();

        AutoUseMP();
    }

    void AutoUseHP()
    {
        // Modes 0 and 1 use the A path, with the mode passed as the CanUseItem type; mode 2 uses
        // the B path. Any other value uses neither.
        switch (Info.autoHpMode)
        {
            case 0:
            case 1:
                AutoUseDrugHpA((int)Info.autoHpMode);
                break;
            case 2:
                AutoUseDrugHpB();
                break;
        }
    }

    void AutoUseMP()
    {
        switch (Info.autoMpMode)
        {
            case 0:
            case 1:
                AutoUseDrugMpA((int)Info.autoMpMode);
                break;
            case 2:
                AutoUseDrugMpB();
                break;
        }
    }

    /// <summary>
    /// Example: with MaxHP 1000 and hpLowPercent 0.75, a potion is wanted once CurrHP drops below
    /// 750. Each time the 0.5 s throttle comes round, one red item (ItemType 1) is chosen by
    /// GetAvaliableDrugItem with this mode as its sort mode. A use request is sent only if that
    /// model is not already cooling, and the model then starts cooling.
    /// </summary>
    void AutoUseDrugHpB()
    {
        if (Info.autoHpMode == 3 || PlayerGameInfo.GetInst().Data == null)
        {
            return;
        }
        // Advances with Time.deltaTime, not the deltaTime passed to VTick.
        drugHpTimer.Update(Time.deltaTime);
        if (!drugHpTimer.isReady())
        {
            return;
        }
        drugHpTimer.Reset();

        MelroLix.ARpg.Game.HumanPawn selfPawn = MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn;
        SpiritInfo data = PlayerGameInfo.GetInst().Data;
        if (info.autoHp && data.CurrHP < data.MaxHP * info.hpLowPercent)
        {
            ItemInfo itemInfo = GetAvaliableDrugItem(tempRedDrugItemList, 1,info.autoHpMode);
            if (null ==itemInfo)
            {
                return;
            }
            if (selfPawn.Data.SPRITE_SPECIAL_STATE[2])
            {
                SystemMessageTools.GetInst().TipNoUseItem();
                return;
            }
            TTrace.p("请求使用红药",itemInfo.Name); 
            if (!IsCoolingOfItem(itemInfo.ModelID))
            {
                BackPackManager.GetInstance().SendUseItemServer(itemInfo.ItemPos, 1);
                EnterCoolingStateOfItem(itemInfo.ModelID);
            }
        }
    }

    /// <summary>
    /// Same flow as AutoUseDrugHpB, but for MP, using blue items (ItemType 2) and mpLowPercent.
    /// </summary>
    void AutoUseDrugMpB()
    {
        if (Info.autoMpMode == 3 || PlayerGameInfo.GetInst().Data == null)
        {
            return;
        }
        drugMpTimer.Update(Time.deltaTime);
        if (!drugMpTimer.isReady())
        {
            return;
        }
        drugMpTimer.Reset();

        MelroLix.ARpg.Game.HumanPawn selfPawn = MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn;
        SpiritInfo data = PlayerGameInfo.GetInst().Data;
        if (info.autoMp && data.CurrMP < data.MaxMP * info.mpLowPercent)
        {
            ItemInfo itemInfo = GetAvaliableDrugItem(tempBlueDrugItemList, 2,info.autoMpMode);
            if (null == itemInfo)
            {
                return;
            }
            if (selfPawn.Data.SPRITE_SPECIAL_STATE[2])
            {
                SystemMessageTools.GetInst().TipNoUseItem();
                return;
            }
            TTrace.p("请求使用蓝药", itemInfo.Name); 
            if (!IsCoolingOfItem(itemInfo.ModelID))
            {
                BackPackManager.GetInstance().SendUseItemServer(itemInfo.ItemPos, 1);
                EnterCoolingStateOfItem(itemInfo.ModelID);
            }
        }
    }

    /// <summary>
    /// Keeps items of the given type whose level limit does not exceed the player's level and whose
    /// own and public cooldowns have both elapsed. The list is then sorted by CD group, highest
    /// first, and by buyPrice, highest first. Sort modes 1 and 2 take the first entry; any other
    /// mode takes the last. Example: prices 200, 100 and 50 in one group give 200 for mode 2 and 50
    /// for mode 0.
    /// </summary>
    ItemInfo GetAvaliableDrugItem(List<ItemInfo> itemList,int itemType,int sortMode)
    {
        MelroLix.ARpg.Game.HumanPawn selfPawn = MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn;
        float realTime = Time.realtimeSinceStartup;

        itemList.Clear();
        PlayerGameInfo.GetInst().GoodsInfo.GetItemRage(101, 599, tempDrugItemList);
        for (int i = 0; i < tempDrugItemList.Count; i++)
        {
            ItemInfo item = tempDrugItemList[i];
            if (item.ItemType == itemType && item.grade_limit <= selfPawn.Data.Level)
            {
                // Both cooldowns are measured from the same cdStartTime. Example: start 10.0,
                // total 4 and public 1 means the item is not ready at 13.0 (3 < 4) and is ready at
                // 14.0.
                if (realTime - item.cdStartTime >= item.cdTotalTime &&
                    realTime - item.cdStartTime >= item.publicCDTotalTime)
                {
                    if (sortMode==0)
                    {
                        if (ForbitAutoEatItemMetaIDArr.Contains(item.ModelID))
                        {
                            continue;
                        }
                        itemList.Add(item);
                    }
                    else
                    {
                        itemList.Add(item);
                    }
                }
            }
        }
        itemList.Sort(ItemCompareBigFirstV2);

        if (itemList.Count > 0)
        {
            if (sortMode == 1 || sortMode==2)
            {
                return itemList[0];
            }
            else
            {
                return itemList[itemList.Count - 1];
            }
        }
        return null;
    }

    /// <summary>
    /// Puts the larger Item_CDGroupId first. Within a group, the higher buyPrice comes first; a
    /// missing table row returns -1.
    /// </summary>
    int ItemCompareBigFirstV2(ItemInfo x, ItemInfo y)
    {
        if (null == x || null == y)
        {
            return -1;
        }
        if (x.Item_CDGroupId > y.Item_CDGroupId)
        {
            return -1;
        }
 
        if (x.Item_CDGroupId < y.Item_CDGroupId)
        {
            return 1;
        }

        Table_ItemContent xTable = TableManager.GetItemContent(x.ModelID);
        Table_ItemContent yTable = TableManager.GetItemContent(y.ModelID);

        if (null==xTable || null==yTable || xTable.buyPrice > yTable.buyPrice)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Gives both red timers new durations and restarts them, so the A path waits until both have
    /// elapsed.
    /// </summary>
    public void StartRedDrugCD(float cdTime, float publicCDTime)
    {
        time_red.SetTime(cdTime);
        time_public_red.SetTime(publicCDTime);

        time_red.Reset();
        time_public_red.Reset();
    }

    /// <summary>
    /// Blue counterpart of StartRedDrugCD.
    /// </summary>
    public void StartBlueDrugCD(float cdTime, float publicCDTime)
    {
        time_blue.SetTime(cdTime);
        time_public_blue.SetTime(publicCDTime);

        time_blue.Reset();
        time_public_blue.Reset();
    }

    /// <summary>
    /// Type 0 accepts items whose table grade is 1 or less; type 1 accepts grade 3 or more. Grade 2
    /// qualifies for neither. A null item or a missing table row returns false.
    /// </summary>
    bool CanUseItem(int type, ItemInfo item)
    {
        if (null != item)
        {
            MelroLix.ARpg.GameInfo.Table.Table_ItemContent itemdata = MelroLix.ARpg.GameInfo.Table.TableManager.GetItemContent(item.ModelID);
            if (null != itemdata)
            {
                if (type == 0)
                {
                    //挂机保留的药水级别低于当前级别的药水
                    if (itemdata.grade <= 1)
                    {
                        return true;
                    }
                }
                else if (type == 1)
                {
                    if (itemdata.grade >= 3)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    //自动吃小红
    void AutoUseDrugHpA(int type)
    {
        // Both timers advance on every call, even while HP is high, so they are already ready when
        // HP drops. Type 1 takes the dearest qualifying red item and type 0 the cheapest. Once an
        // item is picked, time_red is re-armed at 0.5 s whether or not a request was actually
        // sent.
        if (Info.autoHpMode == 3 || PlayerGameInfo.GetInst().Data == null)
        {
            return;
        }

        time_red.Update(Time.deltaTime);
        time_public_red.Update(Time.deltaTime);

        MelroLix.ARpg.Game.HumanPawn selfPawn = MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn;
        SpiritInfo data = PlayerGameInfo.GetInst().Data;
        if (info.autoHp && data.CurrHP < data.MaxHP * info.hpLowPercent)
        {
            if ((time_red.isReady() && time_public_red.isReady()))
            {
                tempHPItemList.Clear();
                PlayerGameInfo.GetInst().GoodsInfo.GetItemRage(101, 599, tempDrugItemList);
                for (int i = 0; i < tempDrugItemList.Count; i++)
                {
                    ItemInfo item = tempDrugItemList[i];
                    if (item.ItemType == 1 && item.grade_limit <=  data.Level)
                    {
                        if (CanUseItem(type, item))
                        {
                            tempHPItemList.Add(item);
                        }
                    }
                }
                if (type == 1)
                {
                    tempHPItemList.Sort(ItemCompareBigFirst);
                }
                else
                {
                    tempHPItemList.Sort(ItemCompareSmallFirst);
                }
                if (tempHPItemList.Count > 0)
                {
                    if (selfPawn.Data.SPRITE_SPECIAL_STATE[2])
                    {
                        SystemMessageTools.GetInst().TipNoUseItem();
                        return;
                    }
                    ItemInfo item = tempHPItemList[0];
                    if (!IsCoolingOfItem(item.ModelID))
                    {
                        BackPackManager.GetInstance().SendUseItemServer(item.ItemPos, 1);
                        EnterCoolingStateOfItem(item.ModelID);
                    }
                    time_red.SetTime(0.5f);
                    time_red.Reset();
                }
            }
        }
    }

    //自动吃小蓝
    void AutoUseDrugMpA(int type)
    {
        // MP mirror of AutoUseDrugHpA, using ItemType 2, mpLowPercent and the blue timers.
        if (Info.autoMpMode == 3 || PlayerGameInfo.GetInst().Data == null)
        {
            return;
        }

        time_blue.Update(Time.deltaTime);
        time_public_blue.Update(Time.deltaTime);

        MelroLix.ARpg.Game.HumanPawn selfPawn = MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn;
        SpiritInfo data = PlayerGameInfo.GetInst().Data;
        if (info.autoMp && data.CurrMP < data.MaxMP * info.mpLowPercent)
        {
            if ((time_blue.isReady() && time_public_blue.isReady()))
            {
                tempMPItemList.Clear();
                PlayerGameInfo.GetInst().GoodsInfo.GetItemRage(101, 599, tempDrugItemList);
                for (int i = 0; i < tempDrugItemList.Count; i++)
                {
                    ItemInfo item = tempDrugItemList[i];
                    if (item.ItemType == 2 && item.grade_limit <= data.Level)
                    {
                        if (CanUseItem(type, item))
                        {
                            tempMPItemList.Add(item);
                        }
                    }
                }
                if (type == 1)
                {
                    tempMPItemList.Sort(ItemCompareBigFirst);
                }
                else
                {
                    tempMPItemList.Sort(ItemCompareSmallFirst);
                }
 
                if (tempMPItemList.Count > 0)
                {
                    if (selfPawn.Data.SPRITE_SPECIAL_STATE[2])
                    {
                        SystemMessageTools.GetInst().TipNoUseItem();
                        return;
                    }
                    ItemInfo item = tempMPItemList[0];
                    if (!IsCoolingOfItem(item.ModelID))
                    {
                        BackPackManager.GetInstance().SendUseItemServer(item.ItemPos, 1);
                        EnterCoolingStateOfItem(item.ModelID);
                    }
                    time_blue.SetTime(0.5f);
                    time_blue.Reset();
                }
            }
        }
    }

    /// <summary>
    /// Sorts by buyPrice, highest first; an x with no table row goes first.
    /// </summary>
    int ItemCompareBigFirst(ItemInfo x, ItemInfo y)
    {
        MelroLix.ARpg.GameInfo.Table.Table_ItemContent xTable = TableManager.GetItemContent(x.ModelID);
        MelroLix.ARpg.GameInfo.Table.Table_ItemContent yTable = TableManager.GetItemContent(y.ModelID);
        if (null == xTable)
        {
            return -1;
        }
        if (null == yTable)
        {
            return 1;
        }
        if (xTable.buyPrice > yTable.buyPrice)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Sorts by buyPrice, lowest first; an x with no table row goes last.
    /// </summary>
    int ItemCompareSmallFirst(ItemInfo x, ItemInfo y)
    {
        MelroLix.ARpg.GameInfo.Table.Table_ItemContent xTable = TableManager.GetItemContent(x.ModelID);
        MelroLix.ARpg.GameInfo.Table.Table_ItemContent yTable = TableManager.GetItemContent(y.ModelID);
        if (null == xTable)
        {
            return 1;
        }
        if (null == yTable)
        {
            return -1;
        }
        if (xTable.buyPrice < yTable.buyPrice)
        {
            return -1;
        }
        return 1;
    }

    #endregion

    #region Cool
    /// <summary>
    /// coolingTime is in milliseconds. It is converted to seconds and 1 s is added, so 3000 ms
    /// gives 4.0 s. An ID that is already cooling keeps its original timer. An item with no table
    /// row is not tracked.
    /// </summary>
    void EnterCoolingStateOfItem(int itemId)
    {
        MelroLix.ARpg.GameInfo.Table.Table_ItemContent content = TableManager.GetItemContent(itemId);
        if (null == content)
        {
            return;
        }
        float coundDown = content.coolingTime;//ms
        coundDown /= 1000.0f;
        coundDown += 1.0f;
        if (coolingItems.Contains(itemId))
        {
            return;
        }
        coolingItems.Add(itemId);
        // The key includes the item ID, so each model gets its own delayed call and cancel key.
        string delayKeyForCD = string.Format("ItemCoolCompleted{0}", itemId);
        m_cInvok.Invoke(delayKeyForCD, ItemCoolCompleted,coundDown,itemId);
    }

    /// <summary>
    /// Cancels its own key, then removes the ID so IsCoolingOfItem reports it as ready again.
    /// </summary>
    void ItemCoolCompleted(object obj, ref bool cancelCallBack)
    {
        int id = (int)obj;
        string delayKeyForCD = string.Format("ItemCoolCompleted{0}", id);
        m_cInvok.CancelInvoke(delayKeyForCD);
        if (coolingItems.Contains(id))
        {
            coolingItems.Remove(id);
        }
    }

    bool IsCoolingOfItem(int itemId)
    {
        if (coolingItems.Contains(itemId))
        {
            return true;
        }
        return false;
    }

    #endregion

    #region sendRequest

    /// <summary>
    /// Sends the request code followed by one byte: 1 for on, 0 for off.
    /// </summary>
    void ChangeAutoFightState(bool state)
    {
        byte bstate = (state ? (byte)1 : (byte)0);
        MelroLix.ARpg.Net.RequestCommand cmd = new MelroLix.ARpg.Net.RequestCommand();
        cmd.add(15013);//挂机指令
        cmd.add(bstate);

        Net.VSendMessage(cmd);
    }

    /// <summary>
    /// Writes the field directly instead of using the setter, so no request is sent. It still
    /// refreshes the UI and, when enabling, captures the anchor.
    /// </summary>
    public void OnAutoFightBack(bool state)
    {
        if (state != IsAutoFight)
        {
            m_bIsAutoFight = state;
            SetAutoFightInfo();
        }
    }

    #endregion

    #endregion

}

/// <summary>
/// Settings read through Info. By default both HP and MP auto-use are on in mode 0 with a 75%
/// threshold, drops of any grade are picked, and fightRadius is 14.
/// </summary>
public class RobotSettingInfo
{
    public bool autoHp = true;

    public bool autoMp = true;

    /// <summary>
    /// 0 or 1 selects the A path, 2 the B path; any other value turns automatic use off.
    /// </summary>
    public byte autoHpMode = 0;

    public byte autoMpMode = 0;

    /// <summary>
    /// Fractions of the maximum: 0.75 triggers below 75% of max HP or MP.
    /// </summary>
    public float hpLowPercent = 0.75f;
    public float mpLowPercent = 0.75f;

    public string skillds;

    public bool autoPick = true;

    /// <summary>
    /// 0 accepts all drops; 1 to 4 require grades of at least 1, 3, 5 or 7.
    /// </summary>
    public byte pickItemLevel = 0;

    public bool autoRelive = true;

    public bool autoTeam = true;

    public bool autoPet = true;

    public bool autoCommitTask = false;

    /// <summary>
    /// Used both for walking back to the anchor and for dropping the target when the pawn is out of
    /// range.
    /// </summary>
    public float fightRadius = 14;
}
