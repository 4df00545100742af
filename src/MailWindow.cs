/*
 * Every list or read page is rebuilt from PlayerGameInfo.emailDic each time it is shown, by
 * destroying the old children and cloning templates. No click changes mail data locally. Each one
 * either opens a page through the manager or queues a command with a numeric type, and type 4
 * sends a new mail. readMail links the read page to its buttons: ShowReadMail sets it, and the
 * accessory, delete and reply handlers read it when they are clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Lib;
/// <summary>
/// The mail window: its buttons queue the mail requests (UI_RequestMailInfo), its pages show
/// PlayerGameInfo.emailDic (MailWindowManager picks the page).
/// </summary>
public class MailWindow : UIWindow
{
    private MailWindowData windowData;
    /// <summary>
    /// The mail most recently shown by ShowReadMail; the read-page button lambdas read it at click
    /// time, not when they are attached.
    /// </summary>
    private MailInfo readMail;

    public MailWindow() { }

    public override void Init(Window data)
    {
        // The window data and hideChildren are set before base.Init runs.
        windowData = (MailWindowData)data;
        hideChildren = windowData.hideChildren;
        firstOpen = true;
        base.Init();
    }

    //打开窗口
    public override void Open(bool byuser)
    {
        base.Open(byuser);
    }

    /// <summary> 刷新 </summary>
    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
    }

    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
        UIEventListener.Get(windowData.mailListUI.tabBtnObj).onClick = (obj) => MailWindowManager.GetInstance().Open(MAIL.MailList);
        UIEventListener.Get(windowData.writeListUI.tabBtnObj).onClick = (obj) => MailWindowManager.GetInstance().Open(MAIL.Write);
        UIEventListener.Get(windowData.mailListUI.deleteBtnObj).onClick = OnClickDeleteSelectedEvent;
        UIEventListener.Get(windowData.readMailUI.getAccessoryBtnObj).onClick = (obj) => RequestMail(2, readMail.mailId);
        UIEventListener.Get(windowData.readMailUI.deleteBtnObj).onClick = (obj) => RequestMail(1, readMail.mailId);
        // Reply opens the write page and passes the shown mail's sender name.
        UIEventListener.Get(windowData.readMailUI.replyBtnObj).onClick = (obj) => MailWindowManager.GetInstance().Open(MAIL.Write, readMail.senderName);
        UIEventListener.Get(windowData.writeListUI.sendBtnObj).onClick = OnClickSendEvent;
    }

    /// <summary> The mail list: a row per mail; a click on a row reads it. </summary>
    public void ShowMailList()
    {
        Transform parent = windowData.mailListUI.mailParentTable.transform;
        // Children are removed from the last index down, so the loop's index stays valid as the
        // table is emptied.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
        foreach (MailInfo mail in PlayerGameInfo.GetInst().emailDic.Values)
        {
            GameObject row = Instantiate(windowData.mailListUI.mailTemplateObj) as GameObject;
            row.transform.parent = parent;
            // Each row is named after its mail id, and the id is also cached on the row for the
            // click and delete handlers.
            row.name = mail.mailId.ToString();
            row.SetActive(true);
            MailInfoData rowData = row.GetComponent<MailInfoData>();
            rowData.cachedMailId = mail.mailId;
            rowData.cachedMailName = mail.mailName;
            rowData.cachedIsRead = mail.isRead;
            // A row shows the attachment flag only while goods remain: a mail with 2 goods that is
            // not extracted is flagged, and after extraction it is not.
            rowData.cachedIsCanExtract = mail.goodsIdList.Count > 0 && !mail.isExtract;
            rowData.mailNameLbl.text = mail.mailName;
            rowData.senderNameLbl.text = mail.senderName;
            rowData.isReadSpt.gameObject.SetActive(mail.isRead);
            rowData.accessoryFlag.SetActive(rowData.cachedIsCanExtract);
            UIEventListener.Get(row).onClick = OnClickMailEvent;
        }
        windowData.mailListUI.mailParentTable.Reposition();
        // The empty-list tip is shown only when the dictionary holds no mail at all.
        windowData.mailListUI.noMailTipObj.SetActive(PlayerGameInfo.GetInst().emailDic.Count == 0);
    }

    /// <summary> The mail read: sender, content, and its goods until they are taken. </summary>
    public void ShowReadMail(int mailId)
    {
        // For an unknown id, TryGetValue sets readMail to null and the page keeps its previous
        // contents.
        if (!PlayerGameInfo.GetInst().emailDic.TryGetValue(mailId, out readMail))
        {
            return;
        }
        windowData.readMailUI.senderNameLbl.text = readMail.senderName;
        windowData.readMailUI.mailContentLbl.text = readMail.content;
        Transform parent = windowData.readMailUI.accessoryTable.transform;
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
        // The isExtract test sits in the loop condition, so an extracted mail shows no goods;
        // counts are read at the same index as ids.
        for (int i = 0; i < readMail.goodsIdList.Count && !readMail.isExtract; i++)
        {
            GameObject goods = Instantiate(windowData.goodsTemplateObj) as GameObject;
            goods.transform.parent = parent;
            goods.SetActive(true);
            GoodsInfoData goodsData = goods.GetComponent<GoodsInfoData>();
            IconManager.SetItemIcon(ResourcesReferenceTypeEnum.Mail, goodsData.iconSpt, readMail.goodsIdList[i]);
            goodsData.countLbl.text = readMail.goodsCountList[i].ToString();
        }
        windowData.readMailUI.accessoryTable.Reposition();
        windowData.readMailUI.getAccessoryBtnObj.SetActive(readMail.goodsIdList.Count > 0 && !readMail.isExtract);
    }

    private void OnClickMailEvent(GameObject obj)
    {
        int mailId = obj.GetComponent<MailInfoData>().cachedMailId;
        RequestMail(3, mailId);
        // The read request is queued before the manager switches to the read page for that id.
        MailWindowManager.GetInstance().Open(MAIL.Read, string.Empty, mailId);
    }

    private void OnClickDeleteSelectedEvent(GameObject obj)
    {
        // All selected rows go in one type-1 request; mailId is left unset. If nothing is
        // selected, the request is still queued with an empty list.
        UI_RequestMailInfo request = TEngineFactory.CreateCommand(CommandType.eCmdType_Request_MailInfo) as UI_RequestMailInfo;
        request.type = 1;
        foreach (MailInfoData row in windowData.mailListUI.mailParentTable.GetComponentsInChildren<MailInfoData>())
        {
            if (row.IsSelected)
            {
                request.list.Add(row.cachedMailId);
            }
        }
        CommandManager.GetIns().VQueueCommand(request);
    }

    private void OnClickSendEvent(GameObject obj)
    {
        UI_RequestMailInfo request = TEngineFactory.CreateCommand(CommandType.eCmdType_Request_MailInfo) as UI_RequestMailInfo;
        request.type = 4;
        request.receiverName = windowData.writeListUI.receiverNameInput.value;
        // A gold amount that does not parse leaves goldCoins at 0: "150" gives 150, "abc" gives 0.
        int.TryParse(windowData.writeListUI.goldCoinsInput.value, out request.goldCoins);
        request.mailContent = windowData.writeListUI.mailContentInput.value;
        CommandManager.GetIns().VQueueCommand(request);
    }

    // Type 1 deletes the mail, 2 takes its goods, 3 reads it.
    private void RequestMail(int type, int mailId)
    {
        UI_RequestMailInfo request = TEngineFactory.CreateCommand(CommandType.eCmdType_Request_MailInfo) as UI_RequestMailInfo;
        request.type = type;
        request.mailId = mailId;
        // Single-mail requests fill both mailId and a one-entry list, the same list that
        // delete-selected fills with many ids.
        request.list.Add(mailId);
        CommandManager.GetIns().VQueueCommand(request);
    }

    //关闭界面
    public override void Close(bool byuser)
    {
        base.Close(byuser);
    }
}
