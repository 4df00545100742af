/*
 * Holds the recharge window's references for its first, every-day, debark, grow fund and luxury
 * panels, the vip entries and the noble display. ButtonData pairs a tab button with its point
 * marker, and vipData groups one vip entry's objects. Two read-only properties expose fixed
 * strings for the can-receive and cannot-receive states.
 */
using UnityEngine;

public class RechargeWindowData:Window {

	public GameObject clickEffect;
	public GameObject closeButton;

	public GameObject firstPanel;
	public GameObject everyPanel;
	public GameObject debarkPanel;
	public GameObject growPanel;
	public GameObject luxuryPanel;

	public UITable  firstItem;
	public UIMix  attackText;
	public GameObject  firstButton;
	public UILabel  buttonText;
	public UISprite buttonImg ;
	[System.Serializable]
	public class ButtonData
	{
		public GameObject B_button;
		public GameObject B_Point;
		public ButtonData( )
		{
			
		}
		/// <summary>
		/// Shows or hides only the point marker and leaves the button untouched; an unassigned
		/// B_Point throws.
		/// </summary>
		public void  SetPointShow( bool isShow )
		{
			B_Point.SetActive( isShow );
		}
	}
	
	public ButtonData everyData ;
	public ButtonData firstData ;
	public ButtonData debarkData ;
	public ButtonData growFundData ;
	public ButtonData luxuryFundData ;
	

	public DragPhotoContorl playerContorl ;

	public UITable everyDayTable;

	public GameObject debarkGetButton;
	public GameObject debarkGotButton;
	public UITable debarkAwardTable;
	public UILabel debarkLable;

	public GameObject growFundOpenButton;
	public GameObject growFundOpenedButton;
	public UITable growFundTable;
	public UILabel growLable;


	[System.Serializable]
	public class vipData
	{
		public GameObject B_Point;
		public GameObject B_Button;
		public GameObject B_CircleButton;
		public UISprite icon;
		public GameObject B_Red;
	}

	public vipData[] vip;


	private string canReceive = "n-一级按钮-橙色";
	private string canNotReceive = "苍穹变手游-等级礼包-不可点击按钮";

	/// <summary>
	/// Read-only: callers get the private string but cannot change it.
	/// </summary>
	public string receiveName
	{
		get { return canReceive; }
	}

	public string notReceiveName
	{
		get { return canNotReceive; }
	}


	public UILabel canGetGoods;
	//attributeList

	public UITable attributeList;
	public GameObject nobleCannotGetButton;
	public GameObject nobleCanGetButton;
	public GameObject nobleGotButton;
	public GameObject lookPrivilegeButton;
	public GameObject noble3dShow;
	public GameObject[] vip3NobleAttribute;
	public GameObject vip5NobleAttribute;
	public GameObject vip10NobleAttribute;

}
