/*
 * References for a Window with friend and enemy tables and their toggles, panels for player data,
 * search and one-key add, and label and icon arrays for player details. No code here reads them.
 */
using UnityEngine;
public class GoodFriendWindowData : Window
{
	public UITable friend;
	public UITable enemy;
	public GameObject itemMode;
	public UIToggle friendToggle;
	public UIToggle enemyToggle;
	public GameObject charDataPanel;
	public GameObject searchPlayerPanel;
	public UITable stickAndSearchTable;
	public UIInput searchNameInput;
	public UITable inBlackAndFriendAndBackTable;
	public UITable searchPlayerTable;
	public GameObject searchPlayerMode;
	public GameObject searchPlayerBtn;
	public GameObject oneKeyAddFriendBtn;
	public UITable toPlayerEventTable;
	public UILabel[] searchPlayerHomeAndLineAndMapArr;
	public GameObject deleteFriendBtn;
	public UILabel[] playerDataLabelArr;
	public GameObject[] playerJobIcoArr;
	public GameObject oneKeyAddFriendPanel;
	public UITable oneKeyAddFriendTable;
	public GameObject oneKeyAddFriendAddBtn;
	public GameObject oneKeyAddFriendbackBtn;
	public UILabel oneKeyAddFriendTitleLabel;
}
