using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the common confirm dialog: text or item content, the buttons, the diamond cost, the
/// auto-buy toggle and the item use page.
/// </summary>
public class ConfirmWindowData : Window
{
    public UILabel title;
    public GameObject content;
    public UILabel text;
    public GameObject itemContent;
    public UILabel itemText;
    public GameObject items;
    public GameObject itemTemplate;
    /// <summary>
    /// Quality frame sprite names for green, blue and purple items.
    /// </summary>
    public string[] GSLevelString = new string[3];
    public GameObject okBtn;
    public GameObject cancelBtn;
    public GameObject closeBtn;
    public GameObject consumeJinZuan;
    public UILabel consumeJinZuanNum;
    public GameObject autoBuyPanel;
    public UIToggle autoBuy;
    public UIToggle usePrompting;
    public GameObject secBoxObj;
    public GameObject expAndDouQiObj;
    public UITable expAndDouQiTbl;
    public GameObject useItemConfirm;
    public GameObject useItemCancle;
    public GameObject useItemClose;
}
