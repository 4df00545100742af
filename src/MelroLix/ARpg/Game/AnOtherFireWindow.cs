using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The alien fire window: the main view, the devour view with the fire backpack, and the growth
    /// and personality views. The data comes from AnOtherFireManager.
    /// </summary>
    public class AnOtherFireWindow : UIWindow
    {
        private AnOtherFireWindowData data;

        /// <summary>
        /// True while the devour view is shown.
        /// </summary>
        public bool DevourViewOpen;
        /// <summary>
        /// True while the swallow panel of the devour view is open.
        /// </summary>
        public bool is_swall_open;
        public bool isOpenChangePersonality;
        /// <summary>
        /// Step of the alien fire tutorial: 1 devour, 2 one-key devour, 3 close.
        /// </summary>
        public int guideYiHuoNum = 1;

        public override void Init()
        {
            data = AnOtherFireManager.GetInstance().GetWindowData();
            base.Init();
        }

        public override void AddListenerEvent()
        {
            base.AddListenerEvent();
            UIEventListener.Get(data.PhagocyticEntrance).onClick = OnClickDevourEntrance;
            UIEventListener.Get(data.GrowUpEntrance).onClick = OnClickGrowUpEntrance;
            UIEventListener.Get(data.OnCloseButton).onClick = OnClickeCloseWindow;
            UIEventListener.Get(data.OnReturnButton).onClick = OnClickReturn;
            UIEventListener.Get(data.OneKeyDevour).onClick = OnClickOneKeyDevour;
        }

        /// <summary>
        /// Shows the main view.
        /// </summary>
        public void InitShowMain()
        {
            data.fireMainWindow.SetActive(true);
            data.swallowFireWindow.SetActive(false);
            data.fireGrowUpView.SetActive(false);
        }

        /// <summary>
        /// One slot of the fire backpack per fire the server listed.
        /// </summary>
        public void InitDevourBackPack()
        {
            data.fireBackPack.DestroyChildren();
            for (int i = 0; i < AnOtherFireManager.GetInstance().bfire_BackList.Count; i++)
            {
                data.fireBackPack.AddItemToTable(i.ToString());
            }
            data.fireBackPack.Reposition();
        }

        public void RefreshFireDevour(bool resetScroll)
        {
            InitDevourBackPack();
            data.DevourFireViewRepont();
            if (resetScroll)
            {
                data.backPackScroll.value = 0;
            }
        }

        /// <summary>
        /// Shows how many of the fire are left in slot pos, hiding the slot at 0.
        /// </summary>
        public void UpdateFireBackPack(int pos, int fireId, int num)
        {
            Transform slot = data.fireBackPack.transform.FindChild(pos.ToString());
            if (slot == null)
            {
                return;
            }
            itemFireSpriteData slotData = slot.GetComponent<itemFireSpriteData>();
            if (slotData != null)
            {
                slotData.num.text = num.ToString();
            }
            slot.gameObject.SetActive(num > 0);
        }

        /// <summary>
        /// A devoured fire flies from pos; the wait effect shows until the server answers.
        /// </summary>
        public void OnDevourFireEffect(int iconId, Vector3 pos)
        {
            AnOtherFireManager.GetInstance().SetDevouring(true);
            data.DevourFirePos.transform.position = pos;
            data.waitDevEffect.SetActive(true);
        }

        public void CloseDevourFireEffect()
        {
            data.waitDevEffect.SetActive(false);
            AnOtherFireManager.GetInstance().SetDevouring(false);
        }

        /// <summary>
        /// Back from the devour view to the main view.
        /// </summary>
        public void ReturnViewFireWindow()
        {
            DevourViewOpen = false;
            is_swall_open = false;
            InitShowMain();
        }

        /// <summary>
        /// Back from the personality view to the growth view.
        /// </summary>
        public void ReturnViewGrowthProcess()
        {
            isOpenChangePersonality = false;
            data.FireChangePersonalityView.SetActive(false);
            data.fireGrowUpView.SetActive(true);
        }

        private void OnClickDevourEntrance(GameObject go)
        {
            DevourViewOpen = true;
            is_swall_open = true;
            data.fireMainWindow.SetActive(false);
            data.swallowFireWindow.SetActive(true);
            RefreshFireDevour(true);
        }

        private void OnClickGrowUpEntrance(GameObject go)
        {
            data.fireMainWindow.SetActive(false);
            data.fireGrowUpView.SetActive(true);
            AnOtherFireManager.GetInstance().SendFireGrowUpLine(AnOtherFireManager.GetInstance().curFireType);
        }

        private void OnClickReturn(GameObject go)
        {
            if (isOpenChangePersonality)
            {
                ReturnViewGrowthProcess();
            }
            else
            {
                ReturnViewFireWindow();
            }
        }

        public void OnClickOneKeyDevour(GameObject go)
        {
            AnOtherFireManager.GetInstance().SendOneKeyDevourFireItem();
        }

        public void OnClickeCloseWindow(GameObject go)
        {
            AnOtherFireManager.GetInstance().Close();
        }

        public override void Clean()
        {
            base.Clean();
            data = null;
        }
    }
}
