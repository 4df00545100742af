/*
 * References for a Window with two button groups, AnyMoney and Sixty, each having a main button
 * plus Get and NotGet buttons, along with name labels, display positions, tip objects and UIMix
 * power displays.
 */
using UnityEngine;
public class FirstRechargeWindowData : Window
{
	public GameObject AnyMoneyBtn;
	public GameObject AnyMoneyGetBtn;
	public GameObject AnyMoneyNotGetBtn;
	public GameObject SixtyChargeBtn;
	public GameObject SixtyGetBtn;
	public GameObject SixtyNotGetBtn;
	public GameObject CloseFirstBtn;
	public UILabel weaponName;
	public UILabel wingName;
	public UITable chargeTable;
	public Transform wingPos;
	public GameObject wingTips;
	public Transform weaponPos;
	public GameObject weaponTips;
	public GameObject wingTipsCont;
	public UILabel tipName;
	public UITable wingContentTable;
	public UIMix weaponPowner;
	public UIMix wingPowner;
}
