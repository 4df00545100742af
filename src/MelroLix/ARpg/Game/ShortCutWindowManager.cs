/*
 * Manages the single shortcut-switch panel held on UIManager, created and configured by
 * GetInstance and VInit with depth 21. When the resource loads, LoadResObjOk places the root
 * object, attaches a ShortCutWindowData component, links it when a UIObject exists, and then
 * initializes and registers a ShortCutWindow with it. Close undoes that setup and also closes
 * LockSceneWindowManager's window.
 */
using System;
using MelroLix;

namespace MelroLix.ARpg.Game
{
	public class ShortCutWindowManager : BaseUIWindowManager
	{
       
		private ShortCutWindow m_aShortCutWindow;
        private ShortCutWindowData data;

		public static ShortCutWindowManager GetInstance()
		{
			if (UIManager.shortCutWindowManager == null)
			{
                UIManager.shortCutWindowManager = new ShortCutWindowManager();
                UIManager.shortCutWindowManager.VInit();
			}
            return UIManager.shortCutWindowManager;
		}

		public override void VInit()
		{
			base.VInit();

            strWindowName = "UI/KuaijieqiehuanWindow";
            nUIdepth = 21;
            CanShowFullScreen = true;  
            WindowType = UIWindowType.SHORT_CUT; 
		}

		protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
		{
			base.LoadResObjOk(path, obj, parameter,isPoolRes);
			if (m_aObj != null)
			{
                // The root's local position is set to this fixed offset before the window object
                // is built.
                m_aObj.transform.localPosition = new UnityEngine.Vector3(-160000, -32000, -1600);
				m_aShortCutWindow = new ShortCutWindow();
				UIObject uiObj = m_aObj.GetComponent<UIObject>();
				data = m_aObj.AddComponent<ShortCutWindowData>();
                tm = data; 
                // A missing UIObject skips only the connection step; Init and registration still
                // run with the data component.
                if (uiObj != null)
                {
                    uiObj.CreateConnection(data);
                }
				
				m_aShortCutWindow.Init(data);
				AddWindowToList(m_aShortCutWindow);
			}
		}

		/// <summary>
		/// 关闭快捷切换界面
		/// </summary>
		public override void Close()
		{
			if (m_aShortCutWindow != null)
			{	
				RemoveWindowFromList(m_aShortCutWindow); 
							
				m_aShortCutWindow.Clean();
				m_aShortCutWindow = null;
			}
            base.Close();
            data = null;
            // Called on every Close without checking first, unlike
            // ShortCutArrowWindowManager.Close, which tests IsOpen.
            LockSceneWindowManager.GetInstance().Close();
		}
	}
}
