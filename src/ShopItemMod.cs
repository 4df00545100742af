/*
 * setWindowData stores the item, price and callback and wires button clicks to OnClick. While the
 * open panel is active, FixedUpdate re-clamps the count input on every physics tick. OnClick steps
 * the count or passes the clamped count to the stored callback. The count stays between 1 and the
 * lesser of 99 and hasCopper divided by the price.
 */
using UnityEngine;
using MelroLix.ARpg.Game;
using System.Text;

public class ShopItemMod: MonoBehaviour
{
	public GameObject item;
	public GameObject priceObj;
	public UILabel money;
	public UILabel itemName;
	public UISprite buyIco;
	public int goodsId;
	public int itemID;
	public int price;
	public int purchaseType;
	public int id;
	public GameObject soldOutIcon;
	public bool onSale;
	public UISprite itemIconSpr;
	public UISprite gradeIconSpr;
	public GameObject wholeItemColliderObj;
	public GameObject itemColliderObj;
	public UISprite consumeIconSpr;
	public UILabel consumePriceLbl;
	public UILabel itemCount;
	public StringBuilder uuid;
	
	//buy
	public UILabel desc;             //描述
	public UnityEngine.GameObject lookBtn;
	public UnityEngine.GameObject buyBtn;
	public Transform open;
	public UIInput inLabel;
	public UILabel zongJia;
	public GameObject addBtn;
	public GameObject removeBtn;
	public OkClick buyBtnClick;
	private const int MAX_BUY_NUM = 99;
	public int num = 1;
    int buyItemID;
    int isUseBindCopper;
    int buyCount;
    int buyPrice;
	private StringBuilder itemUuid;
	public int hasCopper;
	public StringBuilder buyItemName;
	public int itemGrade;
	
	public delegate void OkClick(int itemID,int isUseBindCopper, int buyCount,string uuid,string buyItemName,int grade);
	
	public void setWindowData(int ItemID,OkClick buyBtnUse,int buyPrices, string uuid, string itemName, int grade)
	{
		buyPrice = buyPrices;
		buyItemID = ItemID;
		buyBtnClick = buyBtnUse;
		buyCount = 1;
		itemUuid = new StringBuilder(uuid);
		buyItemName = new StringBuilder(itemName);
		itemGrade = grade;
		
		if(buyBtn != null)
		{
			UIEventListener.Get(buyBtn).onClick += OnClick;
		}
		
		// The add and remove buttons are wired only for an empty uuid; a null uuid does not equal
		// string.Empty and leaves them unwired.
		if(uuid == string.Empty)
		{
			UIEventListener.Get(addBtn).onClick += OnClick;
			UIEventListener.Get(removeBtn).onClick += OnClick;
		}
	}
	void FixedUpdate()
	{
		if(open != null && open.gameObject.activeSelf)
		{
			// Checks the public uuid field, which setWindowData does not set; when it is non-null,
			// the input is reset to num each tick before clamping.
			if (buyItemID > 0 || uuid != null)
			{
				if(uuid != null)
				{
					inLabel.value = string.Format(" {0}",num);
				}
				countMax();
			}
		}
	}
	
	private void BuyNum(int m)

	{
		inLabel.value = string.Format("{0} ", int.Parse(inLabel.value) + m);
	}
	
	private void countMax()
	
	{
		int i = 1;
		
		// Text that fails to parse, including numbers too large for int, becomes 1; the spaces
		// that BuyNum and FixedUpdate add still parse.
		if(inLabel.value != string.Empty && !int.TryParse(inLabel.value, out i))
        {
		    inLabel.value = "1";
		}
		buyCount = inLabel.value == string.Empty ? 1 : int.Parse(inLabel.value);
		// A zero price becomes 1 here so the division cannot fail; the total below still uses the
		// real price.
		int _buyPrice = buyPrice == 0 ? 1 : buyPrice;
		int maxCount = hasCopper;
		// Example: hasCopper 500 and price 20 give 25; price 3 gives 166, which is capped to 99.
		maxCount = maxCount / _buyPrice > MAX_BUY_NUM ? MAX_BUY_NUM : maxCount / _buyPrice;
		
		if (buyCount > maxCount)
        {
			
            buyCount = maxCount;
			
        }
		// This runs after the upper cap, so when hasCopper is below the price and maxCount is 0,
		// the count still ends at 1.
		if (buyCount < 1)
		{
			buyCount = 1;	
		}
        inLabel.value = buyCount.ToString();

		zongJia.text = string.Format("{0} ", buyPrice * buyCount);
	}
	
	private void OnClick(GameObject go)
	{
		
		if(go == buyBtn && buyBtnClick != null)
		{
			buyBtnClick(buyItemID, isUseBindCopper, buyCount,itemUuid.ToString(),buyItemName.ToString(),itemGrade);
		}
		
		if(go == addBtn)
		{
			BuyNum(1);
		}
		
		if(go == removeBtn)
		{
			BuyNum(-1);
		}
	}
}
