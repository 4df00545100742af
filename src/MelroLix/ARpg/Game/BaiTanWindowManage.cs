using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The player market stall (摆摊): the stall list the server reports by pages, the stall being
    /// looked at (another player's, or the player's own with the unbound backpack items to put up),
    /// and the window showing them. Its requests (100003, 100005, 100007, 100026, 100028) are
    /// chosen next to their replies (see NetBaiTanBack).
    /// </summary>
    public class BaiTanWindowManage : BaseUIWindowManager
    {
        private static BaiTanWindowManage instance;
        private BaiTanWindowData data;

        /// <summary>
        /// The stall list page (100004).
        /// </summary>
        public BaiTanTanWeiBaseInfo tanWeiInfo;
        /// <summary>
        /// The stall being looked at (100006): another player's or the own one.
        /// </summary>
        public BaiTanOneTanWeiInfo oneTanWeiInfo;
        /// <summary>
        /// The goods list last sent (100018).
        /// </summary>
        public object goodsInfo;
        /// <summary>
        /// A stall shared in chat (100024).
        /// </summary>
        public BaiTanToChatInfo chatInfo;
        /// <summary>
        /// The good last sold or put up (100027, 100029).
        /// </summary>
        public BaiTanShellBaseInfo shellInfo;
        /// <summary>
        /// Ids of the stall entries taken off (100038).
        /// </summary>
        public List<int> removedIds = new List<int>();
        /// <summary>
        /// Which button of an item tip was clicked: 0 buy, 1 look.
        /// </summary>
        public int tipsType;
        /// <summary>
        /// The good of the shown stall whose tip or buy button was clicked.
        /// </summary>
        private BaiTanShellBaseInfo selectGood;
        /// <summary>
        /// The backpack cell whose item is being put up.
        /// </summary>
        private int shellItemPos;

        public static BaiTanWindowManage GetInstance()
        {
            if (instance == null)
            {
                instance = new BaiTanWindowManage();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/BaitanWindow";
            FullScreen = true;
            LoadDiKuangWindow = true;
        }

        /// <summary>
        /// A stall button of an item tip: the stall opens, or stays open, for the item; buy (0) opens
        /// the buy panel of the good whose tip shows.
        /// </summary>
        public void TipsBtnClick(int type)
        {
            tipsType = type;
            if (!IsOpen)
            {
                Open();
            }
            else if (type == 0 && selectGood != null)
            {
                ShowBuyItem();
            }
        }

        public void rev100004(BaiTanTanWeiBaseInfo info)
        {
            tanWeiInfo = info;
            ShowList();
        }

        public void rev100006(BaiTanOneTanWeiInfo info)
        {
            oneTanWeiInfo = info;
            ShowTanWei();
        }

        /// <summary>
        /// The stall was reset: what was known of it is dropped.
        /// </summary>
        public void rev100010()
        {
            tanWeiInfo = null;
            removedIds.Clear();
        }

        public void rev100018(object info)
        {
            goodsInfo = info;
        }

        public void rev100024(BaiTanToChatInfo info)
        {
            chatInfo = info;
        }

        /// <summary>
        /// A good of the shown stall sold: its count left replaces the shown one.
        /// </summary>
        public void rev100027(BaiTanShellBaseInfo info)
        {
            shellInfo = info;
            if (oneTanWeiInfo != null)
            {
                for (int i = 0; i < oneTanWeiInfo.goods.Count; i++)
                {
                    if (oneTanWeiInfo.goods[i].pos == info.pos)
                    {
                        oneTanWeiInfo.goods[i] = info;
                    }
                }
                ShowTanWei();
            }
        }

        /// <summary>
        /// A good put up on the own stall.
        /// </summary>
        public void rev100029(BaiTanShellBaseInfo info)
        {
            shellInfo = info;
            if (oneTanWeiInfo != null && IsSelf(oneTanWeiInfo.roleId))
            {
                oneTanWeiInfo.goods.Add(info);
                ShowTanWei();
            }
        }

        public void rev100038(int removeID)
        {
            removedIds.Add(removeID);
        }

        /// <summary>
        /// The put-up button of a backpack item's tip (its use button, 放置, while the own stall
        /// shows): the price and count panel for that item.
        /// </summary>
        public void ShowShellItem(int itemPos)
        {
            ItemInfo item = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)itemPos);
            if (data == null || item == null)
            {
                return;
            }
            shellItemPos = itemPos;
            data.tipIitemName.text = ItemName(item.ModelID);
            data.tipIJgInput.value = string.Empty;
            data.tipINumInput.value = item.ItemNum.ToString();
            data.tipIshellItem.SetActive(true);
        }

        private void InitUI()
        {
            for (int i = 0; i < data.mPagle.children.Count; i++)
            {
                UIEventListener.Get(data.mPagle.children[i].gameObject).onClick = OnClickPage;
            }
            UIEventListener.Get(data.lUpPageBtn).onClick = OnClickListPage;
            UIEventListener.Get(data.lDownPageBtn).onClick = OnClickListPage;
            UIEventListener.Get(data.tStartBtn).onClick = OnClickSell;
            UIEventListener.Get(data.tStopBtn).onClick = OnClickSell;
            UIEventListener.Get(data.tipIShellBtn).onClick = OnClickShellItem;
            UIEventListener.Get(data.tipIshellItemCloseBtn).onClick = OnClickClosePanel;
            UIEventListener.Get(data.tipBbuyBtn).onClick = OnClickBuyItem;
            UIEventListener.Get(data.tipBbuyItemCloseBtn).onClick = OnClickClosePanel;
            data.lListTable.itemTemplate = data.baiTanTanWeiLieBiaoMod;
            data.tItemList.itemTemplate = data.baiTanTanWeiItemMod[0];
            ShowPage(0);
            RequestList(1);
        }

        private void ShowPage(int page)
        {
            for (int i = 0; i < data.mShowHide.Length; i++)
            {
                data.mShowHide[i].SetActive(i == page);
            }
        }

        private void OnClickPage(GameObject go)
        {
            int page = data.mPagle.children.IndexOf(go.transform);
            if (page == 0)
            {
                ShowPage(0);
                RequestList(tanWeiInfo != null ? tanWeiInfo.page : 1);
            }
            else
            {
                RequestTanWei(PlayerGameInfo.GetInst().Data.IndexID);
            }
        }

        private void OnClickListPage(GameObject go)
        {
            if (tanWeiInfo == null)
            {
                return;
            }
            int page = tanWeiInfo.page + (go == data.lDownPageBtn ? 1 : -1);
            if (page >= 1 && page <= tanWeiInfo.maxPage)
            {
                RequestList(page);
            }
        }

        private void ShowList()
        {
            if (data == null || tanWeiInfo == null)
            {
                return;
            }
            data.lListTable.DestroyChildren(true);
            for (int i = 0; i < tanWeiInfo.list.Count; i++)
            {
                GameObject row = data.lListTable.AddItemToTable(tanWeiInfo.list[i].roleId.ToString());
                row.GetComponent<UILabel>().text = tanWeiInfo.list[i].name;
                UIEventListener.Get(row).onClick = OnClickListRow;
            }
            data.lListTable.Reposition();
            data.lpageTxt.text = tanWeiInfo.page + "/" + tanWeiInfo.maxPage;
        }

        private void OnClickListRow(GameObject go)
        {
            RequestTanWei(int.Parse(go.name));
        }

        /// <summary>
        /// The stall page: the stall's name and goods; the own stall adds its start or stop button
        /// and the unbound backpack items to put up.
        /// </summary>
        private void ShowTanWei()
        {
            if (data == null || oneTanWeiInfo == null)
            {
                return;
            }
            bool self = IsSelf(oneTanWeiInfo.roleId);
            ShowPage(1);
            data.tName.text = oneTanWeiInfo.name;
            data.tItemList.DestroyChildren(true);
            for (int i = 0; i < oneTanWeiInfo.goods.Count; i++)
            {
                BaiTanShellBaseInfo good = oneTanWeiInfo.goods[i];
                if (good.num <= 0)
                {
                    continue;
                }
                BaiTanTanWeiItemMod mod = data.tItemList.AddItemToTable(good.pos.ToString()).GetComponent<BaiTanTanWeiItemMod>();
                mod.roleID = oneTanWeiInfo.roleId;
                mod.pos = good.pos;
                mod.type = good.moneyType;
                mod.jg = good.price;
                mod.itemId = good.itemId;
                mod.itemName.text = ItemName(good.itemId) + " x" + good.num;
                mod.shellCopper.SetActive(good.moneyType == 1);
                mod.shellCopperJg.text = good.price.ToString();
                mod.shellJz.SetActive(good.moneyType != 1);
                mod.shellJzJg.text = good.price.ToString();
                mod.mePanel.SetActive(self);
                mod.otherPanel.SetActive(!self);
                UIEventListener.Get(mod.itemSprite).onClick = OnClickGood;
                UIEventListener.Get(mod.buyBtn).onClick = OnClickGood;
            }
            data.tItemList.Reposition();
            data.tStartBtn.SetActive(self && !oneTanWeiInfo.isSelling);
            data.tStopBtn.SetActive(self && oneTanWeiInfo.isSelling);
            data.tBackpack.SetActive(self);
            BackPackManager.GetInstance().openPanelType = self ? eOpenPart.eBPT_CheckOut : eOpenPart.eBPT_ATSTOREOpen;
            data.tBackpackTable.DestroyChildren(true);
            if (self)
            {
                List<ItemInfo> items = PlayerGameInfo.GetInst().GoodsInfo.GetUnBindItemList();
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].ItemPos <= 14)
                    {
                        continue;
                    }
                    GameObject cell = data.tBackpackTable.AddItemToTable(items[i].ItemPos.ToString());
                    cell.GetComponent<UILabel>().text = ItemName(items[i].ModelID) + " x" + items[i].ItemNum;
                    UIEventListener.Get(cell).onClick = OnClickBackpackItem;
                }
                data.tBackpackTable.Reposition();
            }
        }

        /// <summary>
        /// A good's icon shows its tip (with the stall's buy and look buttons); its buy button the
        /// buy panel.
        /// </summary>
        private void OnClickGood(GameObject go)
        {
            BaiTanTanWeiItemMod mod = null;
            for (int i = 0; i < data.tItemList.children.Count; i++)
            {
                BaiTanTanWeiItemMod row = data.tItemList.children[i].GetComponent<BaiTanTanWeiItemMod>();
                if (row.itemSprite == go || row.buyBtn == go)
                {
                    mod = row;
                }
            }
            selectGood = oneTanWeiInfo.goods.Find(g => g.pos == mod.pos);
            if (go == mod.buyBtn)
            {
                ShowBuyItem();
                return;
            }
            ItemInfo info = new ItemInfo(mod.itemId);
            info.ItemRoleId = mod.roleID;
            info.ItemNum = selectGood.num;
            ItemTipWindowManager.GetInstance().ShowItemTips(info);
        }

        private void OnClickBackpackItem(GameObject go)
        {
            ItemTipsWindowManager.GetInstance.ShowPlayerSelfItemTips(short.Parse(go.name));
        }

        private void ShowBuyItem()
        {
            if (data == null || selectGood == null)
            {
                return;
            }
            data.tipBname.text = ItemName(selectGood.itemId);
            data.tipBItemByCopper.SetActive(selectGood.moneyType == 1);
            data.tipBitemByCopperJg.text = selectGood.price.ToString();
            data.tipBItemByJz.SetActive(selectGood.moneyType != 1);
            data.tipBitemByJzJg.text = selectGood.price.ToString();
            data.tipBbuyItem.SetActive(true);
        }

        private void OnClickClosePanel(GameObject go)
        {
            data.tipIshellItem.SetActive(false);
            data.tipBbuyItem.SetActive(false);
        }

        //购买: 100026, the stall's owner, the good's slot, one piece
        private void OnClickBuyItem(GameObject go)
        {
            data.tipBbuyItem.SetActive(false);
            RequestCommand request = new RequestCommand();
            request.add(100026);
            request.add(oneTanWeiInfo.roleId);
            request.add(selectGood.pos);
            request.add(1);
            Net.VSendMessage(request);
        }

        //上架: 100028, the backpack cell, count, money type (1 gold, 2 diamonds), price
        private void OnClickShellItem(GameObject go)
        {
            int price;
            int num;
            int.TryParse(data.tipIJgInput.value, out price);
            int.TryParse(data.tipINumInput.value, out num);
            data.tipIshellItem.SetActive(false);
            RequestCommand request = new RequestCommand();
            request.add(100028);
            request.add((short)shellItemPos);
            request.add(num);
            request.add((byte)(data.tipIMoreySel.value ? 2 : 1));
            request.add(price);
            Net.VSendMessage(request);
        }

        //开始/停止摆摊: 100007, 1 starts, 0 stops
        private void OnClickSell(GameObject go)
        {
            RequestCommand request = new RequestCommand();
            request.add(100007);
            request.add((byte)(go == data.tStartBtn ? 1 : 0));
            Net.VSendMessage(request);
        }

        //摊位列表: 100003, the page
        private void RequestList(int page)
        {
            RequestCommand request = new RequestCommand();
            request.add(100003);
            request.add((short)page);
            Net.VSendMessage(request);
        }

        //摊位: 100005, its owner's role id
        private void RequestTanWei(int roleId)
        {
            RequestCommand request = new RequestCommand();
            request.add(100005);
            request.add(roleId);
            Net.VSendMessage(request);
        }

        private bool IsSelf(int roleId)
        {
            return roleId == PlayerGameInfo.GetInst().Data.IndexID;
        }

        private string ItemName(int itemId)
        {
            MelroLix.ARpg.GameInfo.Table.Table_ItemContent item = MelroLix.ARpg.GameInfo.Table.TableManager.GetItemContent(itemId);
            return item != null ? item.name : string.Empty;
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<BaiTanWindowData>(m_aObj);
                tm = data;
                InitUI();
            }
            OnOpenCallBack();
        }

        public override void Close()
        {
            if (data != null)
            {
                BackPackManager.GetInstance().openPanelType = eOpenPart.eBPT_ItemOpen;
            }
            base.Close();
            data = null;
            oneTanWeiInfo = null;
            selectGood = null;
        }
    }
}
