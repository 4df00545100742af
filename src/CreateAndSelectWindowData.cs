using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the create-role and select-role pages.
/// </summary>
public class CreateAndSelectWindowData : Window
{
    /// <summary>
    /// The create-role page.
    /// </summary>
    [Serializable]
    public class CreateWindow
    {
        public GameObject Window;
        public GameObject NameRandomBtn;
        public GameObject ConfirmCreateBtn;
        public UIInput NameInputCtrl;
    }

    /// <summary>
    /// The select-role page.
    /// </summary>
    [Serializable]
    public class SelectCharWindow
    {
        public GameObject Window;
        public GameObject enterBtn;
    }

    /// <summary>
    /// A job button on the create page or a role slot on the select page; Select marks the chosen
    /// one.
    /// </summary>
    [Serializable]
    public class RoleBtn
    {
        public UIToggle ToggleBtn;
        public bool Select;
    }

    public CreateWindow createWindow;
    public SelectCharWindow selectCharWindow;
    public GameObject BackBtn;
    public List<RoleBtn> CreateWindowRoleBtns;
    public List<RoleBtn> SelectedWindowRoleBtns;
    /// <summary>
    /// Sprite templates per job; entry 4 is the empty slot.
    /// </summary>
    public List<SelectCharListTemp> Selecteds;
    /// <summary>
    /// Effect anchors of the four job buttons.
    /// </summary>
    public List<GameObject> effects1;
    /// <summary>
    /// Effect anchors of the role slots.
    /// </summary>
    public List<GameObject> effects2;
    public GameObject bgEffParObj;
    public GameObject btnEffParObj;
    public GameObject cloudEffParObj;
}
