/*
 * Drives a full-screen case panel through a fixed set of pages: a first letter, a case cover, a
 * case file and a closing thank-you letter. Its state comes from the LoopTaskWindowManager
 * singleton, read through properties and lists. Init wires the buttons every time, but it only
 * builds the panels when the manager's server data flag is already set. Otherwise the manager's
 * UpdateUI builds them later through SetRightPanelData. The page choice is made once per window.
 * After that, SetRightPanelData only refreshes the left panel, while clicks and the back hook move
 * between the cover and file pages.
 */
using UnityEngine ;
using AppNet = Net;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;

public class LoopTaskWindow : UIWindow
{

    /// <summary>
    /// Set in Init and cleared in Clean; SetCaseFileData and SetCaseCoverData return early once it
    /// is null.
    /// </summary>
    LoopTaskWindowData windowData;
    /// <summary>
    /// Which right-hand page is showing; it stays None until SetRightPanelData picks one.
    /// </summary>
    enum TaskSchudule
    {
        None,
        FirstLetter,
        CaseCover,
        CaseFile,
        ThankLetter,

    }

    /// <summary>
    /// Each page setter writes its own stage here; SetRightPanelData only chooses a page while this
    /// is still None.
    /// </summary>
    TaskSchudule curTaskSchudule = TaskSchudule.None;

    /// <summary>
    /// Written only by VTick, from the player's first task of this kind.
    /// </summary>
    Table_TaskContent taskPaoHuan;
    /// <summary>
    /// The current case's table row, loaded in SetRightPanelData; every page setter reads its
    /// title, place, reporter or descriptions, so it must be loaded before any of them runs.
    /// </summary>
    Table_LoopTaskInfo tcaseInfo;
    public LoopTaskWindow() { }

    /// <summary>
    /// The listeners and the back hook are set before the readiness check, so buttons and the back
    /// key work even while the panels are still empty.
    /// </summary>
    public override void Init(Window data)
    {
        base.Init();
        windowData = (LoopTaskWindowData)(data);
        InitListener();
        // Replaces the shared frame window's back action with this window's own step-back logic.
        DiKuangWindowManager.GetInstance().backOnClick = StepBackOnClick;
        // If the server data is not yet processed, building stops here; UpdateUI calls
        // SetRightPanelData once the flag is set.
        if (!LoopTaskWindowManager.GetInstance().SeverDataIsOk)
        {
            return;
        }

        SetRightPanelData();
    }

