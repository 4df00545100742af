/*
 * Keeps the star-upgrade list in step with XuanShangWindowManage.starInfo, keyed by ID.
 * SetStarData applies one change by type code: removing, refreshing or adding one row, or
 * rebuilding all rows. Each row shows its level as lit star foregrounds. After every change, the
 * empty-state panel or the list panel and upgrade button are shown, depending on whether starInfo
 * has entries. A row's button sends an upgrade request carrying the auto-buy toggle's value.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// 玄赏_升星
/// </summary>
public class XuanShangStar
{
    private XuanShangWindow window;
    private XuanShangWindowData winData;

    //构造函数
    public XuanShangStar(XuanShangWindowData data, XuanShangWindow win)
    {
        this.winData = data;
        this.window = win;
    }


    public void Init()
    {
        SetStarData(3, -1);
    }

    /// <summary>玄赏玩家升星刷新方法</summary>
    /// <param name="type">玩家操作方式（0移除，1刷新，2添加单个，3添加/刷新全部）</param> 
    /// <param name="id">玩家ID</param>
    public void SetStarData(int type, int id)
    {
        // Does nothing if the constructor received no window data.
        if (winData == null)
            return;
        switch (type)
        {
            case 0://移除单个
                for (int i = 0; i < winData.starList.children.Count; i++)
                {
                    XuanShangListMod tempItem = winData.starList.children[i].GetComponent<XuanShangListMod>();
                    if (tempItem.id == id)
                    {
                        winData.starList.DestroyChild(i);
                    }
                }
                winData.starList.Reposition();
                break;
            case 1://刷新单个
                for (int i = 0; i < winData.starList.children.Count; i++)
                {
                    XuanShangListMod tempItem = winData.starList.children[i].GetComponent<XuanShangListMod>();
                    if (tempItem.id == id)
                    {
                        tempItem.full.SetActive(false);
                        // A slot whose child index is below starLV gets a lit foreground: with
                        // starLV 2 and five slots, slots 0 and 1 are lit.
                        for (int index = 0; index < tempItem.starList.transform.childCount; index++)
                        {
                            Transform forePic = tempItem.starList.transform.GetChild(index).FindChild("Foreground");
                            forePic.gameObject.SetActive((index >= XuanShangWindowManage.GetInstance().starInfo[id].starLV) ? false : true);
                            // A row whose starLV equals the slot count is at the top level, so its
                            // upgrade button is hidden.
                            if (XuanShangWindowManage.GetInstance().starInfo[id].starLV == tempItem.starList.transform.childCount)
                                tempItem.btn.SetActive(false);
                        }
                    }
                    // full mirrors the button and is shown exactly when the upgrade button is
                    // hidden.
                    tempItem.full.SetActive(!tempItem.btn.activeSelf);
                    SoundManager.Play(205, WindowSoundSource.MainWindow, true);
                }
                break;
            case 2://添加单个
                // Added rows read starInfo[id], so the id must already be in starInfo. Their name
                // has no level, unlike rebuilt rows.
                GameObject gameObj = winData.starList.AddItemToTable("i", -1);
                XuanShangListMod mod = gameObj.GetComponent<XuanShangListMod>();
                mod.full.SetActive(false);
                for (int index = 0; index < mod.starList.transform.childCount; index++)
                {
                    Transform forePic = mod.starList.transform.GetChild(index).FindChild("Foreground");
                    forePic.gameObject.SetActive((index >= XuanShangWindowManage.GetInstance().starInfo[id].starLV) ? false : true);
                    if (XuanShangWindowManage.GetInstance().starInfo[id].starLV == mod.starList.transform.childCount)
                        mod.btn.SetActive(false);
                }
                mod.id = id;
                mod.full.SetActive(!mod.btn.activeSelf);
                mod.name.text = XuanShangWindowManage.GetInstance().starInfo[id].name;
                UIEventListener.Get(mod.btn).onClick += OnBtnClick;
                break;
            case 3://刷新全部
                // All rows are destroyed before rebuilding so that none remain for removed
                // entries.
                winData.starList.DestroyChildren();
                foreach (var vo in XuanShangWindowManage.GetInstance().starInfo)
                {
                    GameObject item = winData.starList.AddItemToTable("i", -1);
                    XuanShangListMod tempMod = item.GetComponent<XuanShangListMod>();
                    tempMod.id = vo.Key;
                    tempMod.full.SetActive(false);
                    for (int index = 0; index < tempMod.starList.transform.childCount; index++)
                    {
                        Transform forePic = tempMod.starList.transform.GetChild(index).FindChild("Foreground");
                        forePic.gameObject.SetActive((index >= vo.Value.starLV) ? false : true);
                        if (vo.Value.starLV == tempMod.starList.transform.childCount)
                            tempMod.btn.SetActive(false);
                    }
                    tempMod.full.SetActive(!tempMod.btn.activeSelf);
                    // The name is followed by two spaces and LV with the level; a level 12 entry
                    // ends in "  LV12".
                    tempMod.name.text = XuanShangWindowManage.GetInstance().starInfo[tempMod.id].name + "  LV" + XuanShangWindowManage.GetInstance().starInfo[tempMod.id].lv;
                    UIEventListener.Get(tempMod.btn).onClick += OnBtnClick;
                }
                winData.starList.Reposition();
                break;
        }

        // Checked after every type; with no entries the list is cleared even after an add or
        // refresh.
        if (XuanShangWindowManage.GetInstance().starInfo.Count > 0)
        {
            winData.noFarendPanel.SetActive(false);
            winData.hasFarendPanel.SetActive(true);
            winData.starUpBtn.SetActive(true);
        }
        else
        {
            winData.starList.DestroyChildren();
            winData.noFarendPanel.SetActive(true);
            winData.hasFarendPanel.SetActive(false);
            winData.starUpBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the row from the button's parent and clears the window's isAutoUpStar flag. It then
    /// sends 1 if the autoBuy toggle is checked and 0 otherwise, along with the row's ID. Nothing
    /// is sent when autoBuy is missing.
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        XuanShangListMod mod = go.transform.parent.GetComponent<XuanShangListMod>();
        if (mod != null && window != null)
        {
            window.isAutoUpStar = false;
            if (winData.autoBuy != null && mod != null)
                XuanShangWindowManage.GetInstance().send65040(winData.autoBuy.value == true ? (byte)1 : (byte)0, mod.id);
        }
    }

}
