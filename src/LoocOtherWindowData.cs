/*
 * Holds table, label, UIMix and Transform references plus a list of itemSpriteData entries set in
 * the Inspector; it has no logic.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoocOtherWindowData : MonoBehaviour
{
	public UITable 			pageTable;
	public	UITable			shuXingTable;
	public UILabel 			name;
	public UILabel 			lv;
	public	UIMix			OtherBattlePowerMix;
	public List<itemSpriteData> equipItemList;				//装备框显示列表
	public GameObject playerPhoto;							//角色头像
	public GameObject photoButton;							//角色头像按钮
	public Transform rolePanel;
	public Transform shuXingPanel;
	public GameObject photo;
	public GameObject jieZhi;
}
