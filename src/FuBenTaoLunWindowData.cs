using UnityEngine;

/// <summary>
/// Widgets of the instance discussion window: the message list with its row template, the input
/// and the buttons.
/// </summary>
public class FuBenTaoLunWindowData : Window
{
    public GameObject templateObj;
    public UILabel fuBenNameLbl;
    public GameObject fuBenListParentObj;
    public GameObject moreBtnObj;
    public GameObject NoMsgTips;
    public UIInput inputContentTxt;
    public GameObject sendMsgBtnObj;
    public GameObject closeBtnObj;
}
