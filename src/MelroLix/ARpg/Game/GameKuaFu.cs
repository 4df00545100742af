/*
 * Holds the target of the next connection in a shared instance created on first use. The target is
 * either the regular game server from ConstantConfig or a cross-server battle server whose
 * address, port and id are set through public setters. CurrServer selects between the two, and
 * CurrServerIP, CurrServerPort and CurrServerId return the battle values only for
 * SERVER_TYPE_BATTLE. ConnectServer resolves a battle host name through DNS when needed, unloads
 * windows, releases the battle scene logic, resets the login model and connects the inherited Net.
 * GameLogin reads CurrKuaFu and ShowLoginWindow while connecting and logging in.
 */
using System;
using System.Collections.Generic;
using System.Net;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    public class GameKuaFu : TBaseClass, InterfaceMoudle
    {
        private static GameKuaFu instance;
        private int m_iKuaFuRectId = -1;
        private string m_sKuaFuServerIp = string.Empty;
        /// <summary>
        /// Stored as a short, so the range is -32768 to 32767; it stays -1 until set.
        /// </summary>
        private short m_sKuaFuServerPort = -1;
        private string accountId = string.Empty;
        private byte lineId = 1;
        private string tokenkey = string.Empty;
        private SERVER_TYPE currServer = SERVER_TYPE.SERVER_TYPE_NULL;
        /// <summary>
        /// True only while the public ConnectServer runs. GameLogin's handler for command 6 reads
        /// it to choose between SendLogin(0) and logging in with the configured credentials.
        /// </summary>
        private bool showLoginWindow = true;
        private int roldId;


        public GameKuaFu()
        {
        }



        /// <summary>
        /// Creates the instance on the first call and returns that same instance afterwards.
        /// </summary>
        public static GameKuaFu GetInst()
        {
            if (instance == null)
            {
                instance = new GameKuaFu();
            }
            return instance;
        }
        private bool m_iCurrKuaFu;
        public int KuaFuRectId
        {
            get
            {
                return m_iKuaFuRectId;
            }
            set
            {
                m_iKuaFuRectId = value;
            }
        }


        public string KuaFuServerIp
        {
            get
            {
                return m_sKuaFuServerIp;
            }
            set
            {
                m_sKuaFuServerIp = value;
            }
        }

        public short KuaFuServerPort
        {
            get
            {
                return m_sKuaFuServerPort;
            }
            set
            {
                m_sKuaFuServerPort = value;
            }
        }

        public SERVER_TYPE CurrServer
        {
            get
            {
                return currServer;
            }
            set
            {
                currServer = value;
            }
        }

        public int RoleId
        {
            get
            {
                return roldId;
            }
            set
            {
                roldId = value;
            }
        }

        public byte LineId
        {
            get
            {
                return lineId;
            }
        }

        public string AccountId
        {
            get
            {
                return accountId;
            }
        }

        public string Tokenkey
        {
            get
            {
                return tokenkey;
            }
        }

        public bool ShowLoginWindow
        {
            get
            {
                return showLoginWindow;
            }
        }

        public bool CurrKuaFu
        {
            get { return m_iCurrKuaFu; }
            set { m_iCurrKuaFu = value; }
        }

        /// <summary>
        /// Any type other than SERVER_TYPE_BATTLE, including SERVER_TYPE_NULL, gets the configured
        /// game address. CurrServerPort follows the same rule.
        /// </summary>
        public string CurrServerIP()
        {
            if (currServer == SERVER_TYPE.SERVER_TYPE_GAME)
            {
                return ConstantConfig.STR_SERVER_ADDR;
            }
            else if (currServer == SERVER_TYPE.SERVER_TYPE_BATTLE)
            {
                return KuaFuServerIp;
            }
            else
            {
                return ConstantConfig.STR_SERVER_ADDR;
            }
        }

        public int CurrServerPort()
        {
            if (currServer == SERVER_TYPE.SERVER_TYPE_GAME)
            {
                return ConstantConfig.STR_SERVER_PORT;
            }
            else if (currServer == SERVER_TYPE.SERVER_TYPE_BATTLE)
            {
                return KuaFuServerPort;
            }
            else
            {
                return ConstantConfig.STR_SERVER_PORT;
            }
        }

        /// <summary>
        /// Battle mode returns KuaFuRectId, which is -1 if never set; every other type gets
        /// ConstantConfig.SERVER_ID.
        /// </summary>
        public int CurrServerId()
        {
            switch (CurrServer)
            {
                case SERVER_TYPE.SERVER_TYPE_BATTLE:
                    return KuaFuRectId;
                case SERVER_TYPE.SERVER_TYPE_GAME:
                default:
                    return ConstantConfig.SERVER_ID;
            }
        }

        /// <summary>
        /// For SERVER_TYPE_BATTLE, CurrKuaFu is set before connecting. For SERVER_TYPE_GAME it is
        /// cleared after connecting to the configured address. Any other type connects nothing but
        /// still toggles ShowLoginWindow.
        /// </summary>
        public void ConnectServer()
        {
            showLoginWindow = true;
            if (currServer == SERVER_TYPE.SERVER_TYPE_BATTLE)
            {
                CurrKuaFu = true;
                string Ip = CurrServerIP();
                int port = CurrServerPort();
                // Only names containing ".com" are resolved; any other string, such as a dotted
                // address, is passed on as given. A failed lookup yields an empty address.
                if (Ip.IndexOf(".com") >= 0)
                {
                    Ip = GetIPByDomain(Ip);
                }
                ConnectServer(Ip, port);
            }
            else if (currServer == SERVER_TYPE.SERVER_TYPE_GAME)
            {
                ConnectServer(ConstantConfig.STR_SERVER_ADDR, ConstantConfig.STR_SERVER_PORT);
                CurrKuaFu = false;
            }
            showLoginWindow = false;
        }

        /// <summary>
        /// Makes the same choice as the public ConnectServer but leaves ShowLoginWindow untouched.
        /// For the game server it clears CurrKuaFu before connecting rather than after.
        /// cancelCallBack is never written.
        /// </summary>
        private void DelayConnectServer(object obj, ref bool cancelCallBack)
        {
            if (currServer == SERVER_TYPE.SERVER_TYPE_BATTLE)
            {
                CurrKuaFu = true;
                string Ip = CurrServerIP();
                int port = CurrServerPort();
                if (Ip.IndexOf(".com") >= 0)
                {
                    Ip = GetIPByDomain(Ip);
                }
                ConnectServer(Ip, port);
            }
            else if (currServer == SERVER_TYPE.SERVER_TYPE_GAME)
            {
                CurrKuaFu = false;
                ConnectServer(ConstantConfig.STR_SERVER_ADDR, ConstantConfig.STR_SERVER_PORT);

            }
        }

        private void ConnectServer(string ip, int port)
        {
            UnLoadResources();
            TGameState.GetInst().ResetGameLoginModel();
            Net.VConnect(ip, port);
        }

        /// <summary>
        /// Blocking DNS lookup that returns the first address the resolver lists, IPv4 or IPv6. A
        /// blank name, a lookup exception or an empty address list all give an empty string. url
        /// must not be null, since Trim runs before the try.
        /// </summary>
        public string GetIPByDomain(string url)
        {

            if (url.Trim() == string.Empty)
            {
                return string.Empty;
            }
            try
            {
                IPHostEntry host = new IPHostEntry();

                host = Dns.GetHostEntry(url);

                if (host.AddressList.Length > 0)
                {

                    return host.AddressList[0].ToString();
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;

        }
        /// <summary>
        /// Reused on every call: it is cleared and refilled with only the loading window before
        /// being passed to UnLoadAllWindow, so it never grows.
        /// </summary>
        List<BaseUIWindowManager> expectList;
        private void UnLoadResources()
        {
            //卸载窗体资源
            if (expectList == null)
            {
                expectList = new List<BaseUIWindowManager>();
            }
            expectList.Clear();
            expectList.Add(LoadingWindowManager.GetInst());
            UIWindowContorl.GetInstance().UnLoadAllWindow(expectList);

            LandBattleSceneLogic.GetInst().VRelease();
        }

        public void VOnApplicationPause()
        {

        }

        public void VOnLevelLoaded()
        {

        }
    }
}
