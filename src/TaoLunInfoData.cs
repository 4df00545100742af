/*
 * One entry's references: name, level, content and good-count labels, two icons, a background
 * sprite, a string id and a hideBtns list.
 */
using System.Collections.Generic;
using UnityEngine;
public class TaoLunInfoData : MonoBehaviour
{
	public UILabel playerNameLbl;
	public GameObject friendIcon;
	public GameObject familyIcon;
	public UILabel playerLevelLbl;
	public UILabel contentLbl;
	public GameObject goodBtnObj;
	public UILabel goodNumLbl;
	public UISprite chatBack;
	public UITable unopenObj;
	public string taoLunId;
	public List<GameObject> hideBtns;
}
