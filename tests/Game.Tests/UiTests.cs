using System;
using System.IO;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The window framework: managers open their views from src/Assets/Resources through
    /// UIWindowContorl, bind them with UIObject.AddAndCreateConnection, hide the others under a
    /// full-screen window, and take clicks through UIEventListener.
    /// </summary>
    public class UiTests
    {
        /// <summary>
        /// A fresh scene with the UI root, the package's resource config read (the views it lists
        /// load from Resources), and no window left open by another test (nor one still waiting
        /// for the frame window's close, as a framed window whose view is missing does).
        /// </summary>
        internal static void StartUi()
        {
            UIWindowContorl.GetInstance().UnLoadAllWindow();
            DiKuangWindowManager.GetInstance().OnClickClose(true, null);
            Runtime.Reset();
            Runtime.PersistentDataPath = Path.Combine(Path.GetTempPath(), "uiact_" + Guid.NewGuid().ToString("N"));
            TableManager.TableInitLocalConfig(((TextAsset)Resources.Load("resconfig", typeof(TextAsset))).text);
            UIWindowContorl.GetInstance().Init();
        }

        /// <summary>
        /// Frames as Main and GameThread run them.
        /// </summary>
        internal static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Runtime.Frame();
                ZLib.Tick.Update();
                ZLib.Tick.LateUpdate();
                UIWindowContorl.GetInstance().VTick(Runtime.DeltaTime);
                CommandManager.GetIns().VTick(2000);
            }
        }

        [Fact]
        public void LoginWindowOpensBoundAndItsRegisterButtonShowsAMessage()
        {
            StartUi();
            LoginWindowManager login = LoginWindowManager.GetInstance();
            login.Open();
            Frames(2);

            Assert.True(login.LoadOver);
            Assert.Contains(login, UIWindowContorl.GetInstance().m_ltWindowManager);
            Assert.Same(UIWindowContorl.GetInstance().UiCamera.transform, login.AObj.transform.parent);
            LoginWindowData data = login.AObj.GetComponent<LoginWindowData>();
            Assert.Same(login.AObj.transform.Find("LoginPage/regBtn").gameObject, data.regBtn);
            Assert.Same(login.AObj.transform.Find("LoginPage/nameInput").GetComponent<UILabel>(), data.nameInput);

            data.regBtn.SendMessage("OnClick");
            Frames(2);
            Assert.True(SystemMessageManager.GetInst().LoadOver);
            Assert.Contains(StringUtil.GetText("注册功能尚未开放"), Runtime.Dump());

            login.Close();
            Frames(1);
            Assert.DoesNotContain(login, UIWindowContorl.GetInstance().m_ltWindowManager);
            Assert.DoesNotContain("EnterWindow", Runtime.Dump());
        }

        [Fact]
        public void FullScreenWindowHidesTheOthersUntilItsButtonClosesIt()
        {
            StartUi();
            LoginWindowManager login = LoginWindowManager.GetInstance();
            login.Open();
            Frames(2);
            JiangLiWindowManager hub = JiangLiWindowManager.GetInstance();
            hub.Open();
            Frames(2);

            Assert.True(hub.LoadOver);
            Assert.Contains(hub, UIWindowContorl.GetInstance().m_ltWindowManager);
            Assert.True(UIWindowContorl.GetInstance().IsFullScreenOpened);
            Assert.False(login.AObj.activeSelf);
            // The wait window may show over a full-screen one.
            Assert.True(WaitWindowManager.GetInstance().AObj.activeSelf);

            GameObject vault = hub.AObj.transform.Find("vaultObj").gameObject;
            vault.SendMessage("OnClick");
            Frames(1);
            Assert.False(hub.IsOpen);
            Assert.DoesNotContain(hub, UIWindowContorl.GetInstance().m_ltWindowManager);
            Assert.True(login.AObj.activeSelf);
            Assert.True(login.IsShow);

            // Opened again, it loads and hides the others again.
            hub.Open();
            Frames(1);
            Assert.True(hub.LoadOver);
            Assert.False(login.AObj.activeSelf);
        }

        [Fact]
        public void WindowWhoseViewIsMissingIsDroppedAndHidesNothing()
        {
            StartUi();
            LoginWindowManager login = LoginWindowManager.GetInstance();
            login.Open();
            Frames(2);

            // A full-screen window whose view does not ship.
            NoViewWindow fire = new NoViewWindow();
            fire.VInit();
            fire.Open();
            Frames(2);
            Assert.DoesNotContain(fire, UIWindowContorl.GetInstance().m_ltWindowManager);
            Assert.False(fire.LoadOver);
            Assert.False(UIWindowContorl.GetInstance().IsFullScreenOpened);
            Assert.True(login.AObj.activeSelf);
        }

        /// <summary>A full-screen window as the project's managers make one, whose view is not there.</summary>
        private sealed class NoViewWindow : BaseUIWindowManager
        {
            public override void VInit()
            {
                base.VInit();
                strWindowName = "UI/NoSuchWindow";
                FullScreen = true;
            }
        }
    }
}
