/*
 * Holds the login flow's references in blocks: account login, server selection, enter game and the
 * jiaHuoMa code panel. It also holds a version label, a second login page with two buttons, and
 * two effect anchor objects.
 */
using UnityEngine;
public class LoginWindowData : Window
{
	// login block
	public GameObject LoginPage;
	/// <summary>
	/// Account name and password are declared as UILabel, not UIInput.
	/// </summary>
	public UILabel nameInput;
	public UILabel pawInput;
	public GameObject submitBtn;
    public GameObject regBtn;
	
	// server group block
	public GameObject SelectServerPage;
	public UITable ServerGroupTab;
	public UITable ServerListTab;
	public UITable ServerLateTab;
    public UIScrollBar scroll;
	public UILabel ServerGroupSelectName;

	// enter game
	public GameObject EnterGamePage;
    public GameObject EnterGameBtn;
	public GameObject ChangeAccountGo;
	public UILabel UserLoginAccount;
	public GameObject ChangeServerGo;
	public UILabel EnterServerName;

	// jiaHuoMa
	public GameObject jiaHuoMaPanel;
	public UILabel jiHuoMaLabel;
	public GameObject jiHuoMaSendBtn;
	public BoxCollider jiHuoMaCollider;
	public GameObject jiaHuoMaCloseBtn;

    public UILabel versions;

    public GameObject tencentLoginPage;
    public GameObject tencentQQ;
    public GameObject tencentWX;

    public GameObject loginEffPos;
    public GameObject enterEffPos;
}
