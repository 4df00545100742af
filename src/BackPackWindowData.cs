/*
 * Holds Transform, GameObject and NGUI widget references for a Window subclass, along with a
 * string list and a delegate slot; it has no methods of its own.
 */
using UnityEngine;
using MelroLix.ARpg.Game;
using System.Collections.Generic;

public class BackPackWindowData : Window
{
	public Transform gongNemgBtn;
	public	Transform		otherPlayerPanel;
	public UITable 			playerPageTable;
	
	public Transform shuXingPanel;											//属性面板
	
	public GameObject playerPhoto;												//角色头像
	public GameObject photo;														//头像
	public GameObject photoButton;												//角色头像按钮
	public List<GameObject> equipItemList;									//装备框显示列表
	
	public	GameObject jieZhi;										//解职--假盾
	
	
	public GameObject storageButtons;										//仓库切换按钮的实列化
	public GameObject characterPlane;										//角色切换按钮的实列化
	public GameObject backpackButtons;										//背包切换按钮的实列化
	public GameObject shopButtons;											//商城界面切换
	
	public GameObject shopBtn;												//商城打开关闭
	public GameObject storageBtn;											//仓库按钮

	//仓库界面
	
	public UIDropStrip lotIn;
	public GameObject lotInSpr;
	public GameObject inBtn;												//入库按钮
	
	public GameObject baiTanBtn;
	public Transform[] opShowHide;
	
	//商城界面
	public GameObject ShopItemMod;
	public GameObject ShopItemMod1;
	
	/// <summary>
	/// Starts as an empty list, not null, when the component is created.
	/// </summary>
	public List<string> GSLevelString=new List<string>();
	
	/// <summary>
	/// Signature of the classChange callback: one int in, nothing out. classChange stays null until
	/// a handler is attached, so calling it needs a null check first.
	/// </summary>
	public delegate void						    OnChangeItemClassType(int value);
	public OnChangeItemClassType					classChange;


	public GameObject diZuoEffect;
}
