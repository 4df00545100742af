/*
 * Runs the skill screen as a single instance stored on UIManager. When the window prefab loads, it
 * asks the server for the open skill positions, attaches SkillWindowData to the prefab, builds a
 * SkillWindow view over it and opens the frame window, whose close event is routed back to Close.
 * The skill list data is assigned through SkillData, and the level-up conditions are kept by skill
 * id; the view reads both. Slot swaps and panel switches go to the server as protocol 17018, and
 * an accepted swap is applied to SkillData through SetSkillIcon. Closing tears the view down and
 * refreshes the auto-fight and main-window skill bars.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Engine;
namespace MelroLix.ARpg.Game
{
    public class SkillWindowManager : BaseUIWindowManager
    {

        public SkillWindow m_skillWindow = null;
        public SkillWindowData data = null;
        private Command_SkillListInit m_iSkillData = null;

        /// <summary>
        /// int 为技能的 id
        /// </summary>
        public Dictionary<int , SkillLevelUpCondition> SkillUpCondition = new Dictionary<int ,SkillLevelUpCondition>();

        /// <summary>
        /// Creates the instance lazily on UIManager.skillWindowManager. VInit runs once, at
        /// creation, and after it the window is marked full-screen and set to load the frame
        /// window.
        /// </summary>
        public static SkillWindowManager GetInstance()
        {
            if (null == UIManager.skillWindowManager)
            {
                UIManager.skillWindowManager = new SkillWindowManager();
                UIManager.skillWindowManager.VInit();
                UIManager.skillWindowManager.FullScreen = true;
                UIManager.skillWindowManager.LoadDiKuangWindow = true;
            }

            return UIManager.skillWindowManager;
        }

        public Command_SkillListInit SkillData
        {
            get
            {
                return m_iSkillData;
            }
            set
            {
                this.m_iSkillData = value;
            }
        }

        /// <summary>
        /// Sets the prefab path, the UI depth of 5 and the window type that the base manager uses
        /// when it opens the window.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            this.strWindowName = "UI/N_SkillWindow";
            this.nUIdepth = 5;
            FullScreen = true;
            this.WindowType = UIWindowType.SKILL;
        }


        /// <summary>
        /// Takes the view out of the window list and unloads the skill icons before base.Close
        /// runs. The view is then cleaned and the view and data references are cleared, so the next
        /// open builds them again from the loaded prefab.
        /// </summary>
        public override void Close()
        {
            RemoveWindowFromList(m_skillWindow);
            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.Skill);
            AutoFightManager.Instance.RefreshSkillList();
            base.Close();
            /// 销毁
            if (m_skillWindow != null)
            {
                m_skillWindow.Clean();
                m_skillWindow = null;
            }
            this.data = null;
            //更新main_window技能栏的改变
            SetWindowManager.GetInstance().GetSkillISChanged();
            MainWindowManager.GetInstance().SetMainSkillEuler();
        }

        /// <summary>
        /// 当服务器发送17004协议到客户端时刷新界面
        /// </summary>
        public void UpdateUI()
        {
            // Only redraws when the view exists, which is between a finished prefab load and
            // Close.
            if (m_skillWindow != null)
            {
                m_skillWindow.InitSkillUI();
            }
        }

        /// <summary>
        /// A click on the main-UI skill button opens the window, and a LevelUp command redraws the
        /// panel. The remove method mirrors both registrations.
        /// </summary>
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(ClickMainUIFunction, (ushort)ControlledCommand.OnClickMainUIFunctionBtn);
            CommandManager.GetIns().VAddListener(UpdateSkillPanel, (ushort)ControlledCommand.LevelUp);

        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(ClickMainUIFunction, (ushort)ControlledCommand.OnClickMainUIFunctionBtn);
            CommandManager.GetIns().VRemoveListener(UpdateSkillPanel, (ushort)ControlledCommand.LevelUp);

        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {

            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            // The view is built only when the base load produced m_aObj. The open callback and the
            // frame window still run when it did not.
            if (null != m_aObj)
            {  Send69027();///发送协议请求当前开放技能位置

                m_skillWindow = new SkillWindow();
                UIObject uiObj = m_aObj.GetComponent<UIObject>();
                data = m_aObj.AddComponent<SkillWindowData>();
                tm = data;
                uiObj.CreateConnection(data);
                SkillTipsTemplate temp = UIObject.AddAndCreateConnection<SkillTipsTemplate>(data.tipsMoban,null);
                m_skillWindow.Init(data);
                AddWindowToList(m_skillWindow);
                TTools.SetLayer(m_aObj.transform, (int)MelroLix.ARpg.GameInfo.LayerType.UI);
                ShortCutArrowWindowManager.GetInstance().ShowOrOpen(ShortCutArrowWindowManager.FromWindow.JiNeng);
            }
            OnOpenCallBack();
            DiKuangWindowManager.GetInstance().Open();
            // Sets the frame window's close event to this manager's Close, so closing the frame
            // closes the skill window too.
            DiKuangWindowManager.GetInstance().OnCloseEventList = this.Close;
        }

        private void ClickMainUIFunction(IEngineCommandDataPtr cmd)
        {
            OnClickMainUIFunctionBtnEvent c = (OnClickMainUIFunctionBtnEvent)cmd;

            // Any other main-UI button index is ignored.
            if (MainUIButtonIndex.JiNeng == (MainUIButtonIndex)c.indexId)
            {
                Open();
            }
        }

        private void UpdateSkillPanel(IEngineCommandDataPtr cmd)
        {
            if (m_skillWindow != null){
                m_skillWindow.InitSkillUI();
            }

            // Queued even when the window is closed, so the main UI's skill bar follows the
            // level-up either way.
            InitMainUISkill skill_CD = (InitMainUISkill)TEngineFactory.CreateCommand(CommandType.eCmdType_RefreshMainUISkill);
            CommandManager.GetIns().VQueueCommand(skill_CD);
        }

        /// <summary>
        /// 发送协议请求某个位置上技能的替换
        /// </summary>
        public void Send17018(byte handleType, int unactivateskillId, int activateskillId, byte position, byte panel)
        {
            // The packet holds 17018 and handleType. Type 0 adds the old id, the new id, the
            // 1-based slot position and the panel. Type 1 adds only the panel. Any other type
            // sends just those first two values.
            RequestCommand rqCmd = new RequestCommand();
            rqCmd.add(17018);
            rqCmd.add(handleType);//handleType 为0 代表技能替换
            if (handleType == 0)
            {
                rqCmd.add(unactivateskillId);
                rqCmd.add(activateskillId);
                rqCmd.add(position);
                rqCmd.add(panel);
            }
            else if (handleType == 1)
            {
                rqCmd.add(panel);
            }
            Net.VSendMessage(rqCmd);
        }


        public void Send69027()
        {

             RequestCommand rqCmd = new RequestCommand();
            rqCmd.add(69027);
            Net.VSendMessage(rqCmd);
        }

        /// <summary>
        /// 发送协议请求的切换面板
        /// </summary>
        /// <param name="panel"></param>
        public void ChangeSkillPanel(byte panel)
        {
            // Switching panels uses handleType 1, so the three zero arguments are never written.
            // ChangeSkillPanel(1) sends 17018, 1, 1.
            this.Send17018(1,0,0,0,panel);
        }

        /// <summary>
        /// 收到 17018 之后发送服务器同意改变之后，不需要重新发送17004的协议，直接在界面上改变快捷栏的数据
        /// </summary>
        /// <param name="pos">快捷键位置，100 为大招</param>
        /// <param name="panel">面板方案 0,1 两个方案</param>
        /// <param name="id">技能的ID</param>
        public void SetSkillIcon(sbyte pos, sbyte panel, int id)
        {
            // Panel 0 edits SkillTemplate1 and panel 1 edits SkillTemplate2; with any other panel
            // no data changes. The pos value must be 1 to 4 or 100. Example: pos 2, id 1005 and
            // template [1001,1002,1005,0]. At i=0 slot 1 is written, giving [1001,1005,1005,0]. At
            // i=2 the copy at slot 2 is cleared. The result is [1001,1005,0,0], so the id never
            // appears twice.
            switch (panel)
            {
                case 0:
                    for (int i = 0; i < 4; i++)
                    {
                        if (this.SkillData.SkillTemplate1[i] == id)
                        {
                            this.SkillData.SkillTemplate1[i] = 0;
                        }
                        // Position 100 is the big skill. It only sets BigSkillID, but slots
                        // already holding the id are still cleared.
                        if (pos == 100)/// 大招技能
                        {
                            this.SkillData.BigSkillID = id;
                        }
                        else/// 更改的是该位置上的技能
                        {
                            this.SkillData.SkillTemplate1[pos-1] = id;
                        }
                    }
                    break;
                case 1:
                    for (int i = 0; i < 4; i++)
                    {
                        if (this.SkillData.SkillTemplate2[i] == id)
                        {
                            this.SkillData.SkillTemplate2[i] = 0;
                        }
                        if (pos == 100)/// 大招技能
                        {
                            this.SkillData.BigSkillID = id;
                        }
                        else/// 更改的是该位置上的技能
                        {
                            this.SkillData.SkillTemplate2[pos-1] = id;
                        }
                    }
                    break;
            }
            if (m_skillWindow != null)
            {
                m_skillWindow.SetTemplateSkill();
            }
        }

        /// <summary>
        /// 收到 17022 协议后更新每个技能的数据
        /// </summary>
        /// <param name="list"></param>
        public void SetSkillConditon(List<SkillLevelUpCondition> list )
        {
            // The dictionary is rebuilt from scratch on each call. If the list repeats a SkillID,
            // the later entry wins.
            SkillUpCondition.Clear();

            for (int i = 0 ; i < list.Count ; ++i)
            {
                if (this.SkillUpCondition.ContainsKey(list[i].SkillID))
                {
                    this.SkillUpCondition[list[i].SkillID] = list[i];
                }
                else
                {
                    this.SkillUpCondition.Add(list[i].SkillID, list[i]);
                }
            }
        }

    }
}
