/*
 * Takes every system message request and either hands it to the live window or opens the window
 * first and replays it. The many Msg overloads turn tip ids, table text and style enums into one
 * AddMessage call with a position byte, channel, time text and always flag. AddMessage pushes text
 * straight through the static OnAddMessage event when a window has subscribed to it. Otherwise it
 * packs the message into SystemMessageCacheData and routes it through Open or SetOpenCallBack, so
 * that OpenAddMessage can send it again once loading is done. Close clears that event, so the
 * window must subscribe again before messages flow directly.
 */
namespace MelroLix.ARpg.Game
{
    using System;
    using System.Collections.Generic;
    using MelroLix.ARpg.GameInfo;
    using MelroLix.ARpg.GameInfo.Table;
    using MelroLix.ARpg.Net;

    public class SystemMessageManager : BaseUIWindowManager
    {
        /// <summary>
        /// Where a message shows (the pos of Msg): a notice goes to the top banner.
        /// </summary>
        public enum MsgChannel
        {
            Notice = 4,
        }

        /// <summary>
        /// How a tip shows: ALERTING_NORMAL is the default placement of plain notices (pos 1).
        /// </summary>
        public enum MsgShowStyleType
        {
            ALERTING_NORMAL = 1,
        }

        /// <summary>
        /// Dedup window in seconds, read through GetMsg_CD; SystemMessageWindow compares it against
        /// Time.time differences to drop repeated banner text.
        /// </summary>
        private int m_iMsg_CD = 7;
        /// <summary>
        /// Static, so it is shared by all instances; SystemMessageWindow adds its handler in
        /// AddListenerEvent, and Close sets it back to null.
        /// </summary>
        public static UpdateMessage OnAddMessage;
        private SystemMessageWindowData data;
        /// <summary>
        /// When set, Open does nothing, so messages that need the window opened first are not
        /// shown.
        /// </summary>
        public bool isGmHide;
        private SystemMessageWindow window;

        /// <summary>
        /// If a handler is attached, the text goes out at once. If not and cacheData is set, the
        /// message rides along as the open callback parameter. If not and the window is closed, it
        /// opens with the message. If the window is open but no handler is attached and cacheData
        /// is false, nothing happens.
        /// </summary>
        public void AddMessage(string message, byte iPos, byte iChannel, string sTime, bool always = false, bool cacheData = false)
        {
            if (string.IsNullOrEmpty(message))
            {
                return;
            }
            if (OnAddMessage != null)
            {
                SpiritInfo data = PlayerGameInfo.GetInst().Data;
                // When the player's YiHuoFuse flag is 1, any text containing "vip" in any letter
                // case, or the localized text looked up here, is replaced as a whole by another
                // fixed localized text.
                if ((data != null) && (data.YiHuoFuse == 1))
                {
                    string str2 = message.ToLower();
                    if (str2.Contains("vip") || str2.Contains(StringUtil.GetText("贵族")))
                    {
                        message = StringUtil.GetText("【您的操作次数已到达上限】");
                    }
                }
                OnAddMessage(message, iPos, iChannel, sTime, always);
            }
            else if (cacheData)
            {
                SystemMessageCacheData parameter = new SystemMessageCacheData(message, iPos, iChannel, sTime, always);
                if (!base.IsOpen)
                {
                    this.Open(new BaseUIWindowManager.CallBackDelegate(this.OpenAddMessage), parameter, null);
                }
                else
                {
                    // The window is already open but has no handler yet, so the message is
                    // attached as the callback for when opening completes.
                    base.SetOpenCallBack(new BaseUIWindowManager.CallBackDelegate(this.OpenAddMessage), parameter);
                }
            }
            else if (!base.IsOpen)
            {
                SystemMessageCacheData data3 = new SystemMessageCacheData(message, iPos, iChannel, sTime, always);
                this.Open(new BaseUIWindowManager.CallBackDelegate(this.OpenAddMessage), data3, null);
            }
        }

        /// <summary>
        /// ClearMessage must run before the window reference is dropped, because it works through
        /// this.window.
        /// </summary>
        public override void Close()
        {
            OnAddMessage = null;
            this.ClearMessage();
            base.Close();
            base.RemoveWindowFromList(this.window);
            if (this.window != null)
            {
                this.window.Clean();
                this.window = null;
            }
            this.data = null;
        }

        public void ClearMessage()
        {
            if (this.window != null)
            {
                this.window.ClearMessage();
            }
        }

        public SystemMessageWindow GetWindow()
        {
            if (this.window == null)
            {
                return null;
            }
            return this.window;
        }

        /// <summary>
        /// Creates the shared instance on first use, keeps it in UIManager.systemMessageManager,
        /// and runs VInit only that one time.
        /// </summary>
        public static SystemMessageManager GetInst()
        {
            if (UIManager.systemMessageManager == null)
            {
                UIManager.systemMessageManager = new SystemMessageManager();
                UIManager.systemMessageManager.VInit();
            }
            return UIManager.systemMessageManager;
        }

