/*
 * Mail list row with its widgets, cached mail values and a selection flag. Start wires the select
 * button to a click handler. The click sets the selection from whether the selected sprite is
 * showing, and ProcessFGDisplay keeps the flag and that sprite in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailInfoData : MonoBehaviour
{
    public UISprite bgSpt;
    public List<UISprite> bgPointSptList;
    public UISprite isReadSpt;
    public UILabel mailNameLbl;
    public UILabel senderNameLbl;
    public UILabel systemMailLbl;
    public UILabel timeLbl;
    public GameObject selectBtnObj;  // switch isSelectedbutton
    public GameObject selectBgSptObj;  // unselected
    public GameObject selectFgSptObj;  // selected
    public GameObject accessoryFlag;
    
    private bool isSelected;  // already selected
    public int cachedMailId;
    public string cachedMailName = string.Empty;
    public bool cachedIsCanExtract;  // is mail can extract
    public bool cachedIsRead;
    
    // Use this for initialization
    private void Start()
    {
        if (selectBtnObj != null)
        {
            // Assigning onClick replaces any handler already set on this listener; with no
            // selectBtnObj the row cannot be toggled by click.
            UIEventListener.Get(selectBtnObj).onClick = OnClickSelectEmailEvent;
        }
    }
    
    public bool IsSelected
    {
        get
        {
            return this.isSelected;
        }
        // Sets only the flag; the selected sprite keeps its state until ProcessFGDisplay runs.
        set
        {
            this.isSelected = value;
        }
    }
    
    private void OnClickSelectEmailEvent(GameObject obj)
    {
        // Reads the sprite, not the flag: a visible sprite gives false and a hidden one gives
        // true. selectFgSptObj must be assigned.
        this.isSelected = !this.selectFgSptObj.activeSelf;
        ProcessFGDisplay(isSelected);
    }
    
    public void ProcessFGDisplay(bool flag)
    {
        this.isSelected = flag;
        this.selectFgSptObj.SetActive(flag);
    }
}
