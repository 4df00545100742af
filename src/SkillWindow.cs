/*
 * Draws the skill screen over a SkillWindowData prefab component: the big skill, two quick-bar
 * templates, a seven-entry skill tree and a help panel that is filled once. Each occupation's tree
 * layout comes from the "skill_pos" game parameter. Its entries are comma-separated, and each
 * entry is colon-separated, with field 1 the skill id and field 2 the unlock text. A skill is
 * assigned in two clicks, tree entry then slot or slot then tree entry, which sends a 17018 swap
 * through SkillWindowManager. Rotating DragScroll switches the active template. tempSkilObj and
 * tempTreeObj hold the pending selection until ClearSkillState or InitSkillUI clears them.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;


public class SkillWindow : UIWindow
{
    public SkillWindowData windowData = null;
    /// <summary>
    /// 0 or 1, matching the template DragScroll shows; it picks which template list the slot clicks
    /// read.
    /// </summary>
    private byte currentPanel = 0;
    /// <summary>
    /// The first owned skill whose passiveSkillIdx is 100, or null when there is none.
    /// </summary>
    private SkillGui_ID skillBig = null;
    /// <summary>
    /// The current occupation's tree entries from "skill_pos". It stays null when the parameter or
    /// the player data is missing.
    /// </summary>
    string[] skillsTotal = null;
    /// <summary>
    /// Once set, the help rows are not built again for this view instance.
    /// </summary>
    private bool tipsHaveClicl = false;
    /// <summary>
    /// The quick-bar slot picked and waiting for a tree skill.
    /// </summary>
    private SkillWindowData.SkillObj tempSkilObj = null;
    /// <summary>
    /// The tree entry picked and waiting for a slot.
    /// </summary>
    private SkillWindowData.CSkillDateObject tempTreeObj = null;


    /// <summary>
    /// The config must be loaded before InitSkillUI, because building the tree indexes skillsTotal.
    /// The frame's back button is pointed at the role panel.
    /// </summary>
    public override void Init(Window data)
    {
        windowData = (SkillWindowData)data;
        GetSystemConfig();
        InitSkillUI();
        base.Init();
        DiKuangWindowManager.GetInstance().ChangeBtn(true,this.backToRolePlanel);
    }

    /// <summary>
    /// Every quick-bar button, the big skill and the normal attack forward press and drag to
    /// DragScroll, so dragging anywhere on them rotates the template wheel.
    /// </summary>
    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
        UIEventListener.Get(windowData.tipBtn).onClick = TipBtnOnClick;
        UIEventListener.Get(windowData.tipCloseBtn).onClick = this.TipsCloseBtn;
        windowData.DragScroll.MoveFinished = this.SkillChangeFinished;
        // 长按指定技能
        UIEventListener.Get(windowData.BigSkill.Button).onPress = this.SkillPress;
        UIEventListener.Get(windowData.BigSkill.Button).onDrag = this.SkillDrag;
		UIEventListener.Get(windowData.BigSkill.Button).onClick = this.BigSkillOnClick;
        UIEventListener.Get(windowData.NormalAttack.Button).onPress = this.SkillPress;
        UIEventListener.Get(windowData.NormalAttack.Button).onDrag = this.SkillDrag;
        for (int i = 0;i<windowData.SkillTemplate1.Count;i++)
        {
            UIEventListener.Get(windowData.SkillTemplate1[i].Button).onPress = this.SkillPress;
            UIEventListener.Get(windowData.SkillTemplate1[i].Button).onDrag = this.SkillDrag;
            UIEventListener.Get(windowData.SkillTemplate1[i].Button).onClick = this.SkillClick;
        }
        for (int i = 0; i < windowData.SkillTemplate2.Count; i++)
        {
            UIEventListener.Get(windowData.SkillTemplate2[i].Button).onPress = this.SkillPress;
            UIEventListener.Get(windowData.SkillTemplate2[i].Button).onDrag = this.SkillDrag;
            UIEventListener.Get(windowData.SkillTemplate2[i].Button).onClick = this.SkillClick;
        }
        // A rotation that starts in combat, or less than 1 second after DragScroll.oldTime, is
        // reset and a message is shown.
        windowData.DragScroll.MoveStart = delegate(byte panel)
        {
            if (PlayerGameInfo.GetInst().IsCombat)
            {
                windowData.DragScroll.Reset();
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("战斗中不能切换技能面板!"), false, false);
            }
            else if (Time.time - windowData.DragScroll.oldTime < 1)
            {
                windowData.DragScroll.Reset();
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("技能切换过于频繁"), false, false);
            }
        };
    }

    private  void GetSystemConfig()
    {
        String allSkillConfig = TableManager.GetGameParamsByKey("skill_pos");
        if (allSkillConfig != null)
        {
            String[] allsting = allSkillConfig.Split(new string[] { "\\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (PlayerGameInfo.GetInst().Data != null)
            {
                int Occupation = PlayerGameInfo.GetInst().Data.Occupation;
                string singleSkilldata = allsting[Occupation - 1];
                skillsTotal = singleSkilldata.Split(',');
            }
        }
    }

    /// <summary>
    /// Only hides the panel; the built rows stay for the next open.
    /// </summary>
    private void TipsCloseBtn(GameObject go)
    {
        windowData.skillTipObj.SetActive(false);
    }

    /// <summary>
    /// 技能界面右上角 “？” 按钮回调
    /// </summary>
    /// <param name="go"></param>
    private void TipBtnOnClick(GameObject go)
    {
        // Nothing happens when the panel is missing or already showing.
        if (windowData == null||windowData.skillTipObj == null||windowData.skillTipObj.activeInHierarchy)
        {
            return;
        }
        windowData.skillTipObj.SetActive(true);
        // Rows are built on the first open only. Skill levels that change later are not rewritten
        // into this panel.
        if (!tipsHaveClicl)
        {
            InitTipsInfo();
            tipsHaveClicl = true;
        }
    }

    /// <summary>
    /// 初始化技能提示界面内容
    /// </summary>
    private void InitTipsInfo()
    {
        windowData.tipsTable.DestroyChildren();
        // The level-up table row for the player's level supplies the MP multiplier. When it is
        // missing, the MP cost text is left unset.
        List<SkillGui_ID> skillIdList = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().SkillInfo.m_SkillList;
        /// 读取斗魂的等级
        Table_SkillLevelup skillData = TableManager.GetSkillLevelUpByKey((int)PlayerGameInfo.GetInst().Data.Level);
        
        // Walks the seven config entries. Owned skills get a row keyed "1_n" and unowned ones a
        // row keyed "2_n", where n is the entry index plus one.
        for (int i = 0; i < 7; i++)
        {
            String[] singleSkillInfo = skillsTotal[i].Split(':');
            bool isSkillOpen = false;
            MelroLix.ARpg.GameInfo.Table.Table_SkillContent skillContent = MelroLix.ARpg.GameInfo.Table.TableManager.GetSkillContent(int.Parse(singleSkillInfo[1]));
            for (int j = 0; j < skillIdList.Count; j++)
            {
                if (skillContent.id == skillIdList[j].id)
                {
                    isSkillOpen = true;
                    GameObject singleSkill = windowData.tipsTable.AddItemToTable("1_"+(i+1).ToString() , -1 );
                    SkillTipsTemplate skillTips = singleSkill.GetComponent<SkillTipsTemplate>();
                    IconManager.SetIcon( ResourcesReferenceTypeEnum.Skill ,skillTips.skillIcon  ,skillContent.iconID);

                    skillTips.skillLevel.text = string.Format("[b0f5ff]{0}", skillIdList[j].skillLevel);
                    
                    skillTips.skillDistance.text =  string.Format("[b0f5ff]{0}", skillContent.GetSkillDis(skillIdList[j].skillLevel));

                    skillTips.skillName.text =  string.Format("[b0f5ff]{0}", skillContent.name);

                    if (skillData != null)
                    {
                        // The cost is truncated toward zero. A mpConsume of 30 with a mpDemand of
                        // 1.5 shows 45.
                        skillTips.skillUse.text = string.Format("[b0f5ff]{0}", (int)(skillContent.mpConsume * skillData.mpDemand));
                    }
                    skillTips.skillDes.text = string.Format("[b0f5ff]{0}", skillContent.GetSkillLevelDesc(skillIdList[j].skillLevel).skillDesc);

                    // 技能冷却时间单位是 ms
                    skillTips.skillCooling.text = string.Format("[b0f5ff]{0}S", skillContent.GetSkillLevelDesc(skillIdList[j].skillLevel).cdTime / 1000f) ;

                    skillTips.skillMask.enabled = false;
                    if (SkillWindowManager.GetInstance().SkillUpCondition.ContainsKey(skillContent.id))
                    {
                        // An isFull of 1 shows skillUpResult; any other value shows the max-level
                        // label. A skill with no condition entry keeps the row's default text.
                        if (SkillWindowManager.GetInstance().SkillUpCondition[skillContent.id].isFull == 1)
                        {

                            skillTips.levelUp.text = String.Format("[b0f5ff]{0}", SkillWindowManager.GetInstance().SkillUpCondition[skillContent.id].skillUpResult);

                        }
                        else
                        {
                            skillTips.levelUp.text =StringUtil.GetText("技能满级");
                        }
                    }
                    

                    // The separator moves with the description height. Above 50 it sits at -102,
                    // above 30 at -82, otherwise at -62; a height of 40 gives -82.
                    if (skillTips.skillDes.height > 50)
                    {
                        skillTips.fenGeiXian.transform.localPosition = new Vector3(234,-102,0);
                    }
                    else if (skillTips.skillDes.height > 30)
                    {
                        skillTips.fenGeiXian.transform.localPosition = new Vector3(234, -82, 0);
                    }
                    else
                    {
                        skillTips.fenGeiXian.transform.localPosition = new Vector3(234, -62, 0);
                    }
                    // The seventh row is the last one, so it shows no separator.
                    if(i == 6){
                        skillTips.fenGeiXian.gameObject.SetActive(false);
                    }
                    // Only the first owned entry with a matching id is used.
                    break;
                }
            }
            if (!isSkillOpen)
            {
                // An unowned skill is shown at level 0, with its distance and cooldown taken from
                // level 1, the mask on and the entry's unlock text.
                GameObject singleSkill = windowData.tipsTable.AddItemToTable("2_" + (i+1).ToString(), -1);
                SkillTipsTemplate skillTips = singleSkill.GetComponent<SkillTipsTemplate>();
                int level = 1;
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Skill, skillTips.skillIcon, skillContent.iconID);

                skillTips.skillLevel.text = string.Format("[b0f5ff]{0}", 0);

                skillTips.skillDistance.text = string.Format("[b0f5ff]{0}", skillContent.GetSkillDis(level));

                skillTips.skillName.text = string.Format("[b0f5ff]{0}", skillContent.name);
                skillTips.skillUseObj.SetActive(false);
                if (skillData !=null)
                {
                    skillTips.skillUse.text = string.Format("[b0f5ff]{0}", (int)(skillContent.mpConsume * skillData.mpDemand));
                }
                // An empty description leaves whatever text the row prefab carries.
                if (String.IsNullOrEmpty(skillContent.skillDesc)) {
					
				}
				else {
					skillTips.skillDes.text = string.Format("[3cadd2]{0}", skillContent.skillDesc);	
				}
                // 技能冷却时间单位是 ms
                skillTips.skillCooling.text = string.Format("[b0f5ff]{0}", skillContent.GetSkillLevelDesc(level).cdTime / 1000f);

                skillTips.skillMask.enabled = true;
                skillTips.levelUp.text = String.Format("[b0f5ff]{0}", singleSkillInfo[2]);
                skillTips.levelUpdes.text =  StringUtil.GetText("[3cadd2]开启条件:");
                if (skillTips.skillDes.height > 50)
                {
                    skillTips.fenGeiXian.transform.localPosition = new Vector3(234, -102, 0);
                }
                else if (skillTips.skillDes.height > 30)
                {
                    skillTips.fenGeiXian.transform.localPosition = new Vector3(234, -82, 0);
                }
                else
                {
                    skillTips.fenGeiXian.transform.localPosition = new Vector3(234, -62, 0);
                }
                if(i == 6){
                    skillTips.fenGeiXian.gameObject.SetActive(false);
                }
            }
           
        }
		
		// Lays out the rows once, after all seven have been added.
		windowData.tipsTable.Reposition();
    }
    

    /// <summary>
    /// Rebuilds the whole view from the player's skill list and SkillWindowManager.SkillData. It
    /// runs on Init, on protocol 17004 and on level-up.
    /// </summary>
    public void InitSkillUI()
    {
        /// 大招技能
        GetBigSkillInfo();

        /// 快捷键技能栏
        SetTemplateSkill();

        /// 技能树
        SetSkillUITree();

        // 技能选择状态
        tempSkilObj = null;
        // The rebuilt tree and bars hide every highlight, so the pending selections are dropped to
        // match.
        tempTreeObj = null;

        // 设置技能栏的初始状态
        if (SkillWindowManager.GetInstance().SkillData.curActTemplate == 1)
        {
            // Template 1 is shown by turning the wheel 179 degrees, and template 0 by the identity
            // rotation. curTemplate and curAngle are set so that a later drag continues from this
            // pose.
            windowData.DragScroll.transform.localRotation = Quaternion.Euler(0,0,179);
            windowData.DragScroll.curTemplate = 1;
            windowData.DragScroll.curAngle = 179.0f;
            windowData.TemplateText.text = string.Format(StringUtil.GetText("[7fffb2]方案二"));
            currentPanel = 1;
        }
        else
        {
            windowData.DragScroll.transform.localRotation = Quaternion.identity;
            windowData.DragScroll.curTemplate = 0;
            windowData.DragScroll.curAngle = 0.0f;
            
            windowData.TemplateText.text = string.Format(StringUtil.GetText("[7fffb2]方案一"));
            currentPanel = 0;
        }
    }

    /// <summary>
    /// Index 100 is the same value SetSkillIcon uses for the big-skill position.
    /// </summary>
    private void GetBigSkillInfo()
    {
        List<SkillGui_ID> skillIdList = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().SkillInfo.m_SkillList;
        skillBig = null;
        // 寻找大招技能数据
        for (int i = 0; i < skillIdList.Count; i++)
        {
            if (skillIdList[i].passiveSkillIdx == 100)
            {
                skillBig = skillIdList[i];
                break;
            }
        }

        /// 找到了大招技能
        if (skillBig != null)
        {
            windowData.BigSkill.Button.gameObject.SetActive(true);
            windowData.BigSkill.Icon.enabled = false;
            IconManager.SetIcon(ResourcesReferenceTypeEnum.Skill, windowData.BigSkill.Icon, skillBig.meta.iconID);
        }
        else
        {
            // Without a big skill the icon is hidden; the button's active state is left as it was.
            windowData.BigSkill.Icon.enabled = false;
        }

    }

    /// <summary>
    /// 设置技能树面板
    /// </summary>
    private void SetSkillUITree()
    {
        // Every entry is first reset to the locked look: mask, lock mark, unlock text, skillID 0
        // and not choosable. It is unlocked only when the player owns that skill id.
        List<SkillGui_ID> skillIdList = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().SkillInfo.m_SkillList;
        string[] allSkills = skillsTotal;
        for (int i = 0; i < 7; ++i)
        {
            String[] singleSkillInfo = allSkills[i].Split(':');
            MelroLix.ARpg.GameInfo.Table.Table_SkillContent skillContent = MelroLix.ARpg.GameInfo.Table.TableManager.GetSkillContent(int.Parse(singleSkillInfo[1]));
            IconManager.SetIcon(ResourcesReferenceTypeEnum.Skill, windowData.skillofPanel[i].icon, skillContent.iconID);

            // The object is named after the skill id. Click handling reads the parent's name as
            // the tree index, not this name.
            windowData.skillofPanel[i].skillObject.name = singleSkillInfo[1];
            windowData.skillofPanel[i].skillLevel.text = string.Empty;

            windowData.skillofPanel[i].tipsObj.SetActive(false);
            if (windowData.skillofPanel[i].jinengEffects != null)
            {
                windowData.skillofPanel[i].jinengEffects.SetActive(false);
            }
            windowData.skillofPanel[i].canChoose = false;
            windowData.skillofPanel[i].index = i;
            windowData.skillofPanel[i].skillID = (int)0;
            windowData.skillofPanel[i].xuanzhong.SetActive(false);
            windowData.skillofPanel[i].isActived.SetActive(true);
            windowData.skillofPanel[i].zhezhao.gameObject.SetActive(true);
            windowData.skillofPanel[i].skillname.text = StringUtil.GetText("[3cadd2]{0}开启", singleSkillInfo[2]);
            for (int j = 0; j < skillIdList.Count; j++)
            {
                if (skillContent.id == skillIdList[j].id)
                {
                    windowData.skillofPanel[i].skillname.text = string.Format("[b0f5ff]{0}", skillContent.name);
                    windowData.skillofPanel[i].skillID = skillContent.id;
                    windowData.skillofPanel[i].canChoose = true;
                    // The first two entries never show the effect object.
                    if (i > 1 && windowData.skillofPanel[i].jinengEffects != null)
                    {
                        windowData.skillofPanel[i].jinengEffects.SetActive(true);
                    }
                    windowData.skillofPanel[i].isActived.SetActive(false);
                    windowData.skillofPanel[i].zhezhao.gameObject.SetActive(false);
                    // Only owned entries get the click handler.
                    UIEventListener.Get(windowData.skillofPanel[i].skillObject).onClick=OnClickSkillItemBtnEvent;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Hints mark the entries that may fill the selected slot. Entry 0 is excluded because
    /// OnClickSkillItemBtnEvent refuses it.
    /// </summary>
    private void ShowSkillTreeTipObjs()
    {
        for (int i = 0; i < windowData.skillofPanel.Count; i++)
        {
            if (windowData.skillofPanel[i].canChoose && i != 0)
            {
                windowData.skillofPanel[i].tipsObj.SetActive(true);
            }
            else
            {
                windowData.skillofPanel[i].tipsObj.SetActive(false);
            }
        }
    }

    #region 技能的出来回调

    /// <summary>
    /// Forwards the drag so a drag over a skill button still turns the template wheel.
    /// </summary>
    private void SkillDrag(GameObject go, Vector2 delta)
    {
        if (windowData != null && windowData.DragScroll != null)
        {
            windowData.DragScroll.OnDrag(delta);
        }
    }

    /// <summary>
    /// Forwards the press state to DragScroll, which needs it to start and end a rotation.
    /// </summary>
    private void SkillPress(GameObject go, bool state)
    {
        if (windowData != null && windowData.DragScroll != null)
        {
            windowData.DragScroll.OnPress(state);
        }
    }
    #endregion

    /// <summary>
    /// 设置快捷栏的状态
    /// </summary>
    public void SetTemplateSkill()
    {
        // Loops over the data lists' counts, so the view lists must have at least that many slots.
        // An id of 0 marks an empty slot and hides its icon.
        List<int> skillList1 = SkillWindowManager.GetInstance().SkillData.SkillTemplate1;
        List<int> skillList2 = SkillWindowManager.GetInstance().SkillData.SkillTemplate2;

        for (int i = 0; i < skillList1.Count; i++)
        {
            // SkillClick parses this name back into the slot index.
            windowData.SkillTemplate1[i].Button.name = i.ToString();
            windowData.SkillTemplate1[i].tipsObj.SetActive(false);
            windowData.SkillTemplate1[i].Select.SetActive(false);
            if (skillList1[i] == 0)
            {
                windowData.SkillTemplate1[i].Icon.gameObject.SetActive(false);
            }
            else
            {
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Skill, windowData.SkillTemplate1[i].Icon, GetSkillIcon(skillList1[i]));
                windowData.SkillTemplate1[i].Icon.gameObject.SetActive(true);
                windowData.SkillTemplate1[i].skillID = skillList1[i];
            }
            windowData.SkillTemplate1[i].index = i;
        }

        for (int i = 0; i < skillList2.Count; i++)
        {
            windowData.SkillTemplate2[i].Button.name = i.ToString();
            windowData.SkillTemplate2[i].skillID = skillList2[i];
            windowData.SkillTemplate2[i].index = i;
            windowData.SkillTemplate2[i].tipsObj.SetActive(false);
            windowData.SkillTemplate2[i].Select.SetActive(false);
            if (skillList2[i] == 0)
            {
                windowData.SkillTemplate2[i].Icon.gameObject.SetActive(false);
            }
            else
            {
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Skill, windowData.SkillTemplate2[i].Icon, GetSkillIcon(skillList2[i]));
                windowData.SkillTemplate2[i].Icon.gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// 滚动完成后发送切换栏位的请求
    /// </summary>
    /// <param name="panel"></param>
    private void SkillChangeFinished(byte panel)
    {
        // Panels 0 and 1 update the label and ask the server to switch. Any other value is only
        // stored. The selection is cleared in every case.
        currentPanel = panel;
        switch (currentPanel)
        {
            case 0:

                windowData.TemplateText.text = StringUtil.GetText("[7fffb2]方案一");
                SkillWindowManager.GetInstance().ChangeSkillPanel(panel);
                break;
            case 1:
                windowData.TemplateText.text = StringUtil.GetText("[7fffb2]方案二");
                SkillWindowManager.GetInstance().ChangeSkillPanel(panel);
                break;
        }
        ClearSkillState();
    }

    /// <summary>
    /// 根据 id 获取技能配置中的icon
    /// </summary>
    /// <param name="skillID"></param>
    /// <returns></returns>
    public int GetSkillIcon(int skillID )
    {
        // Returns 0 when the id has no table entry.
        MelroLix.ARpg.GameInfo.Table.Table_SkillContent skillContent = MelroLix.ARpg.GameInfo.Table.TableManager.GetSkillContent(skillID);
        if (skillContent != null )
        {
            return skillContent.iconID;
        }
        return 0;
    }

    /// <summary>
    /// Closes the frame window first, then opens the role info window.
    /// </summary>
    private void backToRolePlanel()
    {
        DiKuangWindowManager.GetInstance().OnClickClose(false,null);
        RoleInfoWindowManager.GetInst().Open();
    }

    #region 快捷键栏交换技能
    /// <summary>
    /// 技能树技能的点击回调
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickSkillItemBtnEvent(GameObject obj)
    {
        // If the parent's name is not a number, TryParse sets idx to 0, so the click is refused
        // like entry 0.
        int idx = 1;
        int.TryParse(obj.transform.parent.name,out idx);
        if( idx == 0)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("此技能不可设置"),false,false);
            return ;
        }
        if (!windowData.skillofPanel[idx].canChoose)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("技能未开启，请提升斗魂等级"),false,false);
            return;
        }
        else
        {
            int skillId = windowData.skillofPanel[idx].skillID;
          
            // A slot was picked first, so this click completes the pair.
            if (tempSkilObj != null)
            {
                int pos = tempSkilObj.index;
                // The variable holds pos + 1, the 1-based slot position that Send17018 writes. The
                // panel sent is currentPanel.
                int panel = pos + 1;
                int oldSkillId = 0;
                if (currentPanel == 0)
                {
                   
                   oldSkillId = SkillWindowManager.GetInstance().SkillData.SkillTemplate1[pos];
                }
                else
                {
                    oldSkillId = SkillWindowManager.GetInstance().SkillData.SkillTemplate2[pos];
                }
                // Example: slot index 2 of template 1 holds 1003 and tree skill 1005 is chosen.
                // That sends Send17018(0, 1003, 1005, 3, 1). Choosing the skill already in the
                // slot sends nothing and just reports success.
                if (skillId != oldSkillId && windowData.skillofPanel[idx].canChoose)
                {
                    // No swap is sent while auto-fight is on. The selection stays in place so the
                    // player can retry.
                    if (AutoFightManager.Instance.IsAutoFight)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("请先切换战斗状态，在进行操作!"),false,false);
                    }
                    else
                    {
                        SkillWindowManager.GetInstance().Send17018(0, oldSkillId, skillId, (byte)panel, currentPanel);
                    }
                }
                else
                {
                    ClearSkillState();
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("技能设置成功"),false,false);
                }
                
            }
            else
            {
                // No slot is picked yet, so this entry becomes the pending tree selection and
                // replaces any earlier one.
                if (tempTreeObj != null)
                {
                    tempTreeObj.xuanzhong.SetActive(false);
                }
                tempTreeObj = windowData.skillofPanel[idx];
                
                tempTreeObj.xuanzhong.SetActive(true);

                ShowGetSkillTipObjs();
                
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("请选择一个技能位置"),false,false);
            }
        }
    }

    /// <summary>
    /// Marks every slot of both templates as a possible target for the picked tree skill.
    /// </summary>
    private void ShowGetSkillTipObjs()
    {
        for (int i = 0; i < windowData.SkillTemplate1.Count; i++)
        {
            windowData.SkillTemplate1[i].tipsObj.SetActive(true);
        }
        for (int i = 0; i < windowData.SkillTemplate2.Count; i++)
        {
            windowData.SkillTemplate2[i].tipsObj.SetActive(true);
        }
    }

    /// <summary>
    /// 快捷栏技能的点击回调
    /// </summary>
    /// <param name="go"></param>
    private void SkillClick(GameObject go)
    {
        // The name is the slot index that SetTemplateSkill gave the button.
        int pos = int.Parse(go.name);
        int skillID = 0;
        // A tree skill is pending, so this slot completes the swap on the current template, with
        // the position sent 1-based.
        if (tempTreeObj != null)
        {
            if (currentPanel == 0)
            {
                skillID = SkillWindowManager.GetInstance().SkillData.SkillTemplate1[pos];
                tempSkilObj = windowData.SkillTemplate1[pos];

                windowData.SkillTemplate1[pos].Select.SetActive(true);
            }
            else
            {
                skillID = SkillWindowManager.GetInstance().SkillData.SkillTemplate2[pos];

                tempSkilObj = windowData.SkillTemplate2[pos];

                windowData.SkillTemplate2[pos].Select.SetActive(true);
            }
            if (skillID != tempTreeObj.skillID)
            {
                if (AutoFightManager.Instance.IsAutoFight)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("请先切换战斗状态，在进行操作!"),false,false);
                }
                else
                {
                    SkillWindowManager.GetInstance().Send17018(0, skillID, tempTreeObj.skillID, (byte)(pos + 1), currentPanel);
                }
            }
            else
            {
                ClearSkillState();
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("技能设置成功"),false,false);
            }
        }
        else
        {
            // No tree skill is pending, so this slot becomes the pending selection and the
            // choosable tree entries are hinted.
            if (tempSkilObj != null)
            {
                tempSkilObj.Select.SetActive(false);
            }
            ShowSkillTreeTipObjs();
            if (currentPanel == 0)
            {
                tempSkilObj = windowData.SkillTemplate1[pos];
                windowData.SkillTemplate1[pos].Select.SetActive(true);
            }
            else
            {

                tempSkilObj = windowData.SkillTemplate2[pos];
                windowData.SkillTemplate2[pos].Select.SetActive(true);
            }
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("请选择一个技能"),false,false);
        }
    }
    #endregion

    /// <summary>
    /// 选设置完技能后对界面状态的恢复
    /// </summary>
    private void ClearSkillState()
    {
        // Hides every selection mark and hint on the tree and on both templates, then forgets both
        // pending selections.
        for (int i = 0; i < windowData.skillofPanel.Count; i++)
        {
            windowData.skillofPanel[i].xuanzhong.SetActive(false);
            windowData.skillofPanel[i].tipsObj.SetActive(false);
        }
        for (int i = 0; i < windowData.SkillTemplate1.Count; i++)
        {
            windowData.SkillTemplate1[i].Select.SetActive(false);
            windowData.SkillTemplate1[i].tipsObj.SetActive(false);
        }
        for (int i = 0; i < windowData.SkillTemplate2.Count; i++)
        {
            windowData.SkillTemplate2[i].Select.SetActive(false);
            windowData.SkillTemplate2[i].tipsObj.SetActive(false);
        }
        tempSkilObj = null;
        tempTreeObj = null;
    }

    /// <summary>
    /// The big skill can be pressed and dragged to turn the wheel, but it can never be assigned.
    /// </summary>
    private void BigSkillOnClick(GameObject go)
    {
        /// 大招技能不可设置
        SystemMessageManager.GetInst().Msg(StringUtil.GetText("此技能不可设置"),false,false);
    }
}


/// <summary>
/// Groups a skill item's object, table content, player skill entry, level description and name; the
/// constructor only stores them.
/// </summary>
public class SkillItemParameter
{
    public GameObject skillItemObj;
    public MelroLix.ARpg.GameInfo.Table.Table_SkillContent skillContent;
    public MelroLix.ARpg.GameInfo.SkillGui_ID skillItem;
    public MelroLix.ARpg.GameInfo.Table.Table_SkillLevelDesct desc;
    public string skillItemName;

    public SkillItemParameter(GameObject skillItemObj, MelroLix.ARpg.GameInfo.Table.Table_SkillContent skillContent
        , MelroLix.ARpg.GameInfo.SkillGui_ID skillItem, MelroLix.ARpg.GameInfo.Table.Table_SkillLevelDesct desc, string skillItemName)
    {
        this.skillItemObj = skillItemObj;
        this.skillContent = skillContent;
        this.skillItem = skillItem;
        this.desc = desc;
        this.skillItemName = skillItemName;
    }
}