        public int GetMsg_CD
        {
            get
            {
                return this.m_iMsg_CD;
            }
        }

        /// <summary>
        /// Binds SystemMessageWindowData to the loaded object, and builds and registers the window
        /// only on the first successful load. OnOpenCallBack runs even when obj is null.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (obj != null)
            {
                this.data = UIObject.AddAndCreateConnection<SystemMessageWindowData>(base.m_aObj, null);
                base.tm = this.data;
                if (this.window == null)
                {
                    this.window = new SystemMessageWindow();
                    this.window.Init(this.data);
                    base.AddWindowToList(this.window);
                }
            }
            base.OnOpenCallBack();
        }

        /// <summary>
        /// Plain text always goes to pos 1 on channel 0 with no time text; empty text is dropped.
        /// </summary>
        public void Msg(string str, bool always = false, bool cacheData = false)
        {
            if (!string.IsNullOrEmpty(str))
            {
                this.AddMessage(str, 1, 0, string.Empty, always, cacheData);
            }
        }

        public void Msg(int tipId)
        {
            this.Msg(TableManager.GetTipMsg(tipId), false, false);
        }

        public void Msg(string str, byte pos)
        {
            this.AddMessage(str, pos, 0, string.Empty, false, false);
        }

        public void Msg_CreatePlayerSendErorr(string str, byte pos)
        {
            this.AddMessage(str, pos, 0, string.Empty, false, false);
        }

        public void Msg(int tipId, byte pos)
        {
            this.Msg(TableManager.GetTipMsg(tipId), pos);
        }

        /// <summary>
        /// The enum value becomes the position byte, so ALERTING_NORMAL sends the tip to pos 1.
        /// </summary>
        public void Msg(int tipId, MsgShowStyleType style)
        {
            this.Msg(tipId, (byte)style);
        }

        public void Msg(int tipId, string replaceItem)
        {
            this.Msg(TableManager.GetTipMsg(tipId, replaceItem), false, false);
        }

        public void Msg(int tipId, string replaceItem, byte pos)
        {
            this.Msg(TableManager.GetTipMsg(tipId, replaceItem), pos);
        }

        public void Msg(int tipId, string replaceItem1, string replaceItem2)
        {
            this.Msg(TableManager.GetTipMsg(tipId, replaceItem1, replaceItem2), false, false);
        }

        public void Msg(int tipId, string replaceItem1, string replaceItem2, byte pos)
        {
            this.Msg(TableManager.GetTipMsg(tipId, replaceItem1, replaceItem2), pos);
        }

        public void Msg(int tipId, Dictionary<string, string> replaces)
        {
            this.Msg(TableManager.GetTipMsg(tipId, replaces), false, false);
        }

        public void Msg(int tipId, Dictionary<string, string> replaces, byte pos)
        {
            this.Msg(TableManager.GetTipMsg(tipId, replaces), pos);
        }

        public void Msg(byte iPos, byte iChannel, int iError, string sTime, string msg)
        {
            this.AddMessage(msg, iPos, iChannel, sTime, false, false);
        }

        public void Msg(byte pos, byte channel, string msg)
        {
            this.AddMessage(msg, pos, channel, string.Empty, false, false);
        }

        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            if (!this.isGmHide)
            {
                base.Open(openCallBack, parameter, info);
            }
        }

        /// <summary>
        /// Replays the cached message through AddMessage with cacheData false, so a second pass
        /// does not re-attach it as an open callback.
        /// </summary>
        private void OpenAddMessage(object parameter)
        {
            if (parameter != null)
            {
                SystemMessageCacheData data = (SystemMessageCacheData) parameter;
                if (data != null)
                {
                    this.AddMessage(data.message, data.iPos, data.iChannel, data.sTime, data.always, false);
                }
                data = null;
            }
        }

        /// <summary>
        /// Does not draw anything itself: it builds a command 12013 tip response (pos 1, channel 0,
        /// one message) and queues it with NetWorkMessageResp.AddCommandSys.
        /// </summary>
        public void SendMsgToScreen(string str)
        {
            OnTipMessageBack_12013 back_ = new OnTipMessageBack_12013();
            back_.cmd = 12013;
            back_.iPos = 1;
            back_.iChannel = 0;
            back_.iError = -10000001;
            back_.iMessageCount = 1;
            back_.vMessageList.Add(str);
            NetWorkMessageResp.AddCommandSys(back_);
        }

        public override void VInit()
        {
            base.VInit();
            this.strWindowName = "UI/SystemMessageWindow";
            // Depth 4000.
            this.nUIdepth = 0xfa0;
            base.WindowType = UIWindowType.SYSTEM_MESSAGE;
        }

        /// <summary>
        /// Signature matches SystemMessageWindow.OnAddMessage, which is the handler attached to
        /// OnAddMessage.
        /// </summary>
        public delegate void UpdateMessage(string message, byte iPos, byte iChannel, string sTime, bool always = false);
    }
}
