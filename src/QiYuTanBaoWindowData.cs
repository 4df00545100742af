using UnityEngine;

/// <summary>
/// Widgets of the treasure hunt page of the adventure window: the gift boxes, the key giving panels and the friend and family lists.
/// </summary>
public class QiYuTanBaoWindowData : Window
{
    public GameObject Sm;
    public GameObject SmBtn;
    public GameObject[] SmCloseBtn;
    public GameObject TBYaping;
    public GameObject closeGiftPanelBtn;
    public GameObject freeSendBtn;
    public GameObject getGiftPanel;
    public UILabel getKeyNum;
    public GameObject[] giftBoxs;
    public GameObject giftModel;
    public GameObject giftTranPrent;
    public GameObject giveMeKeyPanel;
    public GameObject goBackKeyBtn;
    public UIScrollBar haoYouScroll;
    public UITable haoYouTable;
    public UITable huiZengLabel;
    public UIScrollBar huiZengScroller;
    public UIScrollBar jiaZuScroll;
    public UITable jiaZuoTable;
    public GameObject mainPanel;
    public UILabel nextTime;
    public GameObject noFriend;
    public GameObject noHome;
    public GameObject sendBtn;
    public UILabel sendJiaGe;
    public GameObject sendKeyBtn;
    public UILabel sendKeyNum;
    public GameObject sendKeyPanel;
    public UILabel sendNum;
}
