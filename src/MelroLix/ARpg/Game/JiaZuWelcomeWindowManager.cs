/*
 * A singleton shows the family welcome window. Open(qq, yy, name) stores the three strings, then
 * starts the normal open. When the prefab has loaded, LoadResObjOk writes the strings into the
 * labels and wires the button. The labels are filled once per load, so later changes show only
 * after the window is reopened. Close drops the data component.
 */
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Welcomes the player into a family: the family's name, QQ and YY, and a button that goes on
    /// to the family window.
    /// </summary>
    public class JiaZuWelcomeWindowManager : BaseUIWindowManager
    {
        private static JiaZuWelcomeWindowManager instance;
        private JiaZuWelcomeWindowData data;
        private string qq;
        private string yy;
        private string jiaZuName;

        public static JiaZuWelcomeWindowManager GetInstance()
        {
            if (instance == null)
            {
                instance = new JiaZuWelcomeWindowManager();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/JiazuWelcomeWindow";
        }

        public void Open(string qq, string yy, string jiaZuName)
        {
            this.qq = qq;
            this.yy = yy;
            this.jiaZuName = jiaZuName;
            // The strings must be stored before this call, because LoadResObjOk reads them once
            // loading finishes.
            Open();
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<JiaZuWelcomeWindowData>(m_aObj);
                tm = data;
                data.welcomeWordLbl.text = StringUtil.GetText("欢迎加入{0}", jiaZuName);
                // The bracketed prefix is an NGUI colour tag placed in front of the label text.
                data.jiaZuQQLbl.text = string.Format("[b0f5ff]{0}", qq);
                data.jiaZuYYLbl.text = string.Format("[b0f5ff]{0}", yy);
                // The button closes this window first and then opens the family window.
                UIEventListener.Get(data.welcomeBtnObj).onClick = delegate(GameObject go)
                {
                    Close();
                    JiaZuWindowManager.GetInstance().Open();
                };
            }
            OnOpenCallBack();
        }

        public override void Close()
        {
            base.Close();
            data = null;
        }
    }
}
