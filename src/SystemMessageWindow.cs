/*
 * Shows system messages on screen, sending each one by its position byte to a scrolling top
 * banner, the scroll message window, the chat panel or one of the message areas listed in
 * SystemMessageWindowData. Banner texts wait in two queues and play one at a time through a
 * chained TweenPosition; a text is dropped if it matches the current or a queued text younger than
 * the manager's cooldown. Area messages are label and background objects taken from GOPool and
 * positioned in their area's container. VTick fades, expires and recycles them, and it also clears
 * the banner dedup record and advances the numeric countdown. Messages arrive through
 * SystemMessageManager.OnAddMessage once AddListenerEvent has run.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using UnityEngine;

public class SystemMessageWindow : UIWindow
{
    /// <summary>
    /// Banner text starts at x 285 and scrolls left until it has moved its full width past endX.
    /// </summary>
    private float beginX = 285f;
    private bool showMessage = true;
    private MessageTopManager messageTopManager = new MessageTopManager();
    /// <summary>
    /// Pool keys for GOPool, one for area message items and one for countdown numbers, picked
    /// through CacheMsgEnum.
    /// </summary>
    private string m_sCacheMessageName = "SysMessage_Cache_Msg";
    private string m_sCacheCountDownName = "SysMessage_Cache_CountDown";
    /// <summary>
    /// Offsets returned by GetNewMsgPos depending on which window is showing; specialPos_MainWindow
    /// is zero and also serves as the local position of each new area message.
    /// </summary>
    private Vector3 specialPos_BeautyWindow = new Vector3(0f, 365f, 0f);
    private Vector3 specialPos_DouHunWindow = new Vector3(0f, 445f, 0f);
    private Vector3 specialPos_EquipWindow = new Vector3(0f, 350f, 0f);
    private Vector3 specialPos_FireWindow = new Vector3(0f, 385f, 0f);
    private Vector3 specialPos_MainWindow = new Vector3(0f, 0f, 0f);
    private Vector3 specialPos_MountWindow = new Vector3(0f, 385f, 0f);
    private Vector3 specialPos_NaJieWindow = new Vector3(0f, 385f, 0f);
    private Vector3 specialPos_PackageWindow = new Vector3(0f, 380f, 0f);
    private Vector3 specialPos_RoleWindow = new Vector3(0f, 390f, 0f);
    private Vector3 specialPos_SkillWindow = new Vector3(0f, 380f, 0f);
    private Vector3 specialPos_TitleWindow = new Vector3(0f, 380f, 0f);
    private Vector3 specialPos_WingsWindow = new Vector3(0f, 350f, 0f);
    /// <summary>
    /// Countdown state: set by ShowNumCountDown, read each tick by CheckCountDwonNum, and reset
    /// when the count reaches zero.
    /// </summary>
    private bool startCountDownNumFlag;
    private int startNum;
    private long startCountDownTime;
    private GameObject countDownNumObj;
    /// <summary>
    /// True while a banner tween is running, so new banner texts only queue and do not start a
    /// second tween.
    /// </summary>
    private bool topPlaying;
    public SystemMessageWindowData data;
    private float endX = -285f;

    public bool ShowMessage
    {
        get
        {
            return this.showMessage;
        }
        set
        {
            this.showMessage = value;
        }
    }

    public bool TopPlaying
    {
        get
        {
            return this.topPlaying;
        }
        set
        {
            this.topPlaying = value;
        }
    }

    /// <summary>
    /// Posts the text to chat as a system entry with a fixed sender id and a localized sender name.
    /// </summary>
    private void AddSystemChannelChat(string msg, byte iChannel)
    {
        if (!string.IsNullOrEmpty(msg))
        {
            ChatInfo info = new ChatInfo();
            info.mChannelId = iChannel;
            info.mSenderId = -999999;
            info.mSenderName = StringUtil.GetText("系统");
            info.mContent = msg;
            info.isSystemMessage = true;
            MainWindowManager.GetInstance().ReceiveChatInfo(info);
        }
    }

    /// <summary>
    /// Remaining count is startNum minus the elapsed time difference divided by 1000 and truncated;
    /// with startNum 10 and a difference of 3500 it shows 7.
    /// </summary>
    public void CheckCountDwonNum()
    {
        if (this.startCountDownNumFlag && (this.countDownNumObj != null))
        {
            int num = this.startNum - ((int) ((TTools.GetGameSystemTime() - this.startCountDownTime) / 1000L));
            // At zero the object goes back to the pool and the flag clears, which lets
            // ShowNumCountDown start a new countdown.
            if (num <= 0)
            {
                this.startCountDownNumFlag = false;
                this.countDownNumObj.transform.parent = null;
                this.LastProc(this.countDownNumObj, CacheMsgEnum.CountDown);
                this.countDownNumObj = null;
            }
            else
            {
                this.countDownNumObj.GetComponent<UIMix>().SetZhanLi(num + string.Empty);
                this.countDownNumObj.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// Empties both banner queues and hides the banner so no queued text plays after cleanup.
    /// </summary>
    public override void Clean()
    {
        base.Clean();
        this.messageTopManager.topAQueue.Clear();
        this.messageTopManager.topAQueue_User.Clear();
        this.TopPlaying = false;
        this.ShowTopObj(false);
    }

    /// <summary>
    /// Destroys the message objects rather than returning them to the pool.
    /// </summary>
    public void ClearMessage()
    {
        List<SystemMessageWindowData.MessageAreaInfo> messageAreaInfoList = this.data.messageAreaInfoList;
        if (messageAreaInfoList != null)
        {
            for (int i = 0; i < messageAreaInfoList.Count; i++)
            {
                SystemMessageWindowData.MessageAreaInfo info = messageAreaInfoList[i];
                for (int j = 0; j < info.messageList.Count; j++)
                {
                    SystemMessageWindowData.MessageInfo info2 = info.messageList[j];
                    info2.messageObj.transform.parent = null;
                    UnityEngine.Object.Destroy(info2.messageObj);
                }
                info.messageList.Clear();
            }
            // The area list itself is emptied as well, so GetAreaInfoByPos then returns null and
            // area messages are skipped.
            messageAreaInfoList.Clear();
        }
    }

    /// <summary>
    /// With the cooldown at 7, the same text arriving 3 seconds after the current banner started is
    /// dropped, and at 8 seconds it is queued.
    /// </summary>
    private void DisposeTopAMessage(string message, Queue<MessageTop> qu)
    {
        if (!this.CheckThis(message, this.messageTopManager.curMessageTop))
        {
            if (!this.Compare(qu, message))
            {
                MessageTop item = new MessageTop();
                item.info = message;
                item.time = Time.time;
                qu.Enqueue(item);
                // The banner only needs a start when idle; a running tween pulls the next entry
                // when it ends.
                if (!this.TopPlaying)
                {
                    this.UpdateTopA();
                }
            }
        }
    }

    /// <summary>
    /// Returns true when any queued entry has the same text and is younger than the cooldown; older
    /// duplicates do not block a new one.
    /// </summary>
    private bool Compare(Queue<MessageTop> queue, string message)
    {
        IEnumerator<MessageTop> enumerator = queue.GetEnumerator();
        while (enumerator.MoveNext())
        {
            MessageTop current = enumerator.Current;
            if (current.info == message)
            {
                float num = Time.time - current.time;
                if (num < SystemMessageManager.GetInst().GetMsg_CD)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool CheckThis(string message, MessageTop top)
    {
        if (top == null)
        {
            return false;
        }
        // The current banner counts as a duplicate up to and including the exact cooldown age.
        return (((message == top.info) && ((Time.time - top.time) <= SystemMessageManager.GetInst().GetMsg_CD)) ? true : false);
    }

    /// <summary>
    /// Tween length shrinks as the backlog grows: above 20 queued it is 7, above 10 it is 10,
    /// otherwise 15; for example, 15 queued gives 10.
    /// </summary>
    private int GetDurationTopA()
    {
        if (this.messageTopManager == null)
        {
            return 15;
        }
        if (this.messageTopManager.getQueueCount() > 20)
        {
            return 7;
        }
        if (this.messageTopManager.getQueueCount() > 10)
        {
            return 10;
        }
        return 15;
    }

    /// <summary>
    /// Returns the first area whose pos matches.
    /// </summary>
    private SystemMessageWindowData.MessageAreaInfo GetAreaInfoByPos(int pos)
    {
        List<SystemMessageWindowData.MessageAreaInfo> messageAreaInfoList = this.data.messageAreaInfoList;
        for (int i = 0; i < messageAreaInfoList.Count; i++)
        {
            if (messageAreaInfoList[i].pos == pos)
            {
                return messageAreaInfoList[i];
            }
        }
        // An unknown position falls back to the first area; only an empty list gives null.
        if (this.data.messageAreaInfoList.Count > 0)
        {
            return this.data.messageAreaInfoList[0];
        }
        return null;
    }

    /// <summary>
    /// Reuses a free pooled object under the type's cache name; if none is free, it instantiates
    /// the area message template or the countdown number template.
    /// </summary>
    private GameObject GetCatcheItem(CacheMsgEnum type)
    {
        string cacheName = (type == CacheMsgEnum.Msg) ? this.m_sCacheMessageName : this.m_sCacheCountDownName;
        PoolItem item = GOPool.Instance.GetFreeItem(cacheName);
        GameObject obj2 = null;
        if (item != null)
        {
            obj2 = item.gb;
        }
        else
        {
            GameObject messageItem = (type == CacheMsgEnum.Msg) ? this.data.messageItem : this.data.topA.numUIMixTemplateObj;
            obj2 = UnityEngine.Object.Instantiate(messageItem) as GameObject;
        }
        return obj2;
    }

    /// <summary>
    /// Checks windows in a fixed order and the first one showing wins, so with the main and role
    /// windows both open the main window's zero offset is returned.
    /// </summary>
    public Vector3 GetNewMsgPos()
    {
        if (EquipWindowManager.GetInstance().IsShow)
        {
            return this.specialPos_EquipWindow;
        }
        if (MountWindowManager.GetInstance().IsShow)
        {
            return this.specialPos_MountWindow;
        }
        if (AnOtherFireManager.GetInstance().IsShow)
        {
            return this.specialPos_FireWindow;
        }
        if (NaJieWindowManager.GetInstance().IsShow)
        {
            return this.specialPos_NaJieWindow;
        }
        if (NBackPackWindowManager.GetInstance().IsShow)
        {
            return this.specialPos_PackageWindow;
        }
        if (SkillWindowManager.GetInstance().IsShow)
        {
            return this.specialPos_SkillWindow;
        }
        if (ChengHaoWindowManager.GetInstance().IsShow)
        {
            return this.specialPos_TitleWindow;
        }
        if (HongYanWindowManager.GetInstance().IsShow)
        {
            return this.specialPos_BeautyWindow;
        }
        if (DouHunWindowManager.GetInst().IsShow)
        {
            return this.specialPos_DouHunWindow;
        }
        if (DouYiWindowManager.GetInstance().IsShow)
        {
            return this.specialPos_WingsWindow;
        }
        if (MainWindowManager.GetInstance().IsShow)
        {
            return this.specialPos_MainWindow;
        }
        if (MelroLix.ARpg.Game.RoleInfoWindowManager.GetInst().IsShow)
        {
            return this.specialPos_RoleWindow;
        }
        return this.specialPos_MainWindow;
    }

    /// <summary>
    /// Entries from topAQueue always come before entries from topAQueue_User; each queue is first
    /// in, first out.
    /// </summary>
    public MessageTop GetTopMsg()
    {
        if (this.messageTopManager != null)
        {
            if (this.messageTopManager.topAQueue.Count > 0)
            {
                return this.messageTopManager.topAQueue.Dequeue();
            }
            if (this.messageTopManager.topAQueue_User.Count > 0)
            {
                return this.messageTopManager.topAQueue_User.Dequeue();
            }
        }
        return null;
    }

    public override void Init(Window dat)
    {
        this.data = dat as SystemMessageWindowData;
        base.hideChildren = this.data.hideChildren;
        // Copies the data's full-screen flag onto the manager.
        MelroLix.ARpg.Game.SystemMessageManager.GetInst().CanShowFullScreen = this.data.canShowWhenFullScreen;
        base.Init();
    }

    /// <summary>
    /// Keeps the banner hidden until a banner message arrives.
    /// </summary>
    public override void Open(bool byuser)
    {
        base.Open(byuser);
        this.ShowTopObj(false);
    }

    /// <summary>
    /// Resets the object with GOPool.ResetFlytip before returning it to the pool chosen by type.
    /// </summary>
    private void LastProc(GameObject go, CacheMsgEnum type)
    {
        GOPool.ResetFlytip(go);
        string cacheName = (type == CacheMsgEnum.Msg) ? this.m_sCacheMessageName : this.m_sCacheCountDownName;
        GOPool.Instance.RecycleItem(cacheName, go, false);
    }

    /// <summary>
    /// Fully visible for showTime, then fades over alphaTime, then is recycled and removed at
    /// index.
    /// </summary>
    private void MessageUpdate(SystemMessageWindowData.MessageInfo message, SystemMessageWindowData.MessageAreaInfo areaInfo, ref int index, float showedTime, bool bShowBg, bool bAlpha)
    {
        if (showedTime < (areaInfo.showTime + areaInfo.alphaTime))
        {
            // With showTime 3, alphaTime 2 and showedTime 4, num is 1, so a message with
            // background gets label alpha 0.75 and background alpha 0.5.
            float num = Mathf.Max(0f, showedTime - areaInfo.showTime);
            if (bShowBg)
            {
                // With a background, the label fades only to half while the background fades out
                // completely.
                if (bAlpha)
                {
                    message.label.alpha = 1f - ((num / areaInfo.alphaTime) * 0.5f);
                    message.background.alpha = 1f - (num / areaInfo.alphaTime);
                }
                else
                {
                    message.label.alpha = 1f;
                }
            }
            else if (bAlpha)
            {
                // Without a background, the background stays hidden and the label fades to fully
                // transparent.
                message.background.alpha = 0f;
                message.label.alpha = 1f - (num / areaInfo.alphaTime);
            }
            // The outline or shadow color follows the label alpha so it does not stay visible
            // after the text fades.
            if (message.label.effectStyle != UILabel.Effect.None)
            {
                Color effectColor = message.label.effectColor;
                effectColor.a = message.label.alpha;
                message.label.effectColor = effectColor;
            }
        }
        else
        {
            message.messageObj.transform.parent = null;
            this.LastProc(message.messageObj, CacheMsgEnum.Msg);
            areaInfo.messageList.RemoveAt(index);
        }
    }

    /// <summary>
    /// Handler for SystemMessageManager.OnAddMessage; the position byte decides where the trimmed
    /// text goes.
    /// </summary>
    private void OnAddMessage(string message, byte iPos, byte iChannel, string sTime, bool always = false)
    {
        Color white;
        Transform container;
        message = message.Trim();
        if (string.IsNullOrEmpty(message))
        {
            return;
        }
        // Positions 4 and 5 feed the banner; the text is also copied to chat when the channel is
        // between 1 and 254.
        if ((iPos == 4) || (iPos == 5))
        {
            this.DisposeTopAMessage(message, this.messageTopManager.topAQueue);
            if (iChannel != 0xff && iChannel > 0)
            {
                this.AddSystemChannelChat(message, iChannel);
            }
            return;
        }
        if (iPos == 13)
        {
            ScrollMessageWindowManager.GetInstance().Msg(message, null);
            return;
        }
        // Positions 11 and 12 are dropped without showing anything.
        if ((iPos == 0xb) || (iPos == 12))
        {
            return;
        }
        // Position 14 only goes to chat.
        if (iPos == 14)
        {
            if (iChannel != 0xff && iChannel > 0)
            {
                this.AddSystemChannelChat(message, iChannel);
            }
            return;
        }
        // Any other position goes to a message area, with the first area used when none matches.
        SystemMessageWindowData.MessageAreaInfo areaInfo = this.GetAreaInfoByPos(iPos);
        if (areaInfo != null)
        {
            white = areaInfo.messageColor;
            container = areaInfo.container;
            if ((this.data != null) && (this.data.messageItem != null))
            {
                GameObject obj1 = this.GetCatcheItem(CacheMsgEnum.Msg);
                if (obj1 != null)
                {
                    obj1.SetActive(true);
                    // The object is named after its position, for example "2_MessgaeItem".
                    obj1.name = string.Format("{0}{1}", iPos.ToString(), "_MessgaeItem");
                    Transform transform = obj1.transform;
                    transform.parent = container;
                    transform.localPosition = this.specialPos_MainWindow;
                    transform.localEulerAngles = Vector3.zero;
                    transform.localScale = Vector3.one;
                    UILabel label = NGUITools.FindInChildren<UILabel>(obj1)[0];
                    if (label != null)
                    {
                        label.color = white;
                        label.transform.localPosition = new Vector3(15f, 0f, -1f);
                        label.text = message;
                    }
                    UISprite ground = NGUITools.FindInChildren<UISprite>(obj1)[0];
                    if (ground != null)
                    {
                        UISpriteObject component = ground.GetComponent<UISpriteObject>();
                        Vector3 zero = Vector3.zero;
                        ground.cachedTransform.localPosition = zero;
                        // The background is sized to the label plus the area's messageBoder, then
                        // grown by 50 and 10.
                        ground.width = (int) (label.width + areaInfo.messageBoder.x);
                        ground.height = (int) (label.height + areaInfo.messageBoder.y);
                        SystemMessageWindowData.MessageInfo item = new SystemMessageWindowData.MessageInfo();
                        item.messageObj = obj1;
                        item.label = label;
                        item.background = ground;
                        item.mustDelte = false;
                        // startTime -1 marks an always message; UpdateMessageArea then keeps it
                        // opaque and never expires it by time.
                        if (always)
                        {
                            item.startTime = -1f;
                        }
                        else
                        {
                            item.startTime = Time.realtimeSinceStartup;
                        }
                        item.background.cachedTransform.localPosition = Vector3.zero;
                        item.background.width += 50;
                        item.background.height += 10;
                        // Repeats the sizing for when UISpriteObject fires its callback later;
                        // without that component it runs at once.
                        System.Action action1 = delegate {
                            ground.width = (int) (label.width + areaInfo.messageBoder.x);
                            ground.height = (int) (label.height + areaInfo.messageBoder.y);
                            ground.width += 50;
                            ground.height += 10;
                        };
                        if (component != null)
                        {
                            component.AddCallBack(action1);
                        }
                        else
                        {
                            action1();
                        }
                        areaInfo.messageList.Add(item);
                        // Marks the oldest messages beyond maxCount for removal on the next tick;
                        // with maxCount 3 and 5 messages after the add, the first 2 are marked.
                        int num = areaInfo.messageList.Count - areaInfo.maxCount;
                        for (int i = 0; i < num; i++)
                        {
                            areaInfo.messageList[i].mustDelte = true;
                        }
                        // Moves every earlier message up by the background's local y scale,
                        // rounded up, so the newest stays at the base position.
                        int num3 = Mathf.CeilToInt(ground.cachedTransform.localScale.y);
                        for (int j = 0; j < (areaInfo.messageList.Count - 1); j++)
                        {
                            Transform transform2 = areaInfo.messageList[j].messageObj.transform;
                            Vector3 localPosition = transform2.localPosition;
                            localPosition.y += num3;
                            transform2.localPosition = localPosition;
                        }
                        // An area that may not show still receives the message, but its container
                        // is deactivated.
                        if (!areaInfo.canShow && (areaInfo.container != null))
                        {
                            areaInfo.container.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Attaches OnAddMessage to the manager's static event; SystemMessageManager.Close removes all
    /// handlers again.
    /// </summary>
    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
        SystemMessageManager.OnAddMessage += new SystemMessageManager.UpdateMessage(this.OnAddMessage);
    }

    public void ShowAndHide(bool activity)
    {
        MelroLix.ARpg.Game.SystemMessageManager.GetInst().ShowAndHide(activity);
    }

    /// <summary>
    /// Ignored while a countdown is running.
    /// </summary>
    public void ShowNumCountDown(int startNum)
    {
        if (!this.startCountDownNumFlag && (this.countDownNumObj == null))
        {
            if (this.data == null)
            {
                return;
            }
            this.startNum = startNum;
            this.startCountDownNumFlag = true;
            this.startCountDownTime = TTools.GetGameSystemTime();
            this.countDownNumObj = this.GetCatcheItem(CacheMsgEnum.CountDown);
            UIMix component = this.countDownNumObj.GetComponent<UIMix>();
            if (component != null)
            {
                component.SetZhanLi(startNum.ToString());
            }
            // The counter shares the banner background's parent and sits 150 below its origin.
            this.countDownNumObj.transform.parent = this.data.topA.bgObj.transform.parent;
            this.countDownNumObj.transform.localScale = Vector3.one;
            this.countDownNumObj.transform.localPosition = new Vector3(0f, -150f, 0f);
        }
    }

    private void ShowTopObj(bool activity)
    {
        if ((this.data != null) && (this.data.topA != null))
        {
            if (this.data.topA.bgObj != null)
            {
                this.data.topA.bgObj.SetActive(activity);
            }
        }
    }

    /// <summary>
    /// Runs every tick: removes items marked for deletion, holds always messages opaque, and fades
    /// the rest by age.
    /// </summary>
    private void UpdateMessageArea()
    {
        List<SystemMessageWindowData.MessageAreaInfo> messageAreaInfoList = this.data.messageAreaInfoList;
        for (int i = 0; i < messageAreaInfoList.Count; i++)
        {
            SystemMessageWindowData.MessageAreaInfo areaInfo = messageAreaInfoList[i];
            float realtimeSinceStartup = Time.realtimeSinceStartup;
            int index = 0;
            while (index < areaInfo.messageList.Count)
            {
                SystemMessageWindowData.MessageInfo message = areaInfo.messageList[index];
                // Removal without advancing index, so the item that slides into this slot is
                // checked next.
                if (message.mustDelte)
                {
                    message.messageObj.transform.parent = null;
                    this.LastProc(message.messageObj, CacheMsgEnum.Msg);
                    areaInfo.messageList.RemoveAt(index);
                }
                else
                {
                    float showedTime = realtimeSinceStartup - message.startTime;
                    // Only an always message with startTime -1 passes this test, since showedTime
                    // is then realtimeSinceStartup plus 1.
                    if (showedTime > realtimeSinceStartup)
                    {
                        message.label.alpha = 1f;
                        message.background.alpha = message.label.alpha;
                    }
                    else
                    {
                        // Areas 2 and 8 fade a visible background with the label; all other areas
                        // hide the background.
                        switch (areaInfo.pos)
                        {
                            case 2:
                            case 8:
                                this.MessageUpdate(message, areaInfo, ref index, showedTime, true, true);
                                break;

                            default:
                                this.MessageUpdate(message, areaInfo, ref index, showedTime, false, true);
                                break;
                        }
                    }
                    index++;
                }
            }
        }
    }

    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
        // Drops the current banner record once it is older than the cooldown, so the same text can
        // be queued again.
        if ((this.messageTopManager.curMessageTop != null) && ((Time.time - this.messageTopManager.curMessageTop.time) > MelroLix.ARpg.Game.SystemMessageManager.GetInst().GetMsg_CD))
        {
            this.messageTopManager.curMessageTop = null;
        }
        this.UpdateMessageArea();
        this.CheckCountDwonNum();
    }

    /// <summary>
    /// Chains itself: each tween's finish callback calls UpdateTopA again, playing queued texts one
    /// by one until both queues are empty or ShowMessage is false.
    /// </summary>
    public void UpdateTopA()
    {
        if ((this.messageTopManager.getQueueCount() <= 0) || !this.ShowMessage)
        {
            this.ShowTopObj(false);
            this.TopPlaying = false;
        }
        else
        {
            this.TopPlaying = true;
            this.ShowTopObj(true);
            this.messageTopManager.curMessageTop = this.GetTopMsg();
            this.data.topA.text.text = this.messageTopManager.curMessageTop.info;
            float x = NGUIMath.CalculateRelativeWidgetBounds(this.data.topA.text.transform).size.x;
            // The end point accounts for the text width, so a 400-wide text ends at -685 and
            // leaves the view completely.
            float endX = -x + this.endX;
            TweenPosition.Begin(this.data.topA.text.gameObject, (float) this.GetDurationTopA(), new Vector3(this.beginX, this.data.topA.text.gameObject.transform.localPosition.y, this.data.topA.text.gameObject.transform.localPosition.z), new Vector3(endX, this.data.topA.text.gameObject.transform.localPosition.y, this.data.topA.text.gameObject.transform.localPosition.z), new UITweener.CallBack(this.UpdateTopA));
        }
    }

    /// <summary>
    /// Selects both the pool name and the template used for a pooled object.
    /// </summary>
    private enum CacheMsgEnum
    {
        Msg,
        CountDown
    }

    /// <summary>
    /// One banner entry; time is the Time.time at which it was queued and is used for the cooldown
    /// checks.
    /// </summary>
    public class MessageTop
    {
        public string info;
        public int endPosX;
        public float time;
    }

    public class MessageTopManager
    {
        public SystemMessageWindow.MessageTop curMessageTop;
        public Queue<SystemMessageWindow.MessageTop> topAQueue = new Queue<SystemMessageWindow.MessageTop>();
        public Queue<SystemMessageWindow.MessageTop> topAQueue_User = new Queue<SystemMessageWindow.MessageTop>();

        /// <summary>
        /// Total waiting across both banner queues; GetDurationTopA uses it to set the scroll
        /// speed.
        /// </summary>
        public int getQueueCount()
        {
            int num = 0;
            if (this.topAQueue != null)
            {
                num += this.topAQueue.Count;
            }
            if (this.topAQueue_User != null)
            {
                num += this.topAQueue_User.Count;
            }
            return num;
        }
    }
}
