/*
 * Holds an item tips window whose parts sit in the serializable ItemTipData, plus the window root
 * and a lock object. Two write-only properties switch between the normal and disabled use buttons.
 * SetUseButtonText labels whichever of them is active, so the button state must be set before the
 * text.
 */
using System;
using UnityEngine;
public class ItemTipWindowData : Window
{
	[Serializable]
	public class ItemTipData
	{
		public GameObject CloseBtn;
		public UIWrap BGWrap;
		public UITable content;
		public UISprite itemIco;
		public UISprite grade;
		public UILabel itemName;
		public UILabel lv;
		public UILabel text;
		public UILabel bindable;
		public UILabel price;
		public GameObject useNormalBtn;
		public GameObject useDisableBtn;
		public GameObject batchBtn;
		public GameObject buttons;
		public int modelID;
		public int itemPos;
		public GameObject TanWeiItemBuy;
		public GameObject TanWeiItemLook;
		public UISprite tipsBackGround;
		public UILabel tipsLabel;
		public UISprite goodsSprite;
		public UILabel rpDres;
		public GameObject shoujiaObj;
		public GameObject bangDingObj;
		public GameObject levelObj;
		public GameObject totalCountObject;
		public UILabel totalCountLabel;
		public GameObject yunbiaoPriceContainer;
		public UILabel yunBiaoPriceLabel;
	}
	public ItemTipWindowData.ItemTipData itemTipsData;
	public GameObject itemTipsWindow;
	public GameObject lockScene;
	/// <summary>
	/// true shows the normal button; false hides both. This setter never shows the disabled button.
	/// </summary>
	public bool useButtonActive
	{
		set
		{
			if (value)
			{
				this.itemTipsData.useNormalBtn.SetActive(true);
				this.itemTipsData.useDisableBtn.SetActive(false);
			}
			else
			{
				this.itemTipsData.useNormalBtn.SetActive(false);
				this.itemTipsData.useDisableBtn.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Unlike useButtonActive, false swaps to the disabled button instead of hiding both.
	/// </summary>
	public bool useButtonEnable
	{
		set
		{
			if (value)
			{
				this.itemTipsData.useNormalBtn.SetActive(true);
				this.itemTipsData.useDisableBtn.SetActive(false);
			}
			else
			{
				this.itemTipsData.useNormalBtn.SetActive(false);
				this.itemTipsData.useDisableBtn.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Writes to the first UILabel under each active button. If both are hidden, nothing changes,
	/// and text set before a later state switch stays on the button that was active then.
	/// </summary>
	public void SetUseButtonText(string text)
	{
		if (this.itemTipsData.useNormalBtn.activeSelf)
		{
			this.itemTipsData.useNormalBtn.GetComponentInChildren<UILabel>().text = text;
		}
		if (this.itemTipsData.useDisableBtn.activeSelf)
		{
			this.itemTipsData.useDisableBtn.GetComponentInChildren<UILabel>().text = text;
		}
	}
}
