/*
 * Drives a two-tab book window with a chapter tab and a biography tab, each listing collected
 * pages, award buttons and rewards. InitLeftColumn builds both left-hand lists from
 * QiYuWindowManager's chapterInfo and biographyInfo, and selecting an entry flows through
 * OnClickLeftColumn. That method requests award info, highlights the entry, fills the progress
 * label and page slots, and in the biography tab shows a 3D role model. Award replies come back
 * through RecevieChapterAwards and AcceptChapterAwardBack, which act only when they match
 * currChapterID and currToggle. The expected order is the constructor, then InitLeftColumn, then
 * Close, which tears the lists and models down and asks the manager for fresh base info.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;

public class QiYuBook
{
    /// <summary>
    /// Cache entry for one loaded role model; insTime is the realtimeSinceStartup value taken when
    /// loading finished, and SetShowRoleModel ages entries out against it.
    /// </summary>
    private class RoleModelInfo
    {
        public GameObject modelObj;
        public string modelPath;
        public float insTime;
    }

    private QiYuBookWindowData bookData;
    private QiYuWindow qiyuWindow;
    /// <summary>
    /// Role models keyed by role id. An entry with a null modelObj marks a load that has been
    /// started but not finished.
    /// </summary>
    private Dictionary<int, RoleModelInfo> roleModelInfDic = new Dictionary<int, RoleModelInfo>();

    /// <summary>
    /// Active tab: 0 is chapters, 1 is biographies. Most methods branch on it to choose which
    /// lists, tables and buttons to touch.
    /// </summary>
    private int currToggle;
    /// <summary>
    /// Id of the selected left-column entry, either a chapter id or a biography id. Replies for any
    /// other id are ignored.
    /// </summary>
    private int currChapterID;
    private GameObject currModelOnShow;
    /// <summary>
    /// Role id most recently asked for. It starts at -1 so the first request always passes the
    /// duplicate check, and a load that finishes late is shown only if it still matches.
    /// </summary>
    private int nextModelToShow = -1;
    /// <summary>
    /// Age in seconds after which a cached model is released on the next model request.
    /// </summary>
    private float timeDelay = 2.0f;

    /// <summary>
    /// Stores the window data and owner window, wires the click handlers, and points the shared
    /// back button at the window's GoBack. The lists themselves are filled later by InitLeftColumn.
    /// </summary>
    public QiYuBook(QiYuBookWindowData data, QiYuWindow win)
    {
        bookData = data;
        qiyuWindow = win;

        InitListener();

        //设定关闭按钮的事件响应函数
        DiKuangWindowManager.GetInstance().ChangeBtn(true,
            new DiKuangWindowManager.BackDelegate(qiyuWindow.GoBack));
        
    }

    /// <summary>
    /// All three rules buttons share one handler, and so do all six award buttons. Each handler
    /// tells the buttons apart by reference and, for awards, by list index 0 to 2. With no window
    /// data nothing is wired.
    /// </summary>
    private void InitListener()
    {
        if (bookData != null)
        {
            UIEventListener.Get(bookData.showRulesBtn).onClick = OnClickRulesRelatedBtn;
            UIEventListener.Get(bookData.closeRulesPanelBtn).onClick = OnClickRulesRelatedBtn;
            UIEventListener.Get(bookData.KnownBtn).onClick = OnClickRulesRelatedBtn;

            UIEventListener.Get(bookData.chapterToggleBtn).onClick = OnClickToggle;
            UIEventListener.Get(bookData.biographyToggleBtn).onClick = OnClickToggle;

            UIEventListener.Get(bookData.getBioAwardsBtns[1]).onClick = OnClickAcceptAward;
            UIEventListener.Get(bookData.getBioAwardsBtns[0]).onClick = OnClickAcceptAward;
            UIEventListener.Get(bookData.getBioAwardsBtns[2]).onClick = OnClickAcceptAward;

            UIEventListener.Get(bookData.getChapAwardBtns[0]).onClick = OnClickAcceptAward;
            UIEventListener.Get(bookData.getChapAwardBtns[1]).onClick = OnClickAcceptAward;
            UIEventListener.Get(bookData.getChapAwardBtns[2]).onClick = OnClickAcceptAward;
        }
    }

    /// <summary>
    /// Rebuilds both left columns and selects the first chapter. Each button's name is set to its
    /// id string, because OnClickLeftColumn parses the name back into the id.
    /// </summary>
    public void InitLeftColumn()
    {
        if (bookData == null) return;

        //初始化最左边一列的章节列表
        currToggle = 0;

        bookData.chapterParObj.SetActive(true);
        bookData.biographyParObj.SetActive(false);

        SetToggleState(0);

        // The entry for chapter 75000 is an existing child found by name, not a spawned one. It
        // stays hidden unless chapterInfo contains that id, and Close deliberately keeps it.
        GameObject endChapObj = bookData.chapLeftParObj.transform.FindChild("75000").gameObject;
        endChapObj.SetActive(false);
        //章节列表
        List<BookContent> chapterInfo = QiYuWindowManager.GetInstance().chapterInfo;
        // Number passed to SetNameSprs. It counts from 1 in list order and skips 75000, so
        // chapters 70001, 75000, 70002 would be numbered 1 and 2.
        int i = 1;
        for (int j = 0; j < chapterInfo.Count; j++)
        {
            if (chapterInfo[j].chapterID == 75000) //结尾部分
            {
                endChapObj.SetActive(true);
                QiYuBookMod endModData = endChapObj.GetComponent<QiYuBookMod>();
                endModData.downTip.SetActive(chapterInfo[j].collectOver);
                endModData.redTip.SetActive(chapterInfo[j].showRedTip);

                UIEventListener.Get(endChapObj).onClick = OnClickLeftColumn;
            }
            else
            {
                GameObject leftBtn = bookData.chapLeftParObj.AddItemToTable(chapterInfo[j].chapterID.ToString());
                QiYuBookMod data = leftBtn.GetComponent<QiYuBookMod>();
                data.SetNameSprs(i++);
                leftBtn.name = chapterInfo[j].chapterID.ToString();
                data.downTip.SetActive(chapterInfo[j].collectOver);
                data.redTip.SetActive(chapterInfo[j].showRedTip);
                UIEventListener.Get(leftBtn).onClick = OnClickLeftColumn;
            }

        }

        // No sorting keeps the chapter buttons in insertion order.
        bookData.chapLeftParObj.sorting = UITable.Sorting.None;
        bookData.chapLeftParObj.Reposition();
        // Selecting the first child runs the full OnClickLeftColumn path: award request,
        // highlight, progress, pages.
        if (bookData.chapLeftParObj.mChildren.Count > 0)
        {
            OnClickLeftColumn(bookData.chapLeftParObj.mChildren[0].gameObject);
        }

        List<BookContent> biographyInfo = QiYuWindowManager.GetInstance().biographyInfo;
        for (int j = 0; j < biographyInfo.Count; j++)
        {
            int npcID = biographyInfo[j].chapterID;

            GameObject leftBtn = bookData.bioLeftParObj.AddItemToTable(npcID.ToString());
            leftBtn.name = npcID.ToString();
            QiYuBookMod data = leftBtn.GetComponent<QiYuBookMod>();

            // When the item table has no entry, the button stays in the list under its id name but
            // keeps unset labels and tips.
            Table_ItemContent itemContent = TableManager.GetItemContent(npcID);
            if (itemContent == null) continue;

            // The same color-tagged name goes on both label states; only the font size differs, 26
            // when unselected and 30 when selected.
            data.unselectedObjNameLbl.text = string.Format("[4b2115]{0}", itemContent.name);
            data.unselectedObjNameLbl.pivot = UIWidget.Pivot.Center;
            data.unselectedObjNameLbl.fontSize = 26;

            data.selectedObjNameLbl.text = string.Format("[4b2115]{0}", itemContent.name);
            data.selectedObjNameLbl.pivot = UIWidget.Pivot.Center;
            data.selectedObjNameLbl.fontSize = 30;

            data.downTip.SetActive(biographyInfo[j].collectOver);
            data.redTip.SetActive(biographyInfo[j].showRedTip);

            UIEventListener.Get(leftBtn).onClick = OnClickLeftColumn;
        }

        // Alphabetic sorting compares the name strings, so "1000" sorts before "200".
        bookData.bioLeftParObj.sorting = UITable.Sorting.Alphabetic;
        bookData.bioLeftParObj.Reposition();
    }

    /// <summary>
    /// The parameter hides the field of the same name, so only the tab backgrounds' alpha changes.
    /// Values other than 0 and 1 change nothing.
    /// </summary>
    private void SetToggleState(int currToggle = 0)
    {
        if (bookData == null) return;

        if (currToggle == 0)
        {
            bookData.chapTogBg.alpha = 1.0f;
            bookData.bioTogBg.alpha = 0.0f;
        }
        else if (currToggle == 1)
        {
            bookData.chapTogBg.alpha = 0.0f;
            bookData.bioTogBg.alpha = 1.0f;
        }
    }

    private void OnClickRulesRelatedBtn(GameObject obj)
    {
        // The show button only acts when the panel is hidden. It keeps x and y and sets the local
        // z to -400.
        if (obj == bookData.showRulesBtn && !bookData.rulesPanel.activeSelf)//r:显示规则面板按钮
        {
            bookData.rulesPanel.SetActive(true);
            Vector3 pos = bookData.rulesPanel.transform.localPosition;
            bookData.rulesPanel.transform.localPosition = new Vector3(pos.x, pos.y, -400f);
        }
        else if (obj == bookData.KnownBtn)//r:了解按钮
        {
            bookData.rulesPanel.SetActive(false);
        }
        else if (obj == bookData.closeRulesPanelBtn)//r:关闭规则面板按钮
        {
            bookData.rulesPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Switches tab visibility, re-lays-out the tab's left table and selects its first entry. If
    /// that entry's id already equals currChapterID, OnClickLeftColumn returns early and the
    /// right-hand content is not refreshed.
    /// </summary>
    public void OnClickToggle(GameObject obj)
    {
        if (bookData == null) return;
        if (obj == bookData.chapterToggleBtn)//r:章节//
        {
            currToggle = 0;

            SetToggleState(0);

            bookData.chapterParObj.SetActive(true);
            bookData.biographyParObj.SetActive(false);

            bookData.chapLeftParObj.Reposition();//r:左侧重新排序Table//
            if (bookData.chapLeftParObj.mChildren.Count > 0)
            {
                OnClickLeftColumn(bookData.chapLeftParObj.mChildren[0].gameObject);
            }
        }
        else if (obj == bookData.biographyToggleBtn)//r:传记//
        {
            currToggle = 1;

            SetToggleState(1);

            bookData.biographyParObj.SetActive(true);
            bookData.chapterParObj.SetActive(false);

            bookData.bioLeftParObj.Reposition();//r:左侧重新排序Table//
            if (bookData.bioLeftParObj.mChildren.Count > 0)
            {
                OnClickLeftColumn(bookData.bioLeftParObj.mChildren[0].gameObject);
            }
        }
    }

    /// <summary>
    /// The clicked object's name is the entry id set in InitLeftColumn, and clicking the entry that
    /// is already selected does nothing. The award request goes out first; its reply is matched
    /// against currChapterID, which is updated just before it.
    /// </summary>
    private void OnClickLeftColumn(GameObject obj)
    {
        int chapid = int.Parse(obj.name);//显示该章节信息//

        if (currChapterID == chapid) return;

        currChapterID = chapid;
        RequestGetAwardInfo(chapid);
        SetBtnSelectedOrNot(chapid);

        //这时chapid可以作为BookContent的chapterID使用
        List<BookContent> tempInfo = new List<BookContent>();
        BookContent currBC = null;
        // The id is looked up only in the list for the active tab, so the same numeric id in the
        // other list is never picked.
        if (currToggle == 0)
        {
            tempInfo = QiYuWindowManager.GetInstance().chapterInfo;
        }
        else if (currToggle == 1)
        {
            tempInfo = QiYuWindowManager.GetInstance().biographyInfo;
        }

        for (int i = 0; i < tempInfo.Count; i++)
        {
            if (tempInfo[i].chapterID == chapid)
            {
                currBC = tempInfo[i];
                break;
            }
        }
        
        SetCurrCollectProgress(currBC);
        ShowPagesInfo(currBC);
        if (currToggle == 1)
        {
            // Only biography entries show a model, keyed by the BookContent's npcID rather than by
            // the entry id.
            SetShowRoleModel(currBC.npcID);
        }
    }

    /// <summary>
    /// Counts pages marked havePage against the total; 3 collected out of 8 gives the text "3/8"
    /// behind a color tag.
    /// </summary>
    private void SetCurrCollectProgress(BookContent bc)
    {
        int tempCollect = 0;
        int allCount = bc.pages.Count;
        for (int i = 0; i < allCount; i++)
        {
            if (bc.pages[i].havePage)
            {
                tempCollect++;
            }
        }

        bookData.collectProgress.text = string.Format("[b0f5ff]{0}/{1}", tempCollect, allCount);
    }

    /// <summary>
    /// Page slots are a fixed-size list in the window data. Slot i shows page i, and slots past the
    /// page count are hidden. Each slot's button is named by its page id, and its collected flag is
    /// stored for OnClickCertainPage. Collected and uncollected pages get different color tags.
    /// </summary>
    private void ShowPagesInfo(BookContent bc)
    {
        if (currToggle == 0)
        {
            List<QiYuBookWindowData.PagesInfo> chapList = bookData.chapterPagesInfo;

            for (int i = 0; i < chapList.Count; i++)
            {
                if (i < bc.pages.Count)
                {
                    Table_ItemContent itemContent = TableManager.GetItemContent(bc.pages[i].pageID);
                    // With no item entry the slot is skipped, so it keeps its previous name, text
                    // and visibility.
                    if (itemContent == null) continue;

                    if (bc.pages[i].havePage)
                    {
                        chapList[i].pageName.text = string.Format("[b0f5ff]{0}", itemContent.name);
                    }
                    else
                    {
                        chapList[i].pageName.text = string.Format("[3cadd2]{0}", itemContent.name);
                    }

                    chapList[i].selfBtn.name = bc.pages[i].pageID.ToString();
                    UIEventListener.Get(chapList[i].selfBtn).onClick = OnClickCertainPage;
                    chapList[i].collected = bc.pages[i].havePage;

                    if (!chapList[i].selfBtn.activeSelf)
                    {
                        chapList[i].selfBtn.SetActive(true);
                    }
                }
                else
                {
                    chapList[i].selfBtn.SetActive(false);
                }
            }
        }
        else if (currToggle == 1)
        {
            List<QiYuBookWindowData.PagesInfo> bioList = bookData.biographyPagesInfo;

            for (int i = 0; i < bioList.Count; i++)
            {
                if (i < bc.pages.Count)
                {
                    Table_ItemContent itemContent = TableManager.GetItemContent(bc.pages[i].pageID);
                    if (itemContent == null) continue;

                    bioList[i].selfBtn.name = bc.pages[i].pageID.ToString();

                    if (bc.pages[i].havePage)
                    {
                        bioList[i].pageName.text = string.Format("[b0f5ff]{0}", itemContent.name);
                    }
                    else
                    {
                        bioList[i].pageName.text = string.Format("[3cadd2]{0}", itemContent.name);
                    }

                    bioList[i].collected = bc.pages[i].havePage;
                    UIEventListener.Get(bioList[i].selfBtn).onClick = OnClickCertainPage;
                    if (!bioList[i].selfBtn.activeSelf)
                    {
                        bioList[i].selfBtn.SetActive(true);
                    }
                }
                else
                {
                    bioList[i].selfBtn.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Before showing a role, releases every cached model whose load time is at least timeDelay
    /// old. With a 2 second delay, a model loaded at t=10.0 survives a request at t=11.5 but is
    /// released at t=12.0. That release can also hit the requested role, which then goes down the
    /// load path again.
    /// </summary>
    private void SetShowRoleModel(int roleID)
    {
        if (roleID == nextModelToShow) return;

        nextModelToShow = roleID;

        List<int> keys = new List<int>(roleModelInfDic.Keys);
        for (int i = 0; i < keys.Count; i++)//清理超时未使用的模型
        {
            if (Time.realtimeSinceStartup - roleModelInfDic[keys[i]].insTime >= timeDelay)
            {
                GameObject tempModel = roleModelInfDic[keys[i]].modelObj;
                if (tempModel != null)
                {
                    // Pooled models go back to the pool; anything the pool does not know is
                    // destroyed at once.
                    if (ObjectPoolManager.GetInst().IsHavePrefab(roleModelInfDic[keys[i]].modelPath))
                    {
                        ObjectPoolManager.GetInst().Despawn(tempModel.transform);
                    }
                    else
                    {
                        GameObject.DestroyImmediate(tempModel);
                    }
                }

                roleModelInfDic.Remove(keys[i]);
            }
        }

        // A cached model is shown and the previously shown one hidden. Order matters: the old one
        // is hidden only after the new one is active, and the reference then moves over.
        if (roleModelInfDic.ContainsKey(roleID))//模型已创建，只需显示
        {
            if (roleModelInfDic[roleID].modelObj != null)
            {
                roleModelInfDic[roleID].modelObj.SetActive(true);
                if (currModelOnShow != null)
                {
                    currModelOnShow.SetActive(false);
                }
                currModelOnShow = roleModelInfDic[roleID].modelObj;
            }

            Transform bodyTransform = roleModelInfDic[roleID].modelObj.transform.FindChild("bodyctrl");
            if (bodyTransform != null)
            {
                Animation currAnim = bodyTransform.GetComponent<Animation>();
                currAnim.wrapMode = WrapMode.Loop;
                currAnim.Play("stand");
            }
        }
        else
        {
            // The empty entry marks the role as loading until OnLoadRoleModelOver fills it.
            roleModelInfDic.Add(roleID, new RoleModelInfo());

            ShowRoleModel(roleID);//模型未创建，创建
        }
    }

    /// <summary>
    /// Starts an asynchronous asset-bundle load whose callback receives roleID as its parameter. If
    /// the role has no model table entry, nothing loads and the empty cache entry stays.
    /// </summary>
    private void ShowRoleModel(int roleID)
    {
        Table_ModelInfo modelInfo = TableManager.GetModelInfo(roleID);
        if (modelInfo != null)
        {
            ResourceLoad.Load(modelInfo.strFileName, OnLoadRoleModelOver, null, roleID,
                ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);//这里会到ObjectPool中拿资源
        }
    }

    /// <summary>
    /// Load callback. A pooled resource arrives as a Transform; otherwise the loaded asset is
    /// instantiated. The result is cached, shown only if it is still the requested role, parented
    /// under the model root, then placed, rotated, scaled, moved to the NGUI layer and started on a
    /// looping "stand" clip.
    /// </summary>
    private void OnLoadRoleModelOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null) return;
        // Defaults used when there is no book model table entry: scale 160 and a 180 degree turn
        // around Y.
        float scaleMultiple = 160.0f;
        float rotationY = 180.0f;
        int roleID = (int)parameter;

        GameObject tempRoleModel = null;
        if (isPoolRes)//对象池资源
        {
            tempRoleModel = (obj as Transform).gameObject;
        }
        else
        {
            tempRoleModel = GameObject.Instantiate(obj) as GameObject;
        }

        if(roleModelInfDic.ContainsKey(roleID))
        {
            roleModelInfDic[roleID].modelObj = tempRoleModel;
            roleModelInfDic[roleID].modelPath = path;
            roleModelInfDic[roleID].insTime = Time.realtimeSinceStartup;
        }
        else
        {
            RoleModelInfo tempInfo = new RoleModelInfo();
            tempInfo.modelObj = tempRoleModel;
            tempInfo.modelPath = path;
            tempInfo.insTime = Time.realtimeSinceStartup;
            roleModelInfDic.Add(roleID, tempInfo);
        }

        // The user may have picked another role while this one was loading; in that case the model
        // is cached but kept hidden.
        if (nextModelToShow == (int)parameter)
        {
            tempRoleModel.SetActive(true);
            if (currModelOnShow != null)
            {
                currModelOnShow.SetActive(false);
            }
            currModelOnShow = tempRoleModel;
        }
        else
            tempRoleModel.SetActive(false);

        tempRoleModel.transform.parent = bookData.roleModelParObj;

        Table_BookModelInfo Infor = TableManager.GetBookModelInfoById((int)parameter);
        if (Infor != null)
        {
            scaleMultiple = Infor.ScaleMultiple;
            rotationY = Infor.RotationY;
        }
        // These two role ids use their own Y offsets; all other roles sit at -175. X and Z are the
        // same for every role.
        if (roleID == 6030)
        {
            tempRoleModel.transform.localPosition = new Vector3(265f, -350f, -175f);
        }
        else if (roleID == 1021)
        {
            tempRoleModel.transform.localPosition = new Vector3(265f, -215f, -175f);
        }
        else
        {
            tempRoleModel.transform.localPosition = new Vector3(265f, -175f, -175f);
        }
        tempRoleModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, rotationY, 0.0f));
        tempRoleModel.transform.localScale = Vector3.one * scaleMultiple;

        // Puts the whole model hierarchy on the NGUI layer, so it is drawn with the UI.
        NGUITools.SetLayer(tempRoleModel, LayerMask.NameToLayer("NGUI"));

        Transform bodyTransform = tempRoleModel.transform.FindChild("bodyctrl");
        if (bodyTransform != null)
        {
            Animation currAnim = bodyTransform.GetComponent<Animation>();
            currAnim.wrapMode = WrapMode.Loop;
            currAnim.Play("stand");
        }
    }

    /// <summary>
    /// Chapter and biography slots are searched together, and the clicked button is found by
    /// reference. A collected page asks the manager to open it, using the page id stored in the
    /// button's name. An uncollected page shows a system message instead.
    /// </summary>
    private void OnClickCertainPage(GameObject obj)
    {
        List<QiYuBookWindowData.PagesInfo> allPagesInfo = new List<QiYuBookWindowData.PagesInfo>(bookData.chapterPagesInfo);
        allPagesInfo.AddRange(bookData.biographyPagesInfo);

        for (int i = 0; i < allPagesInfo.Count; i++)
        {
            if (allPagesInfo[i].selfBtn == obj)
            {
                if (allPagesInfo[i].collected)
                {
                    QiYuWindowManager.GetInstance().RequestReadBookPage(int.Parse(obj.name));
                }
                else
                {
                    //未收集该页
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("您未收集该残页，无法阅读"));
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Highlights the entry whose name matches selectedID and unhighlights the others in the active
    /// tab's left table. The completion tip moves up 5 units when an entry is selected and down 5
    /// when it is deselected. Each move happens only when the state actually changes, so repeated
    /// calls don't push it further.
    /// </summary>
    private void SetBtnSelectedOrNot(int selectedID)//参数为点击的Btn的内容
    {
        if (currToggle == 0)
        {
            List<Transform> children = bookData.chapLeftParObj.mChildren;

            for (int i = 0; i < children.Count; i++)
            {
                QiYuBookMod data = children[i].GetComponent<QiYuBookMod>();

                if (data.selfObj.name == selectedID.ToString())
                {
                    if (!data.selectedObj.activeSelf)
                    {
                        data.selectedObj.SetActive(true);
                        data.unselectedObj.SetActive(false);
                        if (data.downTip.activeSelf)
                        {
                            Vector3 pos = data.downTip.transform.localPosition;
                            data.downTip.transform.localPosition = new Vector3(pos.x, pos.y + 5f, pos.z);
                        }
                    }
                }
                else
                {
                    if (data.selectedObj.activeSelf)
                    {
                        data.selectedObj.SetActive(false);
                        data.unselectedObj.SetActive(true);
                        if (data.downTip.activeSelf)
                        {
                            Vector3 pos = data.downTip.transform.localPosition;
                            data.downTip.transform.localPosition = new Vector3(pos.x, pos.y - 5f, pos.z);
                        }
                    }
                }
            }

            // Re-laying-out the table lets it fit the selected entry's changed layout.
            bookData.chapLeftParObj.Reposition();
        }
        else if(currToggle == 1)
        {
            List<Transform> children = bookData.bioLeftParObj.mChildren;

            for (int i = 0; i < children.Count; i++)
            {
                QiYuBookMod data = children[i].GetComponent<QiYuBookMod>();

                if (data.selfObj.name == selectedID.ToString())
                {
                    if (!data.selectedObj.activeSelf)
                    {
                        data.selectedObj.SetActive(true);
                        data.unselectedObj.SetActive(false);

                        if (data.downTip.activeSelf)
                        {
                            Vector3 pos = data.downTip.transform.localPosition;
                            data.downTip.transform.localPosition = new Vector3(pos.x, pos.y + 5f, pos.z);
                        }
                    }
                }
                else
                {
                    if (data.selectedObj.activeSelf)
                    {
                        data.selectedObj.SetActive(false);
                        data.unselectedObj.SetActive(true);

                        if (data.downTip.activeSelf)
                        {
                            Vector3 pos = data.downTip.transform.localPosition;
                            data.downTip.transform.localPosition = new Vector3(pos.x, pos.y - 5f, pos.z);
                        }
                    }
                }
            }

            bookData.bioLeftParObj.Reposition();
        }
    }

    /// <summary>
    /// Sends the award-info request; the answer arrives later through RecevieChapterAwards.
    /// </summary>
    private void RequestGetAwardInfo(int chapterID)
    {
        QiYuWindowManager.GetInstance().RequestBookAwardInfo(chapterID);
    }

    /// <summary>
    /// Ignores replies for an entry that is no longer selected. Otherwise it clears the active
    /// tab's award table and refills it with item rewards. Biographies also get attribute rewards,
    /// and then the award buttons are set from haveAccepted.
    /// </summary>
    public void RecevieChapterAwards(Command_QiYuBookAward awardsInfo)
    {
        if (awardsInfo.chapterID == currChapterID && bookData != null)
        {
            if (currToggle == 0)
            {
                bookData.chapAwardsTable.DestroyChildren();
                ShowItemAwards(bookData.chapAwardsTable, awardsInfo.award);
            }
            else if (currToggle == 1)
            {
                bookData.bioAwardsTable.DestroyChildren();
                ShowItemAwards(bookData.bioAwardsTable, awardsInfo.award);
                ShowAttrAwardInfo(awardsInfo.attrAward);
            }

            SetBtnState(awardsInfo.haveAccepted);
        }
    }

    /// <summary>
    /// Adds one icon per award with its count. The icon and quality are set only when the item
    /// table knows the id, while the count and click handler are always set. The table is
    /// re-laid-out once at the end.
    /// </summary>
    private void ShowItemAwards(UITable currTable, List<AwardInf> ai)
    {
        for (int i = 0; i < ai.Count; i++)
        {
            GameObject tempItemSprite = currTable.AddItemToTable(ai[i].awardsId.ToString());
            itemSpriteData tempItemSpriteData = tempItemSprite.GetComponent<itemSpriteData>();
            Table_ItemContent itemContent = TableManager.GetItemContent(ai[i].awardsId);
            if (itemContent != null)
            {
                IconManager.SetIcon(ResourcesReferenceTypeEnum.BackPack, tempItemSpriteData.itemIcon, itemContent.icon_id);
                IconManager.SetQuality(ResourcesReferenceTypeEnum.BackPack, tempItemSpriteData.itemQuality, itemContent.grade);
            }
            tempItemSpriteData.itemNum.text = ai[i].awardCount.ToString();
            UIEventListener.Get(tempItemSprite).onClick = OnClickAward;
        }

        currTable.Reposition();
    }

    /// <summary>
    /// Fills the fixed attribute slots in order and hides the slots past the reward count. Each
    /// attribute id picks its own icon and localized label. An unlisted id leaves its slot visible
    /// with whatever icon and text it held before.
    /// </summary>
    private void ShowAttrAwardInfo(List<AwardInf> attrAwardInf)
    {
        for (int i = 0; i < bookData.attrAwardData.Count; i++)
        {
            QiYuBookWindowData.AttrAwardData result = bookData.attrAwardData[i];

            if (attrAwardInf.Count <= i)
            {
                //隐藏icon,attrNum
                result.icon.gameObject.SetActive(false);
                result.attrNum.gameObject.SetActive(false);
            }
            else
            {
                result.icon.gameObject.SetActive(true);
                result.attrNum.gameObject.SetActive(true);
                result.attrNum.pivot = UIWidget.Pivot.BottomLeft;

                switch (attrAwardInf[i].awardsId)
                {
                    case 1://攻击
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.QiYuBook, result.icon, 10003);
                        result.attrNum.text = StringUtil.GetText("攻击  {0}", attrAwardInf[i].awardCount);
                        break;
                    case 2://防御
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.QiYuBook, result.icon, 10004);
                        result.attrNum.text = StringUtil.GetText("防御  {0}", attrAwardInf[i].awardCount);
                        break;
                    case 3://命中
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.QiYuBook, result.icon, 10009);
                        result.attrNum.text = StringUtil.GetText("命中专精  {0}", attrAwardInf[i].awardCount);
                        break;
                    case 4://闪避
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.QiYuBook, result.icon, 10010);
                        result.attrNum.text = StringUtil.GetText("闪避专精  {0}", attrAwardInf[i].awardCount);
                        break;
                    case 5://暴击
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.QiYuBook, result.icon, 10011);
                        result.attrNum.text = StringUtil.GetText("暴击专精  {0}", attrAwardInf[i].awardCount);
                        break;
                    case 9://生命上限
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.QiYuBook, result.icon, 10001);
                        result.attrNum.text = StringUtil.GetText("生命上限  {0}", attrAwardInf[i].awardCount);
                        break;
                    case 10://法力上限
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.QiYuBook, result.icon, 10002);
                        result.attrNum.text = StringUtil.GetText("法力上限  {0}", attrAwardInf[i].awardCount);
                        break;
                    case 20://力量
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.QiYuBook, result.icon, 10005);
                        result.attrNum.text = StringUtil.GetText("力量  {0}", attrAwardInf[i].awardCount);
                        break;
                    case 21://耐力
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.QiYuBook, result.icon, 10007);
                        result.attrNum.text = StringUtil.GetText("耐力  {0}", attrAwardInf[i].awardCount);
                        break;
                    case 22://敏捷
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.QiYuBook, result.icon, 10006);
                        result.attrNum.text = StringUtil.GetText("敏捷  {0}", attrAwardInf[i].awardCount);
                        break;
                    case 23://智力
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.QiYuBook, result.icon, 10008);
                        result.attrNum.text = StringUtil.GetText("智力  {0}", attrAwardInf[i].awardCount);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Reads the item id back from the clicked award's name, so award items must be named with
    /// their item id string.
    /// </summary>
    private void OnClickAward(GameObject obj)
    {
        int id = int.Parse(obj.name);

        ItemTipsWindowManager.GetInstance.ShowItemTips(id);
    }

    /// <summary>
    /// A state of 3 hides every award button and the award tip. Any other state shows the tip and
    /// only the button whose index equals the state; for example state 1 shows button 1, which
    /// OnClickAcceptAward treats as "claimable".
    /// </summary>
    private void SetBtnState(int currState)
    {
        List<GameObject> stateBtns = null;
        if (currToggle == 0)
        {
            stateBtns = bookData.getChapAwardBtns;
        }
        else if (currToggle == 1)
        {
            stateBtns = bookData.getBioAwardsBtns;
        }
        
        if (currState == 3)
        {
            for (int i = 0; i < stateBtns.Count; i++)
            {
                stateBtns[i].SetActive(false);
            }

            bookData.getAwardTextTip.SetActive(false);
        }
        else
        {
            bookData.getAwardTextTip.SetActive(true);
            for (int i = 0; i < stateBtns.Count; i++)
            {
                if (i == currState)
                {
                    stateBtns[i].SetActive(true);
                }
                else
                {
                    stateBtns[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Button index decides the response: 0 gives a "cannot claim yet" message, 1 sends the claim
    /// request for the current entry, and any other index gives an "already claimed" message.
    /// </summary>
    private void OnClickAcceptAward(GameObject obj)
    {
        List<GameObject> stateBtns = null;
        if (currToggle == 0)
        {
            stateBtns = bookData.getChapAwardBtns;
        }
        else
        {
            stateBtns = bookData.getBioAwardsBtns;
        }

        if (obj == stateBtns[0])
        {
            //条件不满足
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("当前无法领取奖励，请继续努力"));
        }
        else if (obj == stateBtns[1])
        {
            //请求领取
            QiYuWindowManager.GetInstance().RequestAcceptAwards(currChapterID);
        }
        else
        {
            //已经领取
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("您已经领取过该奖励"));
        }
    }

    /// <summary>
    /// The buttons update only if the reply is for the selected entry. A state of 2, which means
    /// claimed, clears the red tip on that entry whether or not it is selected.
    /// </summary>
    public void AcceptChapterAwardBack(Command_QiYuBookAward awardBack)
    {
        if (currChapterID == awardBack.chapterID)
        {
            SetBtnState(awardBack.haveAccepted);
        }

        if (awardBack.haveAccepted == 2)//已领取该章节奖励
        {
            ResetRedTipShow(awardBack.chapterID);
        }
    }

    /// <summary>
    /// Looks only in the active tab's left table, so an id from the other tab is not found and
    /// nothing changes.
    /// </summary>
    private void ResetRedTipShow(int chapId, bool redTipState = false)
    {
        List<Transform> currPageLeftList = null;
        if (currToggle == 0)
        {
            currPageLeftList = bookData.chapLeftParObj.mChildren;
        }
        else if (currToggle == 1)
        {
            currPageLeftList = bookData.bioLeftParObj.mChildren;
        }

        if (currPageLeftList != null)
        {
            for (int i = 0; i < currPageLeftList.Count; i++)
            {
                if (currPageLeftList[i].name == chapId.ToString())
                {
                    QiYuBookMod qybm = currPageLeftList[i].GetComponent<QiYuBookMod>();
                    qybm.redTip.SetActive(redTipState);
                }
            }
        }
    }

    /// <summary>
    /// Switches back to the chapter tab first, so the next opening starts there, then releases all
    /// models. It destroys the chapter buttons except the built-in 75000 entry and all biography
    /// buttons, and finally requests base info from the manager. GameObject.Destroy takes effect at
    /// the end of the frame, so the child lists keep their length while these loops run.
    /// </summary>
    public void Close()
    {
        SetToggleState(0);
        OnClickToggle(bookData.chapterToggleBtn);

        DestroyAllModels();

        for (int i = 0; i < bookData.chapLeftParObj.mChildren.Count; i++)
        {
            if (bookData.chapLeftParObj.mChildren[i].name != "75000")
            {
                GameObject.Destroy(bookData.chapLeftParObj.mChildren[i].gameObject);
            }
        }

        int chil = bookData.bioLeftParObj.transform.childCount;
        Transform bioChon = bookData.bioLeftParObj.transform;
        for (int i = 0; i < chil; i++)
        {
            GameObject.Destroy(bioChon.GetChild( i).gameObject);
        }

        QiYuWindowManager.GetInstance().RequestBookBaseInfo();
    }

    /// <summary>
    /// Releases every cached model, pooled or destroyed as in SetShowRoleModel, then empties the
    /// cache. Entries still loading have no object to release.
    /// </summary>
    private void DestroyAllModels()
    {
        List<int> keys = new List<int>(roleModelInfDic.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            RoleModelInfo tempInfo = roleModelInfDic[keys[i]];

            if (tempInfo.modelObj != null)
            {
                if (ObjectPoolManager.GetInst().IsHavePrefab(tempInfo.modelPath))
                {
                    ObjectPoolManager.GetInst().Despawn(tempInfo.modelObj.transform);
                }
                else
                    GameObject.DestroyImmediate(tempInfo.modelObj);
            }
        }
        roleModelInfDic.Clear();
    }
}