    /// <summary>
    /// Undoes one level at a time: an open tips panel closes first, then an open case file returns
    /// to the cover. Only when neither is showing does it close the frame window and open the
    /// activity window.
    /// </summary>
    void StepBackOnClick()
    {
        if (windowData.tipsObj.activeInHierarchy)
        {
            windowData.tipsObj.SetActive(false);
            return;
        }
        if (windowData.caseFile.selfObj.activeInHierarchy)
        {
            SetCaseCoverData();
            return;
        }

        DiKuangWindowManager.GetInstance().OnClickClose(true, null);
        ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.defaultWindow, ActivityWindowManager.ActivityKinds.haveNoKinds);
    }

    /// <summary>
    /// Polls the manager's IsHaveCase flag every frame until the player info reports a first task
    /// of this kind.
    /// </summary>
    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
        if (LoopTaskWindowManager.GetInstance().IsHaveCase)
        {
            taskPaoHuan = PlayerGameInfo.GetInst().GetFirstPaoHuanTask();
            if (taskPaoHuan != null)
            {
                // The flag is cleared before pathing starts, so auto-pathing and closing happen
                // once; while the task is still null, the flag stays set and the check repeats
                // next frame.
                LoopTaskWindowManager.GetInstance().IsHaveCase = false;
                PlayerGameInfo.GetInst().StartTaskAutoFindPath(taskPaoHuan.questId);
                DiKuangWindowManager.GetInstance().Close();
            }
        }
    }

    /// <summary>
    /// The left panel is refreshed on every call, including the repeated ones from UpdateUI; the
    /// right page is chosen only on the first call.
    /// </summary>
    public void SetRightPanelData()
    {
        SetLeftPanelData();
        // A page is already chosen, so later refreshes leave the right-hand page as the player
        // navigated it.
        if (curTaskSchudule != TaskSchudule.None)
        {
            return;
        }


        if (LoopTaskWindowManager.GetInstance().CurCaseIsAccept)
        {
            curTaskSchudule = TaskSchudule.CaseCover;
        }
        else
        {
            curTaskSchudule = TaskSchudule.FirstLetter;
        }

        // This check runs after the accepted check and overrides it: with 10 cases done out of 10
        // the thank-you letter shows, whether or not a case was accepted.
        if (LoopTaskWindowManager.GetInstance().AlreadyCaseNum >= LoopTaskWindowManager.GetInstance().TotalCaseNum)
        {
            curTaskSchudule = TaskSchudule.ThankLetter;
        }

        // Loaded before the switch because the cover and letter setters read tcaseInfo
        // immediately.
        tcaseInfo = TableManager.GetLoopTaskInfo(LoopTaskWindowManager.GetInstance().CurCaseID);
        switch (curTaskSchudule)
        {
            case TaskSchudule.FirstLetter:
                SetFirtLetterData();
                break;
            case TaskSchudule.CaseCover:
                SetCaseCoverData();
                break;
            case TaskSchudule.CaseFile:
                SetCaseFileData();
                break;
            case TaskSchudule.ThankLetter:
                windowData.caseFile.selfObj.SetActive(false);
                windowData.caseCover.selfObj.SetActive(false);
                windowData.firstLetter.selfObj.SetActive(false);
                // The thank-you page hides the other three pages and addresses the letter by the
                // player's name.
                windowData.lastLetterTitleLbl.text = StringUtil.GetText("[3cadd2]亲爱的{0}：", PlayerGameInfo.GetInst().Data.Name);
                windowData.lastLetterObj.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Fills the case detail page: labels from tcaseInfo, and the report time from the manager's
    /// builder. It then rebuilds the progress table with one row per tracked task plus a closing
    /// row.
    /// </summary>
    void SetCaseFileData()
    {
        if (windowData == null)
        {
            return;
        }
        curTaskSchudule = TaskSchudule.CaseFile;
        windowData.tipsObj.SetActive(false);
        windowData.caseFile.selfObj.SetActive(true);
        windowData.lastLetterObj.SetActive(false);
        windowData.caseCover.selfObj.SetActive(false);
        windowData.curCaseRewardObj.SetActive(true);
        windowData.startCheckBtn.SetActive(false);
        windowData.firstLetter.selfObj.SetActive(false);
        windowData.continueCheckBtn.SetActive(true);
        windowData.extraObj.SetActive(false);
        windowData.caseFile.titleLbl.text = StringUtil.GetText("[3cadd2]当前案件：[b0f5ff]{0}", tcaseInfo.title);
        windowData.caseFile.placeLbl.text = StringUtil.GetText("[3cadd2]案发地点：[b0f5ff]{0}", tcaseInfo.place);
        windowData.caseFile.timeLbl.text = StringUtil.GetText("[3cadd2]报案时间：[b0f5ff]{0}", LoopTaskWindowManager.GetInstance().CurCaseOccTime.ToString());
        windowData.caseFile.peopleLbl.text = StringUtil.GetText("[3cadd2]报案人员：[b0f5ff]{0}", tcaseInfo.reporter);
        windowData.caseFile.caseDesLbl.text = StringUtil.GetText("[3cadd2]{0}", tcaseInfo.caseDes);
        // Only the fourth normal reward appears on the file page, and only if the list has at
        // least four entries and that entry's id is nonzero.
        if (LoopTaskWindowManager.GetInstance().normalRewardList.Count >= 4 && LoopTaskWindowManager.GetInstance().normalRewardList[3].itemId!=0)
        {
            var goodsSprite = windowData.caseFile.rewardObj.GetComponent<itemSprite>();
            ItemInfo item = new ItemInfo(LoopTaskWindowManager.GetInstance().normalRewardList[3].itemId);
            goodsSprite.SetItemInfo(item, true, false, false);
        }


        // The table is emptied first so repeated opens do not stack rows; rows are named by their
        // index.
        windowData.caseFile.caseProgressTbl.DestroyChildren();
        var progressList = LoopTaskWindowManager.GetInstance().completeTaskList;
        for (int i = 0; i < progressList.Count; i++)
        {
            var obj = windowData.caseFile.caseProgressTbl.AddItemToTable(i.ToString());
            var template = obj.GetComponent<LoopCaseTemplate>();

            var taskInfo = TableManager.GetTaskContent(progressList[i].taskID);
            // Finished tasks keep the template's complete object and fill its label; unfinished
            // ones swap to the uncomplete object and fill that label.
            if (progressList[i].taskIsOver)
            {
                template.completeLbl.text = string.Format("[3cadd2]{0}",taskInfo.description2);
            }
            else
            {
                template.completeObj.SetActive(false);
                template.unCompleteObj.SetActive(true);
                template.unCompleteLbl.text = string.Format("[b0f5ff]{0}", taskInfo.description2);
            }
        }

        // The trailing row is named Count+1, so with 2 tasks the rows are "0", "1" and "3". It
        // keeps the complete label but hides its sprite and the uncomplete object.
        var itemObj = windowData.caseFile.caseProgressTbl.AddItemToTable((progressList.Count+1).ToString());
        var itemTemplate = itemObj.GetComponent<LoopCaseTemplate>();
        itemTemplate.completeLbl.text = StringUtil.GetText("[3cadd2]                需要继续调查");
        itemTemplate.completeSpt.SetActive(false);
        itemTemplate.unCompleteObj.SetActive(false);

        windowData.caseFile.caseProgressTbl.Reposition();
    }

    /// <summary>
    /// Shows the cover with the case title and the extra-reward area. It rebuilds the reward table
    /// from the manager's normalRewardList.
    /// </summary>
    void SetCaseCoverData()
    {
        if (windowData == null)
        {
            return;
        }
        curTaskSchudule = TaskSchudule.CaseCover;
        windowData.tipsObj.SetActive(false);
        windowData.caseCover.selfObj.SetActive(true);
        windowData.caseFile.selfObj.SetActive(false);
        windowData.lastLetterObj.SetActive(false);
        windowData.curCaseRewardObj.SetActive(true);
        windowData.startCheckBtn.SetActive(false);
        windowData.firstLetter.selfObj.SetActive(false);
        windowData.continueCheckBtn.SetActive(true);
        windowData.extraObj.SetActive(true);

        windowData.caseCover.curCaseTitleLbl.text = StringUtil.GetText("[b0f5ff]当前案件：[u]{0}[/u]", tcaseInfo.title);
        windowData.curCaseRewardTbl.DestroyChildren();
        var normalItemDic =LoopTaskWindowManager.GetInstance().normalRewardList;
        for (int i = 0; i < normalItemDic.Count; i++)
        {

            // The last list entry always goes to the extra item slot, even when its id is zero;
            // only the earlier entries go into the table.
            if (i == normalItemDic.Count - 1)
            {
                //额外的累计奖励
                var goodsSprite = windowData.extraItemObj.GetComponent<itemSprite>();
                ItemInfo item = new ItemInfo(normalItemDic[i].itemId);
                goodsSprite.SetItemInfo(item, true, false, false);

            }
            else 
            {
                // Entries with item id 0 are skipped, so the table can have gaps in its
                // index-based names.
                if (normalItemDic[i].itemId == 0)
                {
                    continue;
                }
                var obj = windowData.curCaseRewardTbl.AddItemToTable(i.ToString());
                var goodsSprite = obj.GetComponent<itemSprite>();
                ItemInfo item = new ItemInfo(normalItemDic[i].itemId);
                goodsSprite.SetItemInfo(item, true, false, false);
            }

        }
    }

    /// <summary>
    /// Shows the opening letter and the start button. The reporter and descriptions come from
    /// tcaseInfo, which must already be loaded.
    /// </summary>
    void SetFirtLetterData()
    {
        curTaskSchudule = TaskSchudule.FirstLetter;
        windowData.tipsObj.SetActive(false);
        windowData.firstLetter.selfObj.SetActive(true);
        windowData.caseCover.selfObj.SetActive(false);
        windowData.caseFile.selfObj.SetActive(false);
        windowData.lastLetterObj.SetActive(false);
        windowData.continueCheckBtn.SetActive(false);
        windowData.curCaseRewardObj.SetActive(true);
        windowData.startCheckBtn.SetActive(true);
        windowData.extraObj.SetActive(false);
        windowData.curCaseRewardTbl.DestroyChildren();
        var normalItemDic = LoopTaskWindowManager.GetInstance().normalRewardList;
        // Walks the rewards from last to first, skipping zero ids, and stops once the table
        // reports three children. With ids at indices 0 to 4 of a, 0, b, c, d, the table shows d,
        // c and b.
        for (int i = normalItemDic.Count - 1; i >= 0; i--)
        {
            if (normalItemDic[i].itemId == 0)
            {
                continue;
            }
            if (windowData.curCaseRewardTbl.children.Count >= 3)
            {
                break;
            }
            var obj = windowData.curCaseRewardTbl.AddItemToTable(i.ToString());
            var goodsSprite = obj.GetComponent<itemSprite>();
            ItemInfo item = new ItemInfo(normalItemDic[i].itemId);
            goodsSprite.SetItemInfo(item, true, false, false);
        }

        windowData.firstLetter.letterNameLbl.text = StringUtil.GetText("{0}的来信",tcaseInfo.reporter)  ;
        windowData.firstLetter.selfNameLbl.text = StringUtil.GetText("[3cadd2]亲爱的{0}：",PlayerGameInfo.GetInst().Data.Name);
        windowData.firstLetter.casePeopleLbl.text = StringUtil.GetText("[3cadd2]您的朋友\\n{0}", tcaseInfo.reporter);
        windowData.firstLetter.caseDesLbl.text = string.Format("{0}", tcaseInfo.caseDes2);
    }

    /// <summary>
    /// Fills the counters, the heart count and the big-reward row and bar, and picks which of the
    /// three reward buttons to show.
    /// </summary>
    void SetLeftPanelData()
    {
        windowData.alreadyCaseMix.SetCombatPowerStr(LoopTaskWindowManager.GetInstance().AlreadyCaseNum);
        windowData.weekCaseMix.SetCombatPowerStr( LoopTaskWindowManager.GetInstance().TotalCaseNum);
        windowData.heartNumLbl.text = string.Format("[b0f5ff]{0}", LoopTaskWindowManager.GetInstance().HeartNum);

        windowData.bigRewardTbl.DestroyChildren(true);
        var goodsIdList = LoopTaskWindowManager.GetInstance().bigRewardList;
        for (int i = 0; i < goodsIdList.Count; i++)
        {
            var obj = windowData.bigRewardTbl.AddItemToTable(i.ToString());
            var goodsSprite = obj.GetComponent<itemSprite>();
            ItemInfo item = new ItemInfo(goodsIdList[i]);
            goodsSprite.SetItemInfo(item, true, false, false);
        }

        // The row's start shifts left 35 units per extra item: with 3 items the x position is -275
        // - 2 × 35 = -345.
        Vector3 firstItemPos = new Vector3(-275, -87, 0);
        firstItemPos -= (goodsIdList.Count - 1) * Vector3.right * 35;
        windowData.bigRewardTbl.transform.localPosition = firstItemPos;
        windowData.bigRewardTbl.Reposition();


        int ownedCase = LoopTaskWindowManager.GetInstance().AlreadyCaseNum;
        int neededCase = LoopTaskWindowManager.GetInstance().BigCaseNum;

        // With 5 cases done and 20 needed, the bar fills to 0.25 and the label reads "5/20".
        windowData.bigRewardScheduleSpt.fillAmount = (float)ownedCase / (float)neededCase;

        windowData.bigRewardScheduleLbl.text = string.Format("{0}/{1}", ownedCase, neededCase);
        // When IsCanGetBigReward is false the already-claimed button wins, whatever the counts.
        // Otherwise the accept button appears only once the done count reaches the needed count.
        if (!LoopTaskWindowManager.GetInstance().IsCanGetBigReward)
        {
            windowData.acceptRewardBtn.SetActive(false);
            windowData.unAcceptRewardBtn.SetActive(false);
            windowData.alreadyGetRewardBtn.SetActive(true);
        }
        else if (ownedCase >= neededCase)
        {
            windowData.acceptRewardBtn.SetActive(true);
            windowData.unAcceptRewardBtn.SetActive(false);
            windowData.alreadyGetRewardBtn.SetActive(false);
        }
        else
        {
            windowData.unAcceptRewardBtn.SetActive(true);
            windowData.acceptRewardBtn.SetActive(false);
            windowData.alreadyGetRewardBtn.SetActive(false);
        }
    }


    /// <summary>
    /// Clicking the case cover's collider opens the case file page; the tips button opens the tips
    /// panel that StepBackOnClick closes.
    /// </summary>
    void InitListener()
    {
        UIEventListener.Get(windowData.acceptRewardBtn).onClick = AcceptRewardBtnOnClick;
        UIEventListener.Get(windowData.startCheckBtn).onClick = StartCheckBtnOnClick;
        UIEventListener.Get(windowData.continueCheckBtn).onClick = ContinueCheckBtnOnClick;
        UIEventListener.Get(windowData.caseCover.selfCollider).onClick = ShowCaseFileOnClick;
        UIEventListener.Get(windowData.tipsBtn).onClick = ShowTipsOnClick;
    }

    void ShowTipsOnClick(GameObject go)
    {
        windowData.tipsObj.SetActive(true);
    }

    void ShowCaseFileOnClick(GameObject go)
    {
        if (LoopTaskWindowManager.GetInstance().SeverDataIsOk)
        {
            SetCaseFileData();
        }
    }

    /// <summary>
    /// Paths to the task of the last progress entry and closes the frame window; with an empty list
    /// nothing happens.
    /// </summary>
    void ContinueCheckBtnOnClick(GameObject go)
    {
        int progressCount = LoopTaskWindowManager.GetInstance().completeTaskList.Count;
        if(progressCount >0)
        {
            PlayerGameInfo.GetInst().StartTaskAutoFindPath(LoopTaskWindowManager.GetInstance().completeTaskList[progressCount-1].taskID);
            DiKuangWindowManager.GetInstance().OnClickClose(true, null);
        }
    }

    /// <summary>
    /// Only sends the request; any page change comes from later manager state and UpdateUI.
    /// </summary>
    void StartCheckBtnOnClick(GameObject go)
    {
        LoopTaskWindowManager.GetInstance().Send_65103();
    }

    void AcceptRewardBtnOnClick(GameObject go)
    {
        LoopTaskWindowManager.GetInstance().Send_65105();
    }

    /// <summary>
    /// Nulling windowData makes later calls to the cover and file setters return early.
    /// </summary>
    public override void Clean()
    {
        base.Clean();
        windowData = null;
    }
}
