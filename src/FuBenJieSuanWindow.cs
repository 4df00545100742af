/*
 * Drives the result panel shown after a dungeon run: it fills labels, stars, reward icons and
 * grade badges from a FuBenCalcInfo and reveals each part with timed scale tweens, sounds and
 * screen shakes. Init must run first, because it stores the FuBenJieSuanWindowData whose scene
 * objects every other method touches and builds the shake command that the grade animation queues.
 * InitUIShow hides the panels that ShowScore_1, ShowPassLevel, ShowScore_2, ShowAwardList and
 * SetBtns later turn back on. The timed steps run as coroutines started on windowData, so they
 * stop if that component's GameObject is disabled or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using UnityEngine;

public class FuBenJieSuanWindow : UIWindow
{
    #region 成员变量
    public FuBenJieSuanWindowData windowData;
    /// <summary>
    /// Init fills this list with six fixed local offsets.
    /// </summary>
    public List<Vector3> sPositionList = new List<Vector3>();
    #endregion

    #region 方法
    public override void Init(Window data)
    {
        base.Init();
        // The cast throws InvalidCastException unless data is a FuBenJieSuanWindowData.
        this.windowData = (FuBenJieSuanWindowData)data;

        //Init pos list
        this.sPositionList.Add(new Vector3(-98, -32, 0));
        this.sPositionList.Add(new Vector3(46, -48, 0));
        this.sPositionList.Add(new Vector3(-34, -7, 0));
        this.sPositionList.Add(new Vector3(46, -48, 0));
        this.sPositionList.Add(new Vector3(-48, -7, 0));
        this.sPositionList.Add(new Vector3(-1, -20, 0));

        // Builds cmd here so it exists before SetScoreLevelShow queues it.
        this.SetShakeData();
    }

    //初始化界面隐藏
    public void InitUIShow()
    {
        if (this.windowData != null)
        {
            #region 界面显示状态
            this.windowData.awardContainerParObj.SetActive(false);
            this.windowData.scoreShowParObj_1.SetActive(false);
            this.windowData.scoreShowParObj_2.SetActive(false);
            this.windowData.btnsParObj.SetActive(false);
            this.windowData.PassLevelParObj.SetActive(false);
            this.windowData.BestRecordParent.SetActive(false);
            #endregion
        }
    }

    public void PlayCertainAudio(AudioClip clip)
    {
        // Returns without sound when the settings value music is 1.
        if (SetWindowManager.GetInstance().Info.music == 1) return;
        AudioListener al = ActorsManager.Instance.CachAudioListen.GetComponent<AudioListener>();
        // Plays only when the cached listener, its audio source and the clip all exist, so an
        // unassigned clip is silently skipped.
        if (al != null && al.audio != null && clip != null)
        {
            NGUITools.PlaySound(al, clip, 1f, 1f, false);

        }
    }
    
    //显示评分（数值）阶段一
    public void ShowScore_1(FuBenCalcInfo calcInfo)
    {
        // Runs on windowData because this class starts its coroutines through that component.
        this.windowData.StartCoroutine(this.EShowScore_1(calcInfo));
    }
    private IEnumerator EShowScore_1(FuBenCalcInfo calcInfo)
    {
        Vector3 pos;
        pos = this.windowData.effect_pass_level_time_obj.transform.localPosition;
        // Each effect object keeps its y and z and is parked at x -500.
        this.windowData.effect_pass_level_time_obj.transform.localPosition = new Vector3(-500, pos.y, pos.z);

        pos = this.windowData.effect_all_output_obj.transform.localPosition;
        this.windowData.effect_all_output_obj.transform.localPosition = new Vector3(-500, pos.y, pos.z);

        // A personal challenge shows stars, so the star parent is parked; otherwise the numeric
        // score effect is parked instead.
        if (calcInfo.IsProsonalChallenge)
        {
            pos = this.windowData.StarParent.transform.localPosition;
            this.windowData.StarParent.transform.localPosition = new Vector3(-500, pos.y, pos.z);
        }
        else
        {
            pos = this.windowData.effect_score_obj.transform.localPosition;
            this.windowData.effect_score_obj.transform.localPosition = new Vector3(-500, pos.y, pos.z);
        }


        //1.时间显示
        if (calcInfo.eventScore > 0)
        {
            // A positive event score replaces the pass-time line; zero or less falls through to
            // the formatted pass time.
            this.windowData.passLevelTimeLbl.text = StringUtil.GetText("[3cadd2]事件得分：[b0f5ff]{0}", calcInfo.eventScore);
        }
        else
        {
            this.windowData.passLevelTimeLbl.text = StringUtil.GetText("[3cadd2]通关时间：[b0f5ff]{0}", TTools.GetHMS(calcInfo.passLevelTime, 1));
        }
        this.windowData.allOutputLbl.text = StringUtil.GetText("[3cadd2]总输出：[b0f5ff]{0}", calcInfo.allOutput);

        //2.评分显示
        if (calcInfo.IsProsonalChallenge)
        {
            // Lights the first StarsNum stars and hides the rest: StarsNum 2 with three stars
            // turns on indices 0 and 1 and turns off 2; zero or less lights none, and a count at
            // or above the array length lights all.
            for (int i = 0; i < this.windowData.StarList.Length; i++)
            {
                if (i < calcInfo.StarsNum)
                {
                    this.windowData.StarList[i].SetActive(true);
                }
                else
                {
                    this.windowData.StarList[i].SetActive(false);
                }
            }
        }
        else
        {
            this.windowData.scoreLbl.SetCombatPowerStr(calcInfo.score);
        }

        //开启3个显示
        this.windowData.scoreShowParObj_1.SetActive(true);

        //开启声音1
        if (calcInfo.IsProsonalChallenge)
        {
            // Hides whichever of the score effect or the star parent belongs to the other mode.
            this.windowData.effect_score_obj.SetActive(false);
        }
        else
        {
            this.windowData.StarParent.SetActive(false);
        }
        // The same clip plays three times, at 0 s, 0.25 s and 0.45 s.
        this.PlayCertainAudio(this.clip_1503);
        yield return new WaitForSeconds(0.25f);
        this.PlayCertainAudio(this.clip_1503);
        yield return new WaitForSeconds(0.2f);
        this.PlayCertainAudio(this.clip_1503);
    }
    
    //显示段位背景板
    public void ShowPassLevel()
    {
        //窗口1
        if (PlayerGameInfo.GetInst().FuBenJieSuanInfo.IsProsonalChallenge)
        {
            this.windowData.PassLevelParObj.SetActive(false);
        }
        else
        {
            this.windowData.PassLevelParObj.SetActive(true);
        }
        // Reads the grade from the player's stored result rather than a passed FuBenCalcInfo, and
        // starts its animation after 0.5 s.
        this.InitSetScoreLevelShow(PlayerGameInfo.GetInst().FuBenJieSuanInfo.scoreLevel, 0.5f);
    }

    //显示评分（数值）阶段二
    public void ShowScore_2(FuBenCalcInfo calcInfo)
    {
        // A personal challenge fills the best-record block with name and time; otherwise the top
        // entry's time, output and score go into the second score panel.
        if (calcInfo.IsProsonalChallenge)
        {
            this.windowData.PlayerNameOfBestRecord.text = StringUtil.GetText("[b0f5ff]昵称：{0}", calcInfo.No1_Name);
            this.windowData.PassLevelTimeOfBestRecord.text = StringUtil.GetText("[b0f5ff]通关时间：{0}", TTools.GetHMS(calcInfo.No1_passLevelTime, 1));
            this.windowData.BestRecordParent.SetActive(true); 
        }
        else
        {
            this.windowData.No1_PassLevelTimeLbl.text = StringUtil.GetText("[b0f5ff]通关时间：{0}", TTools.GetHMS(calcInfo.No1_passLevelTime, 1));
            this.windowData.No1_allOutputLbl.text = StringUtil.GetText("[b0f5ff]总输出：{0}", calcInfo.No1_allOutput);
            this.windowData.No1_scoreLbl.text = StringUtil.GetText("[b0f5ff]评分：{0}", calcInfo.No1_score);
            this.windowData.scoreShowParObj_2.SetActive(true);
        }
    }



    //显示奖励
    public void ShowAwardList(FuBenCalcInfo calcInfo)
    {
        if (this.windowData != null)
        {
            this.windowData.StartCoroutine(this.EShowAwardList(calcInfo));
        }
    }
    /// <summary>
    /// Reveals one reward per entry of calcInfo.rewardList, taking the matching slot from
    /// windowData.awardList by the same index, so there must be at least as many slots as rewards.
    /// Each item shrinks from twice its size to normal in 0.15 s, its sound plays at 0.14 s, and
    /// the next item starts 0.15 s after that, about 0.29 s per reward.
    /// </summary>
    private IEnumerator EShowAwardList(FuBenCalcInfo calcInfo)
    {
        if (this.windowData != null)
        {
            this.windowData.awardContainerParObj.SetActive(true);

            GameObject obj;
            for (int i = 0; i < calcInfo.rewardList.Count; i++)
            {
                // Checked again on every item because the window can go away between the waits.
                if (this.windowData != null)
                {
                    obj = this.windowData.awardList[i];
                    EquipItemData eid = obj.GetComponent<EquipItemData>();

                    var reward = calcInfo.rewardList[i];
                    // The slot GameObject is renamed to the reward's item model id.
                    obj.name = reward.itemModelId.ToString();

                    Table_ItemContent ic = TableManager.GetItemContent(reward.itemModelId);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.FuBenJieSuan, eid.equipIconSpt, ic.icon_id);

                    int qualityId = ic.GetEquipQualityIconId();
                    // A quality icon id of zero or less hides the quality frame; a positive id
                    // shows it with that icon.
                    if (qualityId <= 0)
                    {
                        eid.equipQualitySpt.gameObject.SetActive(false);
                    }
                    else
                    {
                        eid.equipQualitySpt.gameObject.SetActive(true);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.FuBenJieSuan, eid.equipQualitySpt, qualityId);
                    }

                    // Appending string.Empty turns the numeric count into label text.
                    eid.countLbl.text = reward.count + string.Empty;

                    UIEventListener.Get(obj).onClick = FuBenJieSuanWindowManager.GetInstance().OnClickRewardItem;

                    obj.transform.localScale = 2 * Vector3.one;
                    obj.SetActive(true);
                    TweenScale.Begin(obj, 0.15f, Vector3.one);

                    yield return new WaitForSeconds(0.14f);
                    this.PlayCertainAudio(this.clip_1561);

                    yield return new WaitForSeconds(0.15f);
                }
            }
        }
    }

    //设置按钮
    public void SetBtns(FuBenCalcInfo calcInfo)
    {
        this.windowData.btnsParObj.SetActive(true);
        UIEventListener.Get(this.windowData.leaveFuBenBtnObj).onClick = FuBenJieSuanWindowManager.GetInstance().OnClickLeaveFuBenEvent;
        UIEventListener.Get(this.windowData.fuBenDiscussObj).onClick = FuBenJieSuanWindowManager.GetInstance().OnClickFuBenDiscussEvent;
        UIEventListener.Get(this.windowData.rankObj).onClick = FuBenJieSuanWindowManager.GetInstance().OnClickAllRankingEvent;
        UIEventListener.Get(this.windowData.closeBtnObj).onClick = FuBenJieSuanWindowManager.GetInstance().OnClickCloseBtn;

        // The add-all-friends button shows and gets its handler only when unfriendNum is above
        // zero.
        if (calcInfo.unfriendNum > 0)
        {
            this.windowData.addFriendBtn.SetActive(true);
            UIEventListener.Get(this.windowData.addFriendBtn).onClick = FuBenJieSuanWindowManager.GetInstance().OnClickAddAllFriends;
        }
        else
        {
            this.windowData.addFriendBtn.SetActive(false);
        }
    }

    //设置段位显示
    public void InitSetScoreLevelShow(int scoreLevel, float delayTime)
    {
        this.windowData.StartCoroutine(this.SetScoreLevelShow(scoreLevel, delayTime));
    }
    /// <summary>
    /// After delayTime, pops in the badges for scoreLevel: 5 shows three sprites, 4 two, and 3, 2,
    /// 1, 0 one each; any other value shows nothing. Each badge has its scale multiplied up, tweens
    /// back to one, then gets a sound, usually an effect object, and a queued shake using the
    /// shared cmd.
    /// </summary>
    private IEnumerator SetScoreLevelShow(int scoreLevel, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        switch (scoreLevel)
        {
            case 5:
                // Multiplying the current scale means a sprite at scale one starts five times
                // larger; the sound and effect fire at 0.14 s, just before the 0.15 s tween ends.
                this.windowData.scoreLevelSpriteList[0].transform.localScale *= 5;
                this.windowData.scoreLevelSpriteList[0].SetActive(true);
                TweenScale.Begin(this.windowData.scoreLevelSpriteList[0], 0.15f, Vector3.one);

                yield return new WaitForSeconds(0.14f);
                this.PlayCertainAudio(this.clip_503);
                this.windowData.effParObjList[0].SetActive(true);
                CommandManager.GetIns().VQueueCommand(this.cmd);
                yield return new WaitForSeconds(0.3f);

                this.windowData.scoreLevelSpriteList[1].transform.localScale *= 5;
                this.windowData.scoreLevelSpriteList[1].SetActive(true);
                TweenScale.Begin(this.windowData.scoreLevelSpriteList[1], 0.15f, Vector3.one);
                yield return new WaitForSeconds(0.14f);
                this.PlayCertainAudio(this.clip_503);
                this.windowData.effParObjList[1].SetActive(true);
                CommandManager.GetIns().VQueueCommand(this.cmd);
                // 0.3 s gap before the next badge.
                yield return new WaitForSeconds(0.3f);

                this.windowData.scoreLevelSpriteList[2].transform.localScale *= 5;
                this.windowData.scoreLevelSpriteList[2].SetActive(true);
                TweenScale.Begin(this.windowData.scoreLevelSpriteList[2], 0.15f, Vector3.one);
                yield return new WaitForSeconds(0.15f);
                this.windowData.effParObjList[2].SetActive(true);
                this.PlayCertainAudio(this.clip_503);
                CommandManager.GetIns().VQueueCommand(this.cmd);
                break;
            case 4:
                // Case 4 uses factor 3.5 and effect slots 3 and 4.
                this.windowData.twoSGradeSprites[0].transform.localScale *= 3.5f;
                this.windowData.twoSGradeSprites[0].SetActive(true);
                TweenScale.Begin(this.windowData.twoSGradeSprites[0], 0.15f, Vector3.one);
                yield return new WaitForSeconds(0.14f);
                this.PlayCertainAudio(this.clip_503);
                this.windowData.effParObjList[3].SetActive(true);
                CommandManager.GetIns().VQueueCommand(this.cmd);


                yield return new WaitForSeconds(0.3f);
                this.windowData.twoSGradeSprites[1].transform.localScale *= 3.5f;
                this.windowData.twoSGradeSprites[1].SetActive(true);
                TweenScale.Begin(this.windowData.twoSGradeSprites[1], 0.15f, Vector3.one);
                yield return new WaitForSeconds(0.14f);
                this.windowData.effParObjList[4].SetActive(true);
                this.PlayCertainAudio(this.clip_503);
                CommandManager.GetIns().VQueueCommand(this.cmd);
                break;
            // Case 3 uses a slower 0.2 s tween with effect slot 5.
            case 3:
                this.windowData.oneSGradeSprite.transform.localScale *= 3.5f;
                this.windowData.oneSGradeSprite.SetActive(true);
                TweenScale.Begin(this.windowData.oneSGradeSprite, 0.2f, Vector3.one);
                yield return new WaitForSeconds(0.19f);
                this.windowData.effParObjList[5].SetActive(true);
                this.PlayCertainAudio(this.clip_503);
                CommandManager.GetIns().VQueueCommand(this.cmd);
                break;
            // Cases 2, 1 and 0 use the three aToCGradeSprites entries in that order.
            case 2:
                this.windowData.aToCGradeSprites[0].transform.localScale *= 3.5f;
                this.windowData.aToCGradeSprites[0].SetActive(true);
                TweenScale.Begin(this.windowData.aToCGradeSprites[0], 0.2f, Vector3.one);
                yield return new WaitForSeconds(0.18f);
                this.windowData.effParObjList[6].SetActive(true);
                this.PlayCertainAudio(this.clip_503);

                CommandManager.GetIns().VQueueCommand(this.cmd);
                break;
            case 1:
                this.windowData.aToCGradeSprites[1].transform.localScale *= 3.5f;
                this.windowData.aToCGradeSprites[1].SetActive(true);
                TweenScale.Begin(this.windowData.aToCGradeSprites[1], 0.2f, Vector3.one);
                yield return new WaitForSeconds(0.18f);
                this.PlayCertainAudio(this.clip_503);
                this.windowData.effParObjList[0].SetActive(true);
                CommandManager.GetIns().VQueueCommand(this.cmd);
                break;
            // Level 0 plays the sound and shake without turning on an effect object.
            case 0:
                this.windowData.aToCGradeSprites[2].transform.localScale *= 3.5f;
                this.windowData.aToCGradeSprites[2].SetActive(true);
                TweenScale.Begin(this.windowData.aToCGradeSprites[2], 0.2f, Vector3.one);
                yield return new WaitForSeconds(0.18f);
                this.PlayCertainAudio(this.clip_503);
                CommandManager.GetIns().VQueueCommand(this.cmd);
                break;
            default:
                break;
        }

        yield return null;
    }
    #endregion

    #region 震动
    /// <summary>
    /// One command object shared by every shake the grade animation queues; set by SetShakeData.
    /// </summary>
    public OnStartShake cmd;
    public void SetShakeData()
    {
        // Built through the engine factory as the start-shake command type, then given fMaxShake
        // 1.2, ShakeTimeKeep 0.3 and fShakeNum 20.
        this.cmd = (OnStartShake)TEngineFactory.CreateCommand(CommandType.eCmdType_StartShake);
        this.cmd.fMaxShake = 1.2f;
        this.cmd.ShakeTimeKeep = 0.3f;
        this.cmd.fShakeNum = 20;
    }
    #endregion

    #region 音效
    /// <summary>
    /// Set from outside this class; if left null, PlayCertainAudio skips the sound.
    /// </summary>
    public AudioClip clip_1503;
    public AudioClip clip_503;
    public AudioClip clip_1561;
    #endregion

    #region 元宝直接完成
    /// <summary>
    /// Passes p to TTools.GetHMS as the pass time. It hides the rank, discussion and add-friend
    /// buttons and wires only the leave and close buttons.
    /// </summary>
    public void ShowUseGB(long p)
    {
        this.windowData.rankObj.SetActive(false);
        this.windowData.fuBenDiscussObj.SetActive(false);
        this.windowData.addFriendBtn.SetActive(false);
        this.windowData.awardContainerParObj.SetActive(true);
        this.windowData.passLevelTimeLbl.text = StringUtil.GetText("[3cadd2]通关时间：[b0f5ff]{0}", TTools.GetHMS(p, 1));
        UIEventListener.Get(this.windowData.leaveFuBenBtnObj).onClick = FuBenJieSuanWindowManager.GetInstance().OnClickLeaveFuBenEvent;
        UIEventListener.Get(this.windowData.closeBtnObj).onClick = FuBenJieSuanWindowManager.GetInstance().OnClickCloseBtn;
    }
    #endregion
}
