using UnityEngine;

/// <summary>
/// Widgets of the paged user agreement and notice window.
/// </summary>
public class UserAgreementWindowData : Window
{
    public UILabel titleLbl;
    public UILabel currTextOnPageLbl;
    public UILabel currPageLbl;
    public GameObject leftArrowBtn;
    public GameObject rightArrowBtn;
    public GameObject agreeBtn;
    public GameObject disagreeBtn;
    public GameObject knownBtn;
    public GameObject closeBtn;
}
