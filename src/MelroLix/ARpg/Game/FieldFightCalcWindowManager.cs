/*
 * Manages the field fight result screen through one instance that is created on first use and
 * stored on UIManager. When the prefab loads, LoadResObjOk builds a window, makes the background
 * collider larger than the screen, wires the close button, queues a field fight request of type 3
 * and turns off the joystick. InitFieldFightCalcUI fills the ranking rows. It depends on data,
 * which exists only between a load and Close. Close undoes this setup and turns the joystick back
 * on.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    public class FieldFightCalcWindowManager : BaseUIWindowManager
    {
        private FieldFightCalcWindow window;
        private FieldFightCalcWindowData data;
        public bool IsStartFieldFight;
        public bool IsOpenCalcUI;
        public FieldFightInfo fightInfo = new FieldFightInfo();

        public static FieldFightCalcWindowManager GetInstance()
        {
            if (null == UIManager.fieldFightCalcWindowManager)
            {
                UIManager.fieldFightCalcWindowManager = new FieldFightCalcWindowManager();
                UIManager.fieldFightCalcWindowManager.VInit();
            }
            return UIManager.fieldFightCalcWindowManager;
        }

        public override void VInit()
        {
            // Unlike the shop manager, this one calls base.VInit before setting its own fields.
            base.VInit();
            strWindowName = "UI/FieldFightCalcWindow";
            FullScreen = false;
            LoadDiKuangWindow = false;
            nUIdepth = 3;
            WindowType = UIWindowType.FIELD_FIGHT_CALC;
        }

        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                // Unlike the shop manager, this creates a new window on every load, not only when
                // none exists.
                window = new FieldFightCalcWindow();
                data = UIObject.AddAndCreateConnection<FieldFightCalcWindowData>(m_aObj);
                tm = data;
                window.Init((Window)data);

                AddWindowToList(window);

                // The collider is 200 pixels wider and 200 pixels taller than the screen; for
                // example, a 1920x1080 screen gives 2120x1280.
                data.bgBCollider.size = new Vector3 (Screen.width + 200, Screen.height + 200);
                // The close button calls this manager's Close, which also turns the joystick back
                // on.
                UIEventListener.Get(data.closeBtn).onClick = delegate { Close(); };

                // This request is built by the engine command factory and queued through
                // CommandManager; the shop, by contrast, sends through Net.VSendMessage.
                UI_RequestFieldFightInfo requestCommand = (UI_RequestFieldFightInfo)MelroLix.ARpg.Engine.TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_Request_FieldFight);
                requestCommand.type = 3;
                MelroLix.ARpg.Lib.CommandManager.GetIns().VQueueCommand(requestCommand);

                // The joystick stays off until Close sets it back.
                MainWindowManager.GetInstance().JoystickActive = false;
            }
            OnOpenCallBack();
        }

        public void InitFieldFightCalcUI (string mapName, List<FieldFightRankingInfo> list)
        {
            data.titleNameLbl.text = StringUtil.GetText("{0}-最终排名", mapName);
            FieldFightRankingData itemData = null;
            FieldFightRankingInfo rankingInfo = null;

            // Fills every row in the prefab's fixed list. The first list.Count rows take server
            // entries. Any extra rows show only their rank, i+1, with blank fields, and list
            // entries beyond the last row are not shown. For example, with 5 rows and 3 entries,
            // rows 4 and 5 show ranks 4 and 5.
            for (int i = 0; i < data.rankingList.Count; i++)
            {
                itemData = data.rankingList[i];
                if (i < list.Count)
                {
                    rankingInfo = list[i];
                    // Every label gets the same color tag prefix, including the blank rows below.
                    itemData.rankingLbl.text = string.Format("[3cadd2]{0}", rankingInfo.raningId);
                    itemData.jiaZuNameLbl.text = string.Format("[3cadd2]{0}", rankingInfo.jiaZuName);
                    itemData.jiaZuScoreLbl.text = string.Format("[3cadd2]{0}", rankingInfo.jiaZuScore);
                    itemData.jiaZuStarMemberLbl.text = string.Format("[3cadd2]{0}", rankingInfo.memberName);
                    itemData.memberScoreLbl.text = string.Format("[3cadd2]{0}", rankingInfo.memberScore);
                }else
                {
                    itemData.rankingLbl.text = string.Format("[3cadd2]{0}", i+1);
                    itemData.jiaZuNameLbl.text = string.Format("[3cadd2]{0}", string.Empty);
                    itemData.jiaZuScoreLbl.text = string.Format("[3cadd2]{0}", string.Empty);
                    itemData.jiaZuStarMemberLbl.text = string.Format("[3cadd2]{0}", string.Empty);
                    itemData.memberScoreLbl.text = string.Format("[3cadd2]{0}", string.Empty);
                }
            }
        }

        public override void Close()
        {
            // Here the window leaves the list before base.Close runs, the reverse of the shop
            // manager's order.
            RemoveWindowFromList(window);
            base.Close();
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            data = null;

            // This undoes the joystick lock that LoadResObjOk set.
            MainWindowManager.GetInstance().JoystickActive = true;
        }
    }
}
