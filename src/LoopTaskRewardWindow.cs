/*
 * Shows the rewards for a finished loop-task case. During Init it reads the case id, progress
 * counts, description and item list from the LoopTaskRewardManager singleton, then fills the
 * title, description and reward table. The manager must hold these values before the window is
 * built, because the window reads them only once.
 */
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Config;
using UnityEngine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
public class LoopTaskRewardWindow : UIWindow
{
	private LoopTaskRewardWindowData  windowData;
	
	public override void Init(Window data)
	{
		// Listeners are wired before the data is filled in, because SetRewardData can close the
		// window early.
		base.Init ();
		this.windowData = (LoopTaskRewardWindowData)data;
		InitListener ();
		SetRewardData ();
	}

	private void SetRewardData()
	{
		Table_LoopTaskInfo loopInfo = TableManager.GetLoopTaskInfo (LoopTaskRewardManager.GetInstance ().curCaseID);
		// When the table has no row for the case id, the window closes itself through the manager
		// and nothing is filled in.
		if (loopInfo == null) {
			LoopTaskRewardManager.GetInstance ().Close ();
			return;
		}
		windowData.titleLbl.text = string.Format ("[b0f5ff]{0}({1}/{2})",loopInfo.title, LoopTaskRewardManager.GetInstance ().curCaseNum,LoopTaskRewardManager.GetInstance().caseMaxNum);
		windowData.titleDesLbl.text = LoopTaskRewardManager.GetInstance ().caseOverDes;
		windowData.caseRewardTbl.DestroyChildren ();
		for (int i = 0; i < LoopTaskRewardManager.GetInstance().itemInfoList.Count; i++) 
		{
			// Entries with item id 0 are skipped, but the loop index is still used as the row
			// name, so the row names can have gaps.
			if (LoopTaskRewardManager.GetInstance().itemInfoList[i].itemId == 0)
				continue;
			GameObject caseTarget = windowData.caseRewardTbl.AddItemToTable (i.ToString(), -1);
			itemSprite item = caseTarget.GetComponent<itemSprite> ();
			ItemInfo info = new ItemInfo(LoopTaskRewardManager.GetInstance().itemInfoList[i].itemId);
			info.ItemNum = LoopTaskRewardManager.GetInstance().itemInfoList[i].itemNum;
			info.ItemIsBinding = LoopTaskRewardManager.GetInstance().itemInfoList[i].isbind;
			item.SetItemInfo(info,true,false,false);
		}
		// Progress at or past the maximum, for example 10/10, shows the complete button, whose
		// click only closes the window. At 3/10 the next button shows instead.
		if (LoopTaskRewardManager.GetInstance ().curCaseNum >= LoopTaskRewardManager.GetInstance ().caseMaxNum) {
			windowData.completeAllCaseBtn.SetActive(true);
			windowData.nextCaseBtn.SetActive(false);
		}
		else
		{
			windowData.completeAllCaseBtn.SetActive(false);
			windowData.nextCaseBtn.SetActive(true);
		}
	}
	
	private void InitListener()
	{
		UIEventListener.Get(windowData.closeBtn).onClick = CloseBtnOnClick;
		UIEventListener.Get (windowData.completeAllCaseBtn).onClick = CloseBtnOnClick;
		UIEventListener.Get (windowData.nextCaseBtn).onClick = NextBtnOnClick;
	}
	
	private void NextBtnOnClick(GameObject go)
	{
		// The reward window closes before the loop task window is asked to open.
		LoopTaskRewardManager.GetInstance ().Close ();
		LoopTaskWindowManager.GetInstance ().OpenLoopTask ();
	}
	
	private void CloseBtnOnClick(GameObject go)
	{
		LoopTaskRewardManager.GetInstance ().Close ();
	}
	
	public override void Clean()
	{
		base.Clean ();
		windowData = null;
	}
}
