/*
 * Drives the dungeon comment window: it builds the window once the UI resource loads, fetches
 * comments page by page from the server, renders each one as a row cloned from a template, and
 * lets the player post comments and like other people's comments. Requests are built as
 * RequestCommand values and sent through Net, and replies come back through command listeners 80,
 * 81 and 82. currentFuBenId must be set before the window opens, because every request and the
 * name lookup read it. currentPageNum moves forward with each page reply, and Close resets it so
 * the next open starts again from page 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 副本评论
    /// </summary>
    public class FuBenTaoLunWindowManager : BaseUIWindowManager
    {
        private static FuBenTaoLunWindowManager instance;
        private FuBenTaoLunWindow window;
        private FuBenTaoLunWindowData data;

        /// <summary>
        /// The last page number the server returned. Zero means nothing has loaded yet, so the next
        /// request asks for page 1.
        /// </summary>
        public short currentPageNum = 0;
        /// <summary>
        /// Shared by every instance and never reset, so paged row names keep rising across
        /// openings.
        /// </summary>
        private static int pingLunCount = 0;
        /// <summary>
        /// Counts down for each newly posted row, giving those rows names below 20000 (19999,
        /// 19998, …).
        /// </summary>
        private static int pingLunMinCount = 20000;

        /// <summary>
        /// The dungeon whose comments are shown. Requests, likes and posts all send it, and a
        /// negative value stops the list from rendering.
        /// </summary>
        public int currentFuBenId = -1;
        /// <summary>
        /// Set to Time.time when a page reply arrives. LoadResObjOk uses it to space requests at
        /// least 0.9 seconds apart.
        /// </summary>
        public float lastOpenTime = 0;
        /// <summary>
        /// Lazily creates the shared manager and calls VInit on it. The instance is stored in
        /// UIManager.fuBenTaoLunWindowManager, not in the local static field.
        /// </summary>
        public static FuBenTaoLunWindowManager GetInstance()
        {
            if (UIManager.fuBenTaoLunWindowManager == null)
            {
                UIManager.fuBenTaoLunWindowManager = new FuBenTaoLunWindowManager();
                UIManager.fuBenTaoLunWindowManager.VInit();
            }

            return UIManager.fuBenTaoLunWindowManager;
        }
        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/FbTaolunWindow";
            nUIdepth = 15;
            this.WindowType = UIWindowType.FU_BEN_TAO_LUN;
        }
        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }
        /// <summary>
        /// Tears the window down. The window object is cleaned and dropped, and data is nulled so
        /// that pending delayed row-layout callbacks see null and stop.
        /// </summary>
        public override void Close()
        {
            // Resetting to 0 makes the next RequestFuBenTaoLunList ask for page 1 again.
            this.currentPageNum = 0;
            RemoveWindowFromList(window);
            base.Close();
            MainWindowManager.GetInstance().JoystickActive = false;

            if (window != null)
            {
                window.Clean();
                window = null;
            }

            data = null;
        }

        #region 子类需要继承实现
        /// <summary>
        /// 子类需要继承实现
        /// </summary>
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            // Reply 80 carries a page of comments, 81 acknowledges a like, and 82 returns a
            // comment the player has just posted.
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(OpenFuBenTaoLun), 80);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(ClickGoodBack), 81);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(SendMsgBack), 82);


        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            // Removal uses the same command numbers and handlers as registration, so these two
            // methods must be kept in step.
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(OpenFuBenTaoLun), 80);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(ClickGoodBack), 81);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(SendMsgBack), 82);

        }

        #endregion
        /// <summary>
        /// Runs when the window prefab has loaded. If m_aObj is null, nothing happens. Otherwise it
        /// attaches data components, creates the window wrapper only the first time, hides the More
        /// button until a page reply decides whether it is needed, and asks for the next page.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<FuBenTaoLunWindowData>(m_aObj);
                tm = data;
                UIObject.AddAndCreateConnection<TaoLunInfoData>(data.templateObj);
                if (window == null)
                {
                    window = new FuBenTaoLunWindow();
                    window.Init(data);
                    AddWindowToList(window);
                    GetInstance().CanShowFullScreen=true;
                    TTools.SetLayer(m_aObj.transform, 19);
                }
                // No row starts expanded after a reload.
                cacheOpenedItem = null;
                window.windowData.moreBtnObj.transform.parent.gameObject.SetActive(false);
                // Throttles the page request. For example, if the last reply came at 10.0s and
                // this load happens at 10.3s, the gap of 0.3 is under 0.9, so the coroutine waits
                // 0.6s before asking.
                if (Time.time - lastOpenTime >= 0.9f)
                {
                    RequestFuBenTaoLunList();
                }
                else
                {
                    IEnumerator delay = SendRequestDelay();
                    window.windowData.StartCoroutine(delay);
                }
                RefreshTaoLunListPos();
            }
        }

        IEnumerator SendRequestDelay()
        {
            // The remaining part of the 0.9 second gap since lastOpenTime. It is only reached when
            // that gap has not yet passed.
            float timeDelay = 0.9f - (Time.time - lastOpenTime);
            yield return new WaitForSeconds(timeDelay);
            RequestFuBenTaoLunList();
        }

        /// <summary>
        /// Sends 24081, the dungeon id and the page after currentPageNum. Starting from 0 this asks
        /// for page 1, and each reply moves currentPageNum forward, so repeated calls walk through
        /// the pages.
        /// </summary>
        public void RequestFuBenTaoLunList()
        {
            var request = new RequestCommand();
            request.add(24081);
            request.add(currentFuBenId);
            short pageNum = (short)(this.currentPageNum + 1);
            request.add(pageNum);
            Net.VSendMessage(request);
        }

        /// <summary>
        /// Handles a comment the player has just posted. It first removes the row named by delId,
        /// if the server gave one, then adds the new row as a "min" row and re-lays out the table.
        /// </summary>
        void SendMsgBack(IEngineCommandDataPtr data)
        {
            var cmd = data as FuBenTaoLunSendMsgBackCommand;
            DeleteFromTaoLunList(cmd.info.delId);
            this.CreateTaoLunModel(cmd.info, true);
            this.RefreshTaoLunListPos();
        }

        /// <summary>
        /// Removes every row whose TaoLunInfoData.taoLunId equals delId. A null or empty id removes
        /// nothing.
        /// </summary>
        void DeleteFromTaoLunList(string delId)
        {
            if (delId == null || delId.Length <= 0)
            {
                return;
            }
            List<GameObject> destoryList = new List<GameObject>();
            int count = window.windowData.fuBenListParentObj.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                GameObject child = window.windowData.fuBenListParentObj.transform.GetChild(i).gameObject;
                var cpt = child.GetComponent<TaoLunInfoData>();
                if (child != null && cpt != null && cpt.taoLunId.Equals(delId))
                {
                    // Hidden right away, because GameObject.Destroy only takes effect later in the
                    // frame and the table would otherwise still lay the row out.
                    child.SetActive(false);
                    destoryList.Add(child);
                }
            }

            for (int i = 0; i < destoryList.Count; i++)
            {
                GameObject obj = destoryList[i];
                GameObject.Destroy(obj);
            }
        }

        void ClickGoodBack(IEngineCommandDataPtr data)
        {
        }
        /// <summary>
        /// Handles a page reply. It rebinds the Send, Close and More buttons, stores the returned
        /// page number, sets whether More is visible, then fills in the dungeon name and the rows.
        /// </summary>
        void OpenFuBenTaoLun(IEngineCommandDataPtr data)
        {
            // This timestamp is what LoadResObjOk compares against the next time the window loads.
            FuBenTaoLunWindowManager.GetInstance().lastOpenTime = Time.time;
            UIEventListener.Get(window.windowData.sendMsgBtnObj).onClick = OnClickSendMsg;
            UIEventListener.Get(window.windowData.closeBtnObj).onClick = OnClickCloseWindow;
            UIEventListener.Get(window.windowData.moreBtnObj).onClick = OnClickMoreBtnEvent;

            var cmd = data as FuBenTaoLunCommand;
            this.currentPageNum = cmd.calcBack.pageNum;
            // More is hidden once the returned page reaches the total. For example, page 3 of 3
            // hides it. The empty-list tip only shows when that last page has no comments at all.
            if (cmd.calcBack.pageNum > 0 && cmd.calcBack.pageNum >= cmd.calcBack.totalPageCount)
            {
                //如果是最后一页
                window.windowData.moreBtnObj.transform.parent.gameObject.SetActive(false);
                if (cmd.calcBack.pingLunList.Count == 0)
                {
                    window.windowData.NoMsgTips.SetActive(true);
                }
            }
            else
            {
                window.windowData.moreBtnObj.transform.parent.gameObject.SetActive(true);
            }


            //刷新副本名称
            var vo = TableManager.getXMLInstanceVoByID(currentFuBenId);
            // If the dungeon id is unknown, the method stops here after the More button state is
            // set, and no rows are added.
            if (currentFuBenId < 0 || vo == null)
            {
                return;
            }
            window.windowData.fuBenNameLbl.text = vo.name_i18n;
            // Page 1 replaces the whole list, while later pages add rows below the ones already
            // shown.
            if (this.currentPageNum == 1)
            {
                ClearTaoLunList();
            }
            if (cmd.calcBack.pingLunList.Count > 0)
            {
                for (int i = 0; i < cmd.calcBack.pingLunList.Count; i++)
                {
                    var info = cmd.calcBack.pingLunList[i];
                    CreateTaoLunModel(info);
                }
            }
            RefreshTaoLunListPos();
        }
        private void OnClickMoreBtnEvent(GameObject obj)
        {
            RequestFuBenTaoLunList();
        }

        /// <summary>
        /// The row parent whose Container is currently expanded, or null. Only one row is kept
        /// expanded at a time.
        /// </summary>
        private Transform cacheOpenedItem;
        /// <summary>
        /// Toggles a row between expanded and collapsed by resizing its collider (110 high at
        /// center -17, or 75 high at center -3). Opening a different row plays the previous row's
        /// tween in reverse and shrinks its collider first. A row whose parent is named "90000" is
        /// ignored.
        /// </summary>
        void OnClickCertainMsg(GameObject obj)
        {
            if (obj.transform.parent.name != "90000")
            {
                if (cacheOpenedItem == null)
                {
                    cacheOpenedItem = obj.transform.parent;
                    obj.GetComponent<BoxCollider>().center = new Vector3(0, -17, 0);
                    obj.GetComponent<BoxCollider>().size = new Vector3(776, 110, 0);
                }
                else if (cacheOpenedItem == obj.transform.parent)
                {
                    obj.GetComponent<BoxCollider>().center = new Vector3(0, -3, 0);
                    obj.GetComponent<BoxCollider>().size = new Vector3(776, 75, 0);
                    cacheOpenedItem = null;
                }
                else
                {
                    //关闭上一条记录
                    Transform preTrans = cacheOpenedItem.FindChild("Container");
                    preTrans.GetComponent<UIPlayTween>().Play(true);
                    preTrans.GetComponent<BoxCollider>().center = new Vector3(0, -3, 0);
                    preTrans.GetComponent<BoxCollider>().size = new Vector3(776, 75, 0);
                    //设定当前开启的数据状态
                    obj.GetComponent<BoxCollider>().center = new Vector3(0, -17, 0);
                    obj.GetComponent<BoxCollider>().size = new Vector3(776, 110, 0);
                    cacheOpenedItem = obj.transform.parent;
                }
            }
        }
        /// <summary>
        /// Clones the row template under the list parent and fills it from info. isMin marks a
        /// freshly posted comment and changes only how the row is named. The method does nothing if
        /// the window or its tip object is missing.
        /// </summary>
        private void CreateTaoLunModel(TaoLunInfo info,bool isMin=false)
        {
            if (window == null || window.windowData == null || window.windowData.NoMsgTips == null)
            {
                return;
            }
            window.windowData.NoMsgTips.SetActive(false);

            GameObject obj = MonoBehaviour.Instantiate(window.windowData.templateObj) as GameObject;
            // Only other players' rows get the expand click and the three action buttons. The
            // button names carry the role name or role id for the handlers below to read back.
            if (PlayerGameInfo.GetInst().Data.Name != info.roleName)
            {
                //绑定主界面
                UIEventListener.Get(obj.transform.FindChild("Container").gameObject).onClick = OnClickCertainMsg;
                //刷新操作按钮
                List<GameObject> btns = obj.GetComponent< TaoLunInfoData>().hideBtns;
                btns[0].name = info.roleName;
                btns[1].name = info.roleId + "";
                btns[2].name = info.roleId + "";
                UIEventListener.Get(btns[0]).onClick = OnClickPrivateChatToEnemyEvent;
                UIEventListener.Get(btns[1]).onClick = OnClickSelectTargetEnemyEvent;
                UIEventListener.Get(btns[2]).onClick = OnClickAddTargetEnemeyFriendEvent;
            }
            // Posted rows take names from pingLunMinCount (20000 → "19999"), while paged rows take
            // pingLunCount plus 30000 (the first becomes "30001").
            if (isMin)
            {
                pingLunMinCount--;
                obj.name = pingLunMinCount + "";
            }
            else
            {
                pingLunCount++;
                obj.name =( pingLunCount + 30000) + "";
            }
            obj.transform.parent = window.windowData.fuBenListParentObj.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            TaoLunInfoData infoData = obj.GetComponent<TaoLunInfoData>();
            infoData.taoLunId = info.id;
            // The liked state is read from a PlayerPrefs key made of the player's IndexID,
            // "clickgood" and the comment id, the same key that OnClickGood writes.
            string key = PlayerGameInfo.GetInst().Data.IndexID + "clickgood" + info.id;
            if (PlayerPrefs.HasKey(key))
            {
                infoData.goodBtnObj.transform.FindChild("Checkmark").gameObject.SetActive(true);
            }
            else
            {
                infoData.goodBtnObj.transform.FindChild("Checkmark").gameObject.SetActive(false);
            }

            infoData.friendIcon.SetActive(info.isFriend);
            infoData.familyIcon.SetActive(info.isFamily);

            // The player's own row is tinted with an NGUI color tag, hides the family icon and has
            // its expand tween turned off.
            if (PlayerGameInfo.GetInst().Data.Name == info.roleName)
            {
                infoData.playerNameLbl.text = string.Format("[ffdc73]{0}", info.roleName);
                infoData.familyIcon.SetActive(false);
                obj.transform.FindChild("Container").GetComponent<UIPlayTween>().enabled = false;
            }
            else
            {
                infoData.playerNameLbl.text = info.roleName;
            }
            infoData.contentLbl.text = info.content;

            // The comment id goes into the like button's name, and OnClickGood reads it back from
            // there.
            infoData.goodBtnObj.name = info.id;
            UIEventListener.Get(infoData.goodBtnObj).onClick = OnClickGood;
            infoData.goodNumLbl.text = info.likeNum + "";
            // Delayed by 0.01s so the label has been laid out and its width can be measured before
            // the bubble is sized.
            ZLib.Tick.AddDelayCallback(0.01f, delegate ()
            {
                // Close nulls data, so a row still waiting when the window closes stops here.
                if (data == null)
                {
                    return;
                }
                var _w = infoData.contentLbl.GetComponent<UIWidget>().width;
                Vector3 pos = infoData.chatBack.transform.localPosition;
                if (_w > 440)
                {
                    // When the label is wider than 440, a line break is put in at character 24,
                    // but only if the text is at least 24 characters long. The label is then moved
                    // to y 22, while a single line sits at y 9. In both cases the background gets
                    // 56 and the measured label width plus 60, so a width of 300 gives 360.
                    string content = info.content.Length >= 24 ? info.content.Insert(24, "\n") : info.content;
                    infoData.contentLbl.text = content;
                    Vector3 para = infoData.contentLbl.transform.localPosition;
                    float width = infoData.contentLbl.GetComponent<UIWidget>().width;
                    infoData.chatBack.SetDimensions(56, (int)(width + 60));
                    infoData.contentLbl.transform.localPosition=new Vector3(pos.x, 22);
                }
                else
                {
                    var width = infoData.contentLbl.GetComponent<UIWidget>().width;
                    infoData.chatBack.SetDimensions(56, (int)(width + 60));
                    infoData.contentLbl.transform.localPosition= new Vector3(pos.x,9);
                }
                infoData.unopenObj.Reposition();
            });
        }


        private void OnClickPrivateChatToEnemyEvent(GameObject obj)
        {
            // Both the settlement window and this window are closed before the private chat opens
            // with the role name stored on the button.
            if (FuBenJieSuanWindowManager.GetInstance().IsOpen)
            {
                FuBenJieSuanWindowManager.GetInstance().Close();
            }
            if (FuBenTaoLunWindowManager.GetInstance().IsOpen)
            {
                FuBenTaoLunWindowManager.GetInstance().Close();
            }
            ChatWindowManager.GetInstance().Open(ChatChannelType.Private,obj.name,null,FromWindow.DEFAULT);
        }
        private void OnClickSelectTargetEnemyEvent(GameObject obj)
        {
            // The role id is read back from the button name set in CreateTaoLunModel.
            int id =int.Parse( obj.name);
            BackPackManager.GetInstance().OpenLookOtherPlayer(id);
        }
        private void OnClickAddTargetEnemeyFriendEvent(GameObject obj)
        {
            int id = int.Parse(obj.name);
            GoodfreindWindowManager.GetInst().Send_21024(0, id);
        }

        /// <summary>
        /// 职业图片设置
        /// </summary>
        private string SetOccupationSprite(int occupationID)
        {
            // Occupation ids 1 to 4 map to sprite names, and any other id returns null.
            if (occupationID == 1)
            {
                return "n-四职业小图腾-斗士-常态";
            }
            else if (occupationID == 2)
            {
                return "n-四职业小图腾-游侠-常态";
            }
            else if (occupationID == 3)
            {
                return "n-四职业小图腾-猎杀者-常态";
            }
            else if (occupationID == 4)
            {
                return "n-四职业小图腾-元素师-常态";
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Destroys every row except the one named "90000", then re-lays out the table.
        /// </summary>
        private void ClearTaoLunList()
        {
            List<GameObject> destoryList = new List<GameObject>();
            int count = window.windowData.fuBenListParentObj.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                GameObject child = window.windowData.fuBenListParentObj.transform.GetChild(i).gameObject;
                if (!child.name.Equals("90000"))
                {
                    child.SetActive(false);
                    destoryList.Add(child);
                } 
            }

            for (int i = 0; i < destoryList.Count; i++)
            {
                GameObject obj = destoryList[i];
                GameObject.Destroy(obj);
            }
            RefreshTaoLunListPos();
        }

        /// <summary>
        /// Asks the NGUI UITable to place its children again. This is needed after any rows are
        /// added or removed.
        /// </summary>
        private void RefreshTaoLunListPos()
        {
            window.windowData.fuBenListParentObj.GetComponent<UITable>().Reposition();
        }

        /// <summary>
        /// Handles a like. The comment id comes from the button name, and an empty or
        /// whitespace-only name is ignored.
        /// </summary>
        void OnClickGood(GameObject obj)
        {
            string id = obj.name;
            if (id == null || string.Empty.Equals(id.Trim()))
            {
                return;
            }
            string key = PlayerGameInfo.GetInst().Data.IndexID + "clickgood" + id;
            // Only a local PlayerPrefs entry guards against liking twice, and it is written before
            // the request is sent.
            if (PlayerPrefs.HasKey(key))
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("您已对其点赞了哟!"), false, false);
                return;
            }
            else
            {
                PlayerPrefs.SetFloat(key, 0f);
            }
            obj.transform.FindChild("Checkmark").gameObject.SetActive(true);
            UILabel count = obj.transform.parent.FindChild("Label").GetComponent<UILabel>();
            // The shown count is raised locally right away rather than waiting for the server's
            // reply.
            count.text = (int.Parse(count.text) + 1) + "";
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("操作成功！"), false, false);
            // Shows the sibling "+1" object for 2 seconds on the window data's MonoBehaviour.
            window.windowData.StartCoroutine(ShowPlusEff(obj.transform));
            SendClickGood(id);
        }

        IEnumerator ShowPlusEff(Transform trans)
        {
            GameObject obj = trans.parent.FindChild("+1").gameObject;
            obj.SetActive(true);
            yield return new WaitForSeconds(2.0f);
            obj.SetActive(false);
        }

        /// <summary>
        /// Sends 24079 with the dungeon id and the comment id.
        /// </summary>
        public void SendClickGood(string id)
        {
            var cmd = new RequestCommand();
            cmd.add(24079);
            cmd.add(currentFuBenId);
            cmd.add(id);
            Net.VSendMessage(cmd);
        }


        /// <summary>
        /// Checks the input before posting. Empty or whitespace-only text and text longer than 32
        /// characters each show a message and send nothing. On success the input box is cleared.
        /// </summary>
        private void OnClickSendMsg(GameObject obj)
        {
            if (window == null || window.windowData == null)
            {
                return;
            }
            string msg = window.windowData.inputContentTxt.value;
            if (msg == null || string.Empty.Equals(msg.Trim()))
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("评论内容不能为空！"), false, false);
                return;
            }
            if (msg.Length > 32)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("评论内容长度不能超过32！"), false, false);
                return;
            }
            SendMsg(msg);
            window.windowData.inputContentTxt.value = string.Empty;
        }
        private void OnClickCloseWindow(GameObject obj)
        {
            this.Close();
        }
        /// <summary>
        /// Sends 24077 with the dungeon id and the text. The new row only appears when reply 82
        /// arrives.
        /// </summary>
        public void SendMsg(string msg)
        {
            var cmd = new RequestCommand();
            cmd.add(24077);
            cmd.add(currentFuBenId);
            cmd.add(msg);
            Net.VSendMessage(cmd);
        }
    }
}
