/*
 * Groups the mail window's inspector references into five serializable panels: mail list, reading,
 * writing, contact picker and a confirm dialog. Each panel extends MailUI, so it carries its own
 * root object, tab button and tab foreground. The only behaviour is a relay:
 * OnInputGoldCoinsChangeEvent invokes whatever handler other code has placed in
 * InputChangeContent.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailWindowData : Window
{
	public GameObject goodsTemplateObj;
	public MailListUI mailListUI;
	public ReadMailUI readMailUI;
	public WriteMailUI writeListUI;
	public ContactUI contactUI;
	public DialogUI dialogUI;

	public delegate void VoidDelegate();
	/// <summary>
	/// A plain delegate field, not an event, so any holder can overwrite or clear it; assigning
	/// with = replaces every earlier handler.
	/// </summary>
	public VoidDelegate InputChangeContent;

	/// <summary>
	/// Does nothing when no handler is assigned, so a gold-coin change with no listener is dropped
	/// without error.
	/// </summary>
	public void OnInputGoldCoinsChangeEvent()
	{
		if (InputChangeContent != null)
		{
			InputChangeContent();
		}
	}


	[System.Serializable]
	public class MailUI
	{
		public GameObject currentUIObj;

		public GameObject tabBtnObj;
		public GameObject tabFGObj;
	}

	[System.Serializable]
	public class MailListUI : MailUI
	{
		public GameObject showUnreadBtnObj;

		public GameObject batchBtnObj;
		public UILabel batchBtnDesLbl;

		public GameObject selectAllBtnObj;
		public UISprite selectAllBtnBgSpt;
		public UILabel selectAllBtnDesLbl;


		public GameObject deleteBtnObj;
		public UISprite deleteBtnBgSpt;
		public UILabel deleteBtnDesLbl;


		public UITable mailParentTable;
		public GameObject noMailTipObj;
		public GameObject mailTemplateObj;


		public GameObject moreBtnObj;
	}

	[System.Serializable]
	public class ReadMailUI : MailUI
	{
		public UILabel senderNameLbl;
		public GameObject senderSign_Personal;
		public GameObject senderSign_Official;
		public GameObject systemFlagObj;
		public UILabel mailContentLbl;

		public UITable accessoryTable;
		public GameObject deleteBtnObj;
		public GameObject getAccessoryBtnObj;
		public UISprite getAccessoryBtnBgSpt;
		public UILabel getAccessoryBtnDesLbl;

		public UILabel goldsCoinsLbl;

		public GameObject replyBtnObj;
		public UISprite replyBtnBgSpt;
		public UILabel replyBtnDesLbl;
	}

	[System.Serializable]
	public class WriteMailUI : MailUI
	{
		public UIInput receiverNameInput;

		public GameObject selectReceiverBtnObj;

		public UIInput mailContentInput;

		
		/// <summary>
		/// Goods slots for the attachments of the mail being written; the dialog panel keeps its
		/// own separate list.
		/// </summary>
		public List<GoodsInfoData> accessoryList;

		public UIInput goldCoinsInput;

		public UITable myGoodsTable;

		public GameObject noGoodsTipsObj;

		public GameObject sendBtnObj;

		public GameObject openContactHideNormalObj;


		public UITable friendsTable;
		public UITable jiaZuTable;
		public GameObject receiverTemplateObj;
	}

	[System.Serializable]
	public class ContactUI : MailUI
	{
		public UITable friendsParentTable;
		public UITable jiaZuMemberParentTable;

		public GameObject contactTemplateObj;
	}

	[System.Serializable]
	public class DialogUI : MailUI
	{
		public UILabel contentLbl;

		public UILabel goldCoinsLbl;

		public List<GoodsInfoData> accessoryList;

		public GameObject okBtnObj;
		public GameObject cancelBtnObj;
		public GameObject closeBtnObj;
	}


}
