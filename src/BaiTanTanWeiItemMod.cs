/*
 * Holds panel, button and label references for one slot, in four panel groups. It also has five
 * plain int fields, which Unity serializes and which are 0 by default; the class itself has no
 * logic.
 */
using UnityEngine;

public class BaiTanTanWeiItemMod : MonoBehaviour {
	public GameObject shellPanel;
	public GameObject shellJz;
	public UILabel		shellJzJg;
	public GameObject shellCopper;
	public	UILabel		shellCopperJg;
	
	public GameObject otherPanel;
	public GameObject	buyBtn;
	
	public GameObject mePanel;
	public UILabel	itemName;
	public GameObject itemSprite;
	public GameObject noShellPanel;
	
	public GameObject sMePanel;
	public GameObject sShell;
	public UILabel		sUpLabel;
	public UILabel		sDownLabel;
	public GameObject sDownBtn;
	public GameObject sNoShell;
	public GameObject sUpBtn;
	
	public GameObject sOtherPanel;
	public GameObject sOtherShell;
	public GameObject sOtherBuy;
	public GameObject sOtherNoShell;
	
	public	int		roleID;
	public int pos;
	public int type;
	public int jg;
	public int itemId;	//道具Id
	
}
