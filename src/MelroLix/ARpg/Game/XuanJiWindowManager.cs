/*
 * Runs a full-screen window at UI depth 13 through one shared manager object that is created on
 * first use. Opening the window clears any stored data and sends two server requests, one for the
 * shop and one for the instance list. Each reply is stored by SetShopData or SetInstData, and the
 * window is redrawn only once LoadOver is set. Because the window's Init also reads the stored
 * instance data, the instance panel gets drawn whether the reply arrives before or after the
 * prefab loads. Close unloads the icons and drops the window object.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Net;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    public class XuanJiWindowManager : BaseUIWindowManager
    {
        
        private XuanJiWindow m_aXuanJiWindow;

        XuanJiWindowData data;

        public List<XuanJiShop> xuanJiShopData;
        public Command_XuanInstData xuanJiInstData;

        /// <summary>
        /// Creates the manager the first time it is asked for, stores it in
        /// UIManager.xuanJiWindowManager and runs VInit on it once; every later call returns that
        /// stored object.
        /// </summary>
        public static XuanJiWindowManager GetInstance()
        {
            if (UIManager.xuanJiWindowManager == null)
            {
                UIManager.xuanJiWindowManager = new XuanJiWindowManager();
                UIManager.xuanJiWindowManager.VInit();
            };
            return UIManager.xuanJiWindowManager;
        }
        public override void VInit()
        {
            base.VInit();

            this.strWindowName = "UI/WanfaxuanjiWindow";
            this.nUIdepth = 13;
            this.FullScreen = true;
            this.LoadDiKuangWindow = true;
            this.WindowType = UIWindowType.XUAN_JI;
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                m_aXuanJiWindow = new XuanJiWindow();
                // Binds XuanJiWindowData to the loaded object and hands it to the base class
                // through tm. XuanJiItemData is also bound to the two template objects.
                data = UIObject.AddAndCreateConnection<XuanJiWindowData>(m_aObj);
                tm = data;
                UIObject.AddAndCreateConnection<XuanJiItemData>(data.moBanShopItem);
                UIObject.AddAndCreateConnection<XuanJiItemData>(data.moBanItem);
                m_aXuanJiWindow.Init(data);
            }
            // Runs even when the load produced no object, so the open callback fires either way.
            this.OnOpenCallBack();
        }

        public override void Close()
        {
            base.Close();
            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.XuanJIInst);
            if (m_aXuanJiWindow != null)
            {
                RemoveWindowFromList(m_aXuanJiWindow);
                m_aXuanJiWindow.Clean();
                m_aXuanJiWindow = null;
                data = null;
            }
            m_aXuanJiWindow = null;

        }
        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
            // Cleared before the requests go out so the window never draws replies left from an
            // earlier opening; while the instance data is null, InitInstShow hides the instance
            // panel.
            xuanJiShopData = null;
            xuanJiInstData = null;
            this.SendShopCommand();
            this.SendInstCommand();
        }

        public void SendShopCommand(){
            RequestCommand command = new RequestCommand();
            command.add(69147);
            this.Net.VSendMessage(command);
            
        }

        /// <summary>
        /// autoBuyUpdate is 0 when the window opens and 1 when the player confirms a paid refresh
        /// in the window.
        /// </summary>
        public void SendInstCommand(byte autoBuyUpdate=0)
        {
            RequestCommand command = new RequestCommand();
            command.add(69149);
            command.add(autoBuyUpdate);
            this.Net.VSendMessage(command);
        }

        public void SendShopBuyCommand(int itemID, int itemNum)
        {
            RequestCommand command = new RequestCommand();
            command.add(69151);
            command.add(itemID);
            command.add(itemNum);
            this.Net.VSendMessage(command);
        }

        /// <summary>
        /// Replaces the stored list with the reply's shop list. If the prefab is loaded it then
        /// asks the window to build its shop table, which the window does only while the shop panel
        /// is showing.
        /// </summary>
        public void SetShopData(Command_XuanJiData command) {
            if (xuanJiShopData == null)
            {
                xuanJiShopData = new List<XuanJiShop>();
            }
            else { 
                xuanJiShopData.Clear();
            }
            xuanJiShopData = command.shop;
            if(LoadOver){
                m_aXuanJiWindow.InitShop();
            }
        }

        /// <summary>
        /// Keeps the whole reply, including counts, costs and the countdown, and redraws the
        /// instance cards if the window is loaded.
        /// </summary>
        public void SetInstData(Command_XuanInstData command)
        {
            xuanJiInstData = command;
            if(LoadOver){
                m_aXuanJiWindow.InitInstShow();
            }
        }

        public void UpdateXuanJiFuNum() {
            if (LoadOver)
            {
                m_aXuanJiWindow.RefreshXuanJi();
            }
        }

        /// <summary>
        /// Hides the small map and passes the counts on with the total first and the kill count
        /// second.
        /// </summary>
        public void UpdateMonsterNum(int killNum, int totalNum) {
            MainWindowManager.GetInstance().showSmallMap(false);
            ExitInstanceWindowManager.GetInstance().UpdateXuanJiKillNum(totalNum, killNum);

        }
    }


    public class XuanJiShop
    {
        public int itemID;
        public int itemNum;
        public int itemPrice;

    }
    public class XuanJiInst
    {
        public int instID;
        public string instName;
        public int spriteID;
        public int starRecom;
        public int powerRecom;
        public List<XuanJiProfitItem> profitItems=new List<XuanJiProfitItem>();
        private List<int> itemIds;
        public class XuanJiProfitItem
        {
            public int itemID;
            public int itemNum;
        }
    }

}
