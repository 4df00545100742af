using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The first top-up window. Each reward tier (0 any amount, 1 sixty) shows its top-up button,
    /// its claim button or its not-claimable button, by the tier's state.
    /// </summary>
    public class FirstRechargeWindow : UIWindow
    {
        private FirstRechargeWindowData data;

        public override void Init(Window dat)
        {
            data = (FirstRechargeWindowData)dat;
            base.Init();
        }

        public override void AddListenerEvent()
        {
            base.AddListenerEvent();
            UIEventListener.Get(data.CloseFirstBtn).onClick = OnClickClose;
            UIEventListener.Get(data.AnyMoneyBtn).onClick = OnClickCharge;
            UIEventListener.Get(data.SixtyChargeBtn).onClick = OnClickCharge;
        }

        private void OnClickClose(GameObject go)
        {
            FirstRechargeWindowManager.GetInstance().Close();
        }

        /// <summary>
        /// Going to top up closes this window for the top-up window.
        /// </summary>
        private void OnClickCharge(GameObject go)
        {
            FirstRechargeWindowManager.GetInstance().Close();
            RechargeWindowManager.GetInstance().Open();
        }

        /// <summary>
        /// state 0: can be claimed; 1: claimed; otherwise not topped up yet.
        /// </summary>
        public void SetBtnState(byte index, sbyte state)
        {
            if (data == null)
            {
                return;
            }
            GameObject chargeBtn = index == 0 ? data.AnyMoneyBtn : data.SixtyChargeBtn;
            GameObject getBtn = index == 0 ? data.AnyMoneyGetBtn : data.SixtyGetBtn;
            GameObject notGetBtn = index == 0 ? data.AnyMoneyNotGetBtn : data.SixtyNotGetBtn;
            chargeBtn.SetActive(state != 0 && state != 1);
            getBtn.SetActive(state == 0);
            notGetBtn.SetActive(state == 1);
        }

        public void Close()
        {
            Close(true);
            Clean();
        }

        public override void Clean()
        {
            base.Clean();
            data = null;
        }
    }
}
