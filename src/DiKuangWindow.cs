/*
 * Handles the buttons of a frame window: close, back, add-copper, add-JZ and ZhanLi. Init hooks
 * these buttons and installs this window's OpenAddCopper and OpenAddJZ as the host's
 * copperAddOnClick and jzAddOnClick delegates. The click handlers read those delegates back from
 * DiKuangWindowManager.GetInstance(). Close and back are refused with a message while the
 * manager's IsBtnCanResponse is false.
 */
using MelroLix.ARpg.Game;
using UnityEngine;

public class DiKuangWindow : UIWindow
{
	public DiKuangWindowData windowData;

	public DiKuangWindowManager m_iHost;

	public DiKuangWindow()
	{
	}

	/// <summary>
	/// m_iHost must be set before Init, since the delegates are stored on it. zhanLiBtn's handler
	/// is assigned with = and so replaces any earlier one, while the other buttons add theirs with
	/// +=.
	/// </summary>
	public override void Init(Window data)
	{
		base.Init();
		this.windowData = (DiKuangWindowData)((object)data);
		UIEventListener.Get(this.windowData.m_aClose).onClick += new UIEventListener.VoidDelegate(this.OnClickClose);
		UIEventListener.Get(this.windowData.breakBtn).onClick += new UIEventListener.VoidDelegate(this.OnBack);
		UIEventListener.Get(this.windowData.addCopperBtn).onClick += new UIEventListener.VoidDelegate(this.OnAddCopper);
		UIEventListener.Get(this.windowData.addJzBtn).onClick += new UIEventListener.VoidDelegate(this.OnAddJZ);
		UIEventListener.Get(this.windowData.zhanLiBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickZhanLi);
		this.m_iHost.copperAddOnClick = new DiKuangWindowManager.CopperAddDelegate(this.OpenAddCopper);
		this.m_iHost.jzAddOnClick = new DiKuangWindowManager.JzDelegate(this.OpenAddJZ);
	}

	private void OnClickZhanLi(GameObject obj)
	{
		ZhanLiTipsWindowManager.GetInst().Open();
	}

	public void OnClickClose(GameObject g)
	{
		if (this.windowData != null && this.windowData.closeSound != null)
		{
			SoundManager.Play(this.windowData.closeSound.Id, WindowSoundSource.MainWindow, true);
		}
		if (!DiKuangWindowManager.GetInstance().IsBtnCanResponse)
		{
			SystemMessageManager.GetInst().Msg(StringUtil.GetText("当前不能进行此操作！"), false, false);
			return;
		}
		// Any open ConfirmWindowManager dialog is closed after the host closes.
		this.m_iHost.OnClickClose(true, null);
		if (ConfirmWindowManager.GetInstance.IsOpen)
		{
			ConfirmWindowManager.GetInstance.Close();
		}
	}

	private void OnBack(GameObject g)
	{
		if (this.windowData != null && this.windowData.backSound != null)
		{
			SoundManager.Play(this.windowData.backSound.Id, WindowSoundSource.MainWindow, true);
		}
		if (!DiKuangWindowManager.GetInstance().IsBtnCanResponse)
		{
			SystemMessageManager.GetInst().Msg(StringUtil.GetText("当前不能进行此操作！"), false, false);
			return;
		}
		// A set backOnClick replaces the default back action; without one, back closes the window
		// just like the close button.
		if (DiKuangWindowManager.GetInstance().backOnClick != null)
		{
			DiKuangWindowManager.GetInstance().backOnClick();
			if (ConfirmWindowManager.GetInstance.IsOpen)
			{
				ConfirmWindowManager.GetInstance.Close();
			}
		}
		else
		{
			DiKuangWindowManager.GetInstance().OnClickClose(true, null);
		}
	}

	private void OnAddCopper(GameObject g)
	{
		if (DiKuangWindowManager.GetInstance().copperAddOnClick != null)
		{
			DiKuangWindowManager.GetInstance().copperAddOnClick();
		}
	}

	private void OnAddJZ(GameObject g)
	{
		if (DiKuangWindowManager.GetInstance().jzAddOnClick != null)
		{
			DiKuangWindowManager.GetInstance().jzAddOnClick();
		}
	}

	/// <summary>
	/// Copper opens the QiYu window at its ShenDeng view; JZ opens the VIP window on its
	/// PURCHASE_DIAMOND panel.
	/// </summary>
	private void OpenAddCopper()
	{
		QiYuWindowManager.GetInstance().OpenToShenDeng();
	}

	private void OpenAddJZ()
	{
		VipWindowManager.GetInstance().Open(VipWindowManager.PANEL_TYPE.PURCHASE_DIAMOND);
	}

	public void StartBtnDelayResponse()
	{
		if (this.windowData != null)
		{
		}
	}

	public void EndBtnDelayResponse()
	{
		if (this.windowData != null)
		{
		}
	}
}
