using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the skill window: the two quick-slot layouts on a turning panel, the big skill and
/// normal attack buttons, the skill tree and the skill tips.
/// </summary>
public class SkillWindowData : Window
{
    /// <summary>
    /// A quick slot; index and skillID are set by the window.
    /// </summary>
    [Serializable]
    public class SkillObj
    {
        public GameObject Button;
        public UISprite Icon;
        public GameObject Select;
        public GameObject tipsObj;
        public int index;
        public int skillID;
    }

    /// <summary>
    /// A skill of the tree; index, skillID and canChoose are set by the window.
    /// </summary>
    [Serializable]
    public class CSkillDateObject
    {
        public GameObject skillObject;
        public UISprite icon;
        public UILabel skillname;
        public UILabel skillLevel;
        public GameObject tipsObj;
        public GameObject jinengEffects;
        public GameObject xuanzhong;
        public GameObject isActived;
        public GameObject zhezhao;
        public int index;
        public int skillID;
        public bool canChoose;
    }

    /// <summary>
    /// A button with its icon (big skill) or without (normal attack).
    /// </summary>
    [Serializable]
    public class SkillButton
    {
        public GameObject Button;
        public UISprite Icon;
    }

    public UIDragScrollCircular DragScroll;
    public List<SkillObj> SkillTemplate1;
    public List<SkillObj> SkillTemplate2;
    public SkillButton BigSkill;
    public SkillButton NormalAttack;
    public UILabel TemplateText;
    public List<CSkillDateObject> skillofPanel;
    public GameObject tipBtn;
    public GameObject tipCloseBtn;
    public GameObject skillTipObj;
    public UITable tipsTable;
    public GameObject tipsMoban;
}
