/*
 * Runs the feedback panel's lifecycle and its one outgoing message. GetInstance lazily makes a
 * single manager stored on UIManager. LoadResObjOk binds the prefab data, builds a KefuWindow and
 * calls its Init and then VInit. SendPlayersIdea sends the text and closes the panel through
 * Close, which cleans and drops the window.
 */
using MelroLix.ARpg.Net;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    public class KefuWindowManager : BaseUIWindowManager
    {
        private KefuWindow window;
        private KefuWindowData data;

        /// <summary>
        /// 获取单例
        /// </summary>
        /// <returns></returns>
        public static KefuWindowManager GetInstance()
        {
            if (UIManager.kefuWindowManager == null)
            {
                UIManager.kefuWindowManager = new KefuWindowManager();
                UIManager.kefuWindowManager.VInit();
            }
            return UIManager.kefuWindowManager;
        }

        /// <summary>
        /// 循环
        /// </summary>
        /// <param name="deltaTime"></param>
        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);

        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/KefuWindow";
            nUIdepth = 1;
            WindowType = UIWindowType.KE_FU;
        }
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
        }
        /// <summary>
        /// 打开界面
        /// </summary>
        /// <param name="openCallBack"></param>
        /// <param name="parameter"></param>
        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack,object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter,info);

        }

        /// <summary>
        /// 关闭界面
        /// </summary>

        public override void Close()
        {
            base.Close();

            // base.Close runs first; the window is then cleaned and released so the next load
            // builds a new one.
            if (window != null)
            {
                window.Clean();
                window = null;
            }

            data = null;
        }

        /// <summary>
        /// 界面资源加载完成
        /// </summary>
        /// <param name="path"></param>
        /// <param name="obj"></param>
        /// <param name="parameter"></param>
        /// <param name="isPoolRes"></param>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter,isPoolRes);
            
            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<KefuWindowData>(m_aObj);

                tm = data;

                window = new KefuWindow();
                window.Init(data);
                window.data = data;
                // VInit must follow Init, because it registers the button listeners through data;
                // Init alone wires nothing.
                window.VInit();
            }

            // This runs even when loading gave no object, so the open callback still fires.
            OnOpenCallBack();
        }

        public void SendPlayersIdea(string str_message)
        {
            RequestCommand request = new RequestCommand();
            // The request is command 100000 followed by the message text.
            request.add(100000);
            request.add(str_message);
            Net.VSendMessage(request);

            // Success is reported right after sending, not on a server reply; the panel is then
            // hidden and the manager closed.
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("您的建议发送成功！"));
            data.kefu_btn.kefu_panel.SetActive(false);
            GetInstance().Close();

        }
    }
}
