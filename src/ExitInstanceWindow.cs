/*
 * Wires the exit button of an instance view to a confirmation dialog that asks the window manager
 * to leave, and shows a kill/total counter that it reveals on its first update.
 */
using UnityEngine;
using MelroLix.ARpg.Game;


public class ExitInstanceWindow : UIWindow
{
    private ExitInstanceWindowData windowData;

    public override void Init(Window data)
    {
        base.Init();
        this.windowData = (ExitInstanceWindowData)data;
        this.initData();
    }

    private void initData()
    {
        if(this.windowData!=null)
        {
            // This only runs when the cast in Init produced data; null data leaves the button
            // without a handler.
            UIEventListener.Get(this.windowData.exitInstBtn).onClick = new UIEventListener.VoidDelegate(this.ExitInstBtnOnClick);
        }
    }

    private void ExitInstBtnOnClick(GameObject go)
    {
        ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("退出副本"), StringUtil.GetText("是否退出副本"), new ConfirmWindowManager.BoolDelegate(this.ExitBtnClickBack), null, null, false);
    }

    private void ExitBtnClickBack(bool state, object data)
    {
        if (state)
        {
            ExitInstanceWindowManager.GetInstance().RequestLeaveFuBen();
        }
    }

    public void UpdateXuanJiInstNum(int totalNum, int killNum)
    {
        if(!this.windowData.xuanjiMonsterObj.activeInHierarchy)
        {
            this.windowData.xuanjiMonsterObj.SetActive(true);
        }
        // The kill count comes first, so 3 kills out of 10 reads "3/10".
        this.windowData.updateMonsterNum.text = string.Format("{0}/{1}", killNum, totalNum);
    }
}
