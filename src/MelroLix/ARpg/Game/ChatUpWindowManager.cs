/*
 * Manages the chat bubble layer. GetInst lazily creates one shared manager, LoadResObjOk builds a
 * ChatUpWindow on layer 19, and SCList holds every live bubble. Chat messages come in through
 * AddQiPao and SaySomthing, and calls made before the window has loaded are stored as
 * SaySomthingInfo for the open callback. Bubbles are removed per pawn by the
 * eCmdType_ChatPawRemove command or by actor id, and Close destroys all of them before releasing
 * the window.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Lib;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    public class ChatUpWindowManager : BaseUIWindowManager
    {
        private ChatUpWindow window;
        private ChatUpWindowData data;

        /// <summary>
        /// Shared with ChatUpWindow, which adds entries in Add and reads them every tick.
        /// </summary>
        public List<SayDep> SCList = new List<SayDep>();

        public static ChatUpWindowManager GetInst()
        {
            if (UIManager.chatUpWindowManager == null)
            {
                UIManager.chatUpWindowManager = new ChatUpWindowManager();
                UIManager.chatUpWindowManager.VInit();
            }

            return UIManager.chatUpWindowManager;
        }
        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/ChatUpWindow";
            nUIdepth = 0;
            FullScreen = false;
            CanShowFullScreen = false;
            disPoseAllUI = false;
            WindowType = UIWindowType.CHAT_UP;
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            // Removal commands carry the pawn whose bubbles are destroyed through Remove.
            CommandManager.GetIns().VAddListener(RemoveQiPao, (int)CommandType.eCmdType_ChatPawRemove);
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(RemoveQiPao, (int)CommandType.eCmdType_ChatPawRemove);
        }

        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (obj != null)
            {
                NGUITools.SetLayer(m_aObj, 19);
                window = new ChatUpWindow();
                data = UIObject.AddAndCreateConnection<ChatUpWindowData>(m_aObj);
                window.Init(data);
                tm = data;
                AddWindowToList(window);
            }
            // Runs whether or not obj loaded; SetSaySomthingInfoColor checks the window for null
            // in that case.
            OnOpenCallBack();
        }
        private void RemoveQiPao(IEngineCommandDataPtr cmd)
        {
            RemoveQPControl cmd_done = (RemoveQPControl)cmd;
            Remove(cmd_done.p);
        }

        /// <summary>
        /// Destroys at most one bubble, the first whose pawn's ActorId matches; entries with a null
        /// control are skipped and stay in the list.
        /// </summary>
        public void RemoveQiPao(int targetActorId)
        {
            for (int i = 0; i < SCList.Count; i++)
            {
                var item = SCList[i];
                if (item != null && item.p != null && item.sc.control != null)
                {
                    if (item.p.ActorId == targetActorId)
                    {
                        // Detaching first takes it out of Anchor/Offset at once, since Destroy
                        // only takes effect at the end of the frame.
                        item.sc.control.transform.parent = null;
                        UnityEngine.Object.Destroy(item.sc.control);
                        SCList.RemoveAt(i);
                        return;
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }

        public void AddQiPao(ChatInfo info, Color color, string content)
        {
            if (info == null || string.IsNullOrEmpty(content))
            {
                return;
            }

            // Messages from channels 7, 2 and 100 never get a bubble.
            if (info.mChannelId == 7 || info.mChannelId == 2
                || info.mChannelId == 100)
            {
                return;
            }

            Pawn p1 = (Pawn)ActorsManager.Instance.GetActorById(info.mSenderId);
            if (p1 != null)
            {
                // Passes type 1, a time of 10 and white; the color argument is not used here.
                SaySomthing(p1, 1, content, 10, Color.white);
            }
        }

        #region 泡泡逻辑修正
        public void SaySomthing(Pawn p, int saytype, string val, int time, Color color)
        {
            // Before the prefab has loaded, the call is stored with SetOpenCallBack so that
            // SetSaySomthingInfoColor can deliver it once loading finishes.
            if (!LoadOver)
            {
                SaySomthingInfo info1 = new SaySomthingInfo(p, saytype, val, time, color);
                SetOpenCallBack(SetSaySomthingInfoColor, info1);
            }
            else
            {
                window.SaySomthing(p, saytype, val, time, color);
            }
        }

        private void SetSaySomthingInfoRGBA(object parameter)
        {

        }

        private void SetSaySomthingInfoColor(object parameter)
        {
            SaySomthingInfo info = (SaySomthingInfo)parameter;

            if (window != null && info != null)
            {
                window.SaySomthing(info.p, info.saytype, info.val, info.time, info.color);
            }
        }
        #endregion

        public void Remove(Pawn p)
        {
            for (int i = 0; i < SCList.Count; i++)
            {
                SayDep item = SCList[i];
                if (item.p == p)
                {
                    // DestroyImmediate removes the bubble object at once, not at the end of the
                    // frame.
                    UnityEngine.Object.DestroyImmediate(item.sc.control);
                    SCList.Remove(item);
                }
            }
        }

        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        public override void Close()
        {
            base.Close();
            for (int i = 0; i < SCList.Count; i++)
            {
                SayDep item = SCList[i];
                UnityEngine.Object.DestroyImmediate(item.sc.control);
                SCList.Remove(item);
                // Stepping i back after each Remove keeps the index on the next entry, so every
                // bubble is destroyed.
                i--;
            }


            // The window is dropped from the window list before it is cleaned and released.
            RemoveWindowFromList(window);
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            data = null;
        }
    }

    /// <summary>
    /// Carries a deferred SaySomthing call. The Color constructor leaves r, g, b and a at zero, and
    /// the RGBA constructor leaves color at its default.
    /// </summary>
    public class SaySomthingInfo
    {
        public Pawn p;
        public int saytype;
        public string val;
        public int time;
        public int r, g, b, a;
        public Color color;

        public SaySomthingInfo(Pawn p, int saytype, string val, int time, int r, int g, int b, int a)
        {
            this.p = p;
            this.saytype = saytype;
            this.val = val;
            this.time = time;
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
        /// <summary>
        /// 不修改传入颜色
        /// </summary>
        public SaySomthingInfo(Pawn p, int saytype, string val, int time, Color color)
        {
            this.p = p;
            this.saytype = saytype;
            this.val = val;
            this.time = time;
            this.color = color;
        }
    }
}
