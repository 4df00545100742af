/*
 * Fills a list of records from XuanShangWindowManage.saveInfo, keyed by record ID, and lets the
 * player answer some records with a button. SetSaveData applies one change by type code: 0 removes
 * rows with the ID, 1 rewrites them, 2 appends one, and 3 rebuilds the list; Init uses 3. Each row
 * keeps the key in id and the record's roleID in id2, and OnBtnClick sends both to the server.
 */
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;

/// <summary>
/// 玄赏_成就录
/// </summary>
public class XuanShangSave
{
    private XuanShangWindowData winData;

    //构造函数
    public XuanShangSave(XuanShangWindowData data, XuanShangWindow win)
    {
        this.winData = data;
    }


    public void Init()
    {
        SetSaveData(3, -1);
    }

    /// <summary>玄赏_成就录数据</summary>
    public void SetSaveData(int type, int id)
    {
        // The record is read only for a positive id. Init passes -1, which type 3 does not need,
        // but types 1 and 2 read info, so their id must be present in saveInfo.
        XuanShangSaveInfo info = null;
        if (id > 0)
            info = XuanShangWindowManage.GetInstance().saveInfo[id];

        switch (type)
        {
            case 0://移除一条玄赏
                for (int i = 0; i < winData.saveList.children.Count; i++)
                {
                    XuanShangListMod tempItem = winData.saveList.children[i].GetComponent<XuanShangListMod>();
                    if (tempItem.id == id)
                    {
                        winData.saveList.DestroyChild(i);
                    }
                }
                winData.saveList.Reposition();
                break;
            case 1://刷新数据
                for (int i = 0; i < winData.saveList.children.Count; i++)
                {
                    XuanShangListMod tempItem = winData.saveList.children[i].GetComponent<XuanShangListMod>();
                    if (tempItem.id == id)
                    {
                        tempItem.id2 = info.roleID;
                        tempItem.starLV.text = string.Format("{0}", info.upStar.ToString());
                        tempItem.name.text = string.Format("[3cadd2]{0} LV{1}", info.name, info.lv);
                        tempItem.desc.text = GetDescription(info.desc, info.type, info.name ,info.upStar );
                        // The reply button shows only for records of type 2 whose isThank is 0.
                        tempItem.btn.SetActive((info.isThank == 0 && info.type == 2) ? true : false);
                    }
                }
                break;
            case 2://添加一条玄赏
                GameObject gameObj = winData.saveList.AddItemToTable("i", -1);
                XuanShangListMod mod = gameObj.GetComponent<XuanShangListMod>();
                mod.id = id;
                mod.id2 = info.roleID;

                // New rows leave the star label empty; only type 1 writes upStar into it.
                mod.starLV.text = string.Empty;
                mod.name.text = string.Format("[3cadd2]{0} LV{1}", info.name, info.lv);
                mod.desc.text = GetDescription(info.desc, info.type, info.name, info.upStar);
                UIEventListener.Get(mod.btn).onClick += OnBtnClick;
                mod.btn.SetActive((info.isThank == 0 && info.type == 2) ? true : false);
                break;
            case 3://添加/刷新全部玄赏
                // Clears old rows first so the rebuilt list holds exactly one row per saveInfo
                // entry.
                winData.saveList.DestroyChildren();
                foreach (var vo in XuanShangWindowManage.GetInstance().saveInfo)
                {
                    GameObject item = winData.saveList.AddItemToTable("i", -1);
                    XuanShangListMod tempMod = item.GetComponent<XuanShangListMod>();
                    tempMod.id = vo.Key;
                    tempMod.id2 = vo.Value.roleID;

                    tempMod.starLV.text = string.Empty;
                    tempMod.name.text = string.Format("[3cadd2]{0} LV{1}", vo.Value.name, vo.Value.lv);
                    tempMod.desc.text = GetDescription(vo.Value.desc, vo.Value.type, vo.Value.name, vo.Value.upStar);
                    UIEventListener.Get(tempMod.btn).onClick += OnBtnClick;
                    tempMod.btn.SetActive((vo.Value.isThank == 0 && vo.Value.type == 2) ? true : false);
                }
                winData.saveList.Reposition();
                break;
        }
        // Runs after every change type, including removal.
        winData.hasFarendPanel.SetActive(false);
    }

    /// <summary>
    /// Builds the description, a line break, a sentence whose wording depends on whether type is 1,
    /// then the star count and the star word. Example: with startCount 2, the text ends with "2"
    /// followed by the star word.
    /// </summary>
    private string GetDescription(string description, int type, string playerName, byte startCount)
    {
        string text;
        text = "[3cadd2]" + description + "\n"
            + (type == 1 ? StringUtil.GetText("你给{0}的任务提高了", playerName) : playerName + StringUtil.GetText("给你的任务提高了"))
            + startCount + StringUtil.GetText("星");
        return text;
    }

    /// <summary>
    /// The button is a child of the row, so the row component is read from its parent. Hiding the
    /// button stops that row from sending again.
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        XuanShangListMod mod = go.transform.parent.GetComponent<XuanShangListMod>();
        XuanShangWindowManage.GetInstance().send65039(mod.id, mod.id2);
        go.SetActive(false);
    }
}
