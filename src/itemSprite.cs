using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

/// <summary>
/// Script of an item icon (a backpack cell, a reward, a shop good). It shows an ItemInfo in the
/// widgets of the itemSpriteData beside it and, when clicked, the item's tips.
/// </summary>
public class itemSprite : MonoBehaviour
{
    /// <summary>
    /// Quality frame icon id of each grade 0 to 9; 0 means no frame. Paired grades share a frame.
    /// </summary>
    public static int[] GSLevelID = new int[] { 0, 4101, 4102, 4102, 4103, 4103, 4104, 4104, 4105, 4105 };

    public ItemInfo itemInfo;       //显示的物品，空格子为null
    public int itemPos;             //所在格子
    public int m_itemId;            //物品表id，空格子为0
    public int itemNumber;          //数量
    public bool isShowTip = true;   //点击时是否显示tips

    private itemSpriteData m_itemData;
    private bool isFromPlayer;      //是玩家自己的物品(tips显示操作按钮)

    /// <summary>
    /// The widgets of this icon, found on the same GameObject.
    /// </summary>
    public itemSpriteData itemData
    {
        get
        {
            if (m_itemData == null)
            {
                m_itemData = GetComponent<itemSpriteData>();
            }
            return m_itemData;
        }
    }

    public UILabel itemNum
    {
        get { return itemData != null ? itemData.itemNum : null; }
    }

    public UISprite isOpenActive
    {
        get { return itemData != null ? itemData.isOpenActive : null; }
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += OnClick;
    }

    private void OnClick(GameObject go)
    {
        // The backpack picks its cells by a ray and calls OnClickUseItem itself.
        if (NBackPackWindowManager.GetInstance().IsOpen && itemPos > 100)
        {
            return;
        }
        if (isShowTip && itemInfo != null)
        {
            OnClickUseItem();
        }
    }

    /// <summary>
    /// Empties the cell. isLock shows the lock of a cell not opened yet.
    /// </summary>
    public void Init(bool isShowNum, bool isLock, bool isSelected)
    {
        itemInfo = null;
        m_itemId = 0;
        itemNumber = 0;
        if (itemData == null)
        {
            return;
        }
        SetActive(itemData.itemIcon, false);
        SetActive(itemData.itemQuality, false);
        SetActive(itemData.bindAble, false);
        SetActive(itemData.itemNum, isShowNum);
        if (itemData.itemNum != null)
        {
            itemData.itemNum.text = string.Empty;
        }
        if (itemData.isOpenActive != null)
        {
            itemData.isOpenActive.alpha = isLock ? 1f : 0f;
        }
        SetActive(itemData.selected, isSelected);
        SetActive(itemData.selected2, false);
        SetActive(itemData.upArrow, false);
        SetActive(itemData.downArrow, false);
        SetActive(itemData.notTheSameOcc, false);
    }

    /// <summary>
    /// Shows an item: icon, quality frame, bind mark and, with showNum, its count when above one.
    /// A null info empties the cell. showDrill shows the count even for a single piece;
    /// isFromPlayer marks an item the player holds, whose tips offer its actions.
    /// </summary>
    public void SetItemInfo(ItemInfo info, bool showNum = true, bool showDrill = false, bool isFromPlayer = false)
    {
        if (info == null)
        {
            Init(showNum, false, false);
            return;
        }
        itemInfo = info;
        m_itemId = info.ModelID;
        itemNumber = info.ItemNum;
        this.isFromPlayer = isFromPlayer || info.ItemRoleId != 0;
        if (itemData == null)
        {
            return;
        }
        if (itemData.isOpenActive != null)
        {
            itemData.isOpenActive.alpha = 0f;
        }
        if (itemData.itemIcon != null)
        {
            SetActive(itemData.itemIcon, true);
            itemData.itemIcon.color = Color.white;
            IconManager.SetItemIcon(ResourcesReferenceTypeEnum.Item, itemData.itemIcon, info.ModelID);
        }
        Table_ItemContent content = TableManager.GetItemContent(info.ModelID);
        int grade = content != null ? content.grade : info.GSLevel;
        if (itemData.itemQuality != null)
        {
            bool hasFrame = grade > 0 && grade < GSLevelID.Length && GSLevelID[grade] > 0;
            SetActive(itemData.itemQuality, hasFrame);
            if (hasFrame)
            {
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Item, itemData.itemQuality, GSLevelID[grade]);
            }
        }
        SetActive(itemData.bindAble, info.ItemIsBinding);
        if (showNum)
        {
            SetItemNum(info.ItemNum, showDrill);
        }
        else
        {
            SetActive(itemData.itemNum, false);
        }
    }

    /// <summary>
    /// Shows an item of the given model that the player has to spend or will get.
    /// </summary>
    public void SetConsumeItem(int modelId, int num, bool showNum = true)
    {
        ItemInfo info = new ItemInfo(modelId);
        info.ItemNum = num;
        SetItemInfo(info, showNum);
    }

    /// <summary>
    /// Sets the count. A count of one or less is hidden unless showOne is set.
    /// </summary>
    public void SetItemNum(int num, bool showOne = true)
    {
        itemNumber = num;
        if (itemData == null || itemData.itemNum == null)
        {
            return;
        }
        bool show = num > 1 || showOne;
        SetActive(itemData.itemNum, show);
        itemData.itemNum.text = show ? num.ToString() : string.Empty;
    }

    /// <summary>
    /// Sets the quality frame by sprite name; an empty name hides it.
    /// </summary>
    public void SetItemQuality(string spriteName)
    {
        if (itemData == null || itemData.itemQuality == null)
        {
            return;
        }
        SetActive(itemData.itemQuality, !string.IsNullOrEmpty(spriteName));
        itemData.itemQuality.spriteName = spriteName;
    }

    /// <summary>
    /// A locked backpack cell asks to open the cells up to it; an item shows its tips.
    /// </summary>
    public void OnClickUseItem()
    {
        if (itemData != null && itemData.isOpenActive != null && itemData.isOpenActive.alpha >= 0.5f)
        {
            OpenBackPack(itemPos - (NBackPackWindowManager.GetInstance().openBackPackCount + 100));
            return;
        }
        if (itemInfo == null || !isShowTip)
        {
            return;
        }
        if (isFromPlayer && itemInfo.ItemPos > 0)
        {
            ItemTipsWindowManager.GetInstance.ShowPlayerSelfItemTips(itemInfo.ItemPos);
        }
        else
        {
            ItemTipsWindowManager.GetInstance.ShowItemTips(itemInfo.ModelID);
        }
    }

    /// <summary>
    /// Asks the server to open the next count backpack cells.
    /// </summary>
    public void OpenBackPack(int count)
    {
        NBackPackWindowManager manager = NBackPackWindowManager.GetInstance();
        if (count <= 0 || manager.openBackPackCount >= manager.BackPackMaxCount)
        {
            return;
        }
        int lastPos = 100 + Mathf.Min(manager.openBackPackCount + count, manager.BackPackMaxCount);
        manager.openPos = new System.Collections.Generic.List<int>();
        for (int pos = lastPos; pos > 100 + manager.openBackPackCount; pos--)
        {
            manager.openPos.Add(pos);
        }
        manager.SendExpandBackPackCont((short)lastPos, 0, 0);
    }

    private static void SetActive(Component widget, bool active)
    {
        if (widget != null)
        {
            widget.gameObject.SetActive(active);
        }
    }

    private static void SetActive(GameObject obj, bool active)
    {
        if (obj != null)
        {
            obj.SetActive(active);
        }
    }
}
