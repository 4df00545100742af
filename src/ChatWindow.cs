/*
 * Runs the chat window: channel tabs, the message list, and an input bar with drawers for emoji,
 * bag items, speak channel and voice. Messages come from ChatWindowManager's per-channel lists and
 * are drawn into a shared pool of 50 reused GameObjects whose numeric names set their order.
 * InitChatHistory builds each bubble: other players' messages sit on the left, the player's own on
 * the right, and item or recruit link data becomes clickable labels. Typed text, item placeholders
 * and voice clips are sent through ChatWindowManager and ChatVoiceManager, with CheckChatChannel
 * gating both. Init must run before the voice controls work, and Clean nulls windowData, which is
 * why delayed callbacks test it first.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;
using ZLib;

public class ChatWindow : UIWindow
{
	private const int inputContentLengLimit = 38;

	/// <summary>
	/// Scene references for every widget the window drives. Init sets it and Clean clears it, so
	/// code that runs after a delay must check it for null.
	/// </summary>
	public ChatWindowData windowData;

	/// <summary>
	/// Toggled by the lock button. While true, new or reloaded messages leave the scroll position
	/// where the user put it.
	/// </summary>
	public bool isScrollLock;

	private ItemInfo backPackSelectItemInfo;

	public int sendItemIndex;

	/// <summary>
	/// Foreground sprite of whichever speak-channel button is marked as chosen, kept so the old
	/// mark can be hidden before a new one is shown.
	/// </summary>
	private GameObject speakChannelNoticeSptObj;

	private GameObject selectChatItemObj;

	private GameObject selectChatItemBgObj;

	/// <summary>
	/// Message row whose action panel was opened last. OnClickChat uses it to collapse a row on a
	/// second click or to close the old panel when another row opens.
	/// </summary>
	private ChatItemInfo selectChatItem;

	/// <summary>
	/// Local position of the bottom input area when it is lowered (y = -64). The raised position is
	/// y = 34, set inline in ProcessBottomDisplayOrSmoothMove.
	/// </summary>
	private readonly Vector3 chatBottomPos = new Vector3(0f, -64f, 0f);

	/// <summary>
	/// NGUI clip region (center x, center y, width, height) used while the bottom area is raised.
	/// It spans y from 65 - 165.5 = -100.5 up to 230.5, so its bottom edge sits about 103 units
	/// above oldClip's, roughly matching the 98-unit rise of the bottom area from -64 to 34.
	/// </summary>
	private readonly Vector4 newClip = new Vector4(0f, 65f, 794f, 331f);

	/// <summary>
	/// Clip region used while the bottom area is lowered. It spans y from 16.7 - 220 = -203.3 up to
	/// 236.7.
	/// </summary>
	private readonly Vector4 oldClip = new Vector4(0f, 16.7f, 794f, 440f);

	/// <summary>
	/// Set when a drag cancels the current recording. The following release then skips the normal
	/// stop-and-send and clears the flag.
	/// </summary>
	private bool isCancelSpeech;

	/// <summary>
	/// Pointer position when the voice button was pressed, used as the origin for the drag-up
	/// cancel gesture.
	/// </summary>
	private Vector3 pressPos = Vector3.zero;

	public override void Init(Window data)
	{
		// The cast must happen before AddVioceListener, because that method reads voiceSpeakBtnObj
		// from windowData.
		this.windowData = (ChatWindowData)data;
		base.Init();
		this.AddVioceListener();
	}

	public void InitUI()
	{
		// The close button and the mask background both just hide the window through its manager.
		UIEventListener.Get(this.windowData.closeBtn).onClick = delegate(GameObject a)
		{
			ChatWindowManager.GetInstance().DisplayUI(false);
		};
		UIEventListener.Get(this.windowData.maskBgObj).onClick = delegate(GameObject a)
		{
			ChatWindowManager.GetInstance().DisplayUI(false);
		};
		// Null slots in channelTabBtns are skipped here, as they are in every loop over the tabs.
		for (int i = 0; i < this.windowData.channelTabBtns.Count; i++)
		{
			if (this.windowData.channelTabBtns[i] == null)
			{
				continue;
			}
			UIEventListener.Get(this.windowData.channelTabBtns[i]).onClick = this.OnClickChannelTabBtnEvent;
			// Each tab's unread dot is made active once and then hidden by alpha 0.
			// ProcessMsgNoticeDisplay later shows or hides it by changing only the alpha.
			GameObject go = this.windowData.channelTabBtns[i].transform.FindChild("point").gameObject;
			NGUITools.SetActive(go, true);
			go.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0f);
		}
		// Each child of mySaychanneSelect carries a ChatWindowTitleData whose windowType
		// MySaychanneSelect copies into the current speak channel.
		for (int j = 0; j < this.windowData.mySaychanneSelect.children.Count; j++)
		{
			UIEventListener.Get(((Component)this.windowData.mySaychanneSelect.children[j]).gameObject).onClick = this.MySaychanneSelect;
		}
		// Order matters here. The channel list and speak-channel UI read WatchChannel and
		// CurrentSpeakChannel from the manager, and the bottom area is then reset to its lowered
		// layout with the full clip region.
		this.InitExpressionScrollBar();
		this.InitSelectChannelUI();
		this.InitSpeakChannelUI();
		this.ProcessMsgNoticeDisplay(ChatChannelType.DEFAULT, true);
		this.ProcessBottomDisplayOrSmoothMove(Chat_Bottom_Type.Default);
		UIEventListener.Get(this.windowData.bottom_1lockBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickLockBtnEvent);
		UIEventListener.Get(this.windowData.bottom_2expressionOpenBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickExpressionOpenEvent);
		UIEventListener.Get(this.windowData.bottom_3bagOpenBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickBagOpenBtnEvent);
		UIEventListener.Get(this.windowData.bottom_4speakChannelOpenBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickSpeakChannelOpenBtnEvent);
		UIEventListener.Get(this.windowData.bottom_5openAudioBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickOpenAudioBtnObj);
		UIEventListener.Get(this.windowData.bottom_6sendChatBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickSendChatBtnObj);
		UIEventListener.Get(this.windowData.speakChannelComplexBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickSpeakComplexEvent);
		UIEventListener.Get(this.windowData.speakChannelWorldBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickSpeakWorldEvent);
		UIEventListener.Get(this.windowData.speakChannelFamilyBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickSpeakFamilyEvent);
		UIEventListener.Get(this.windowData.speakChannelTeamBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickSpeakTeamEvent);
		UIEventListener.Get(this.windowData.speakChannelPrivateBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickSpeakPrivateEvent);
		// Starts with the world button's foreground as the remembered mark. InitSpeakChannelUI,
		// called just above, has already moved the visible mark to the real current channel.
		this.speakChannelNoticeSptObj = this.windowData.speakChannelWorldBtn.transform.FindChild("Foreground").gameObject;
		NGUITools.SetActive(this.windowData.speakChannelDesLbl.gameObject, true);
	}

	/// <summary>
	/// Rebuilds the emoji picker with 30 entries, i = 0..29. Each entry shows the sprite named by
	/// its index and is named after the matching emoji text, so a click can append that text to the
	/// input.
	/// </summary>
	private void InitExpressionScrollBar()
	{
		this.windowData.expressionParentTable.DestroyChildren();
		GameObject expressionObj = null;
		for (int i = 0; i <= 29; i++)
		{
			expressionObj = (UnityEngine.Object.Instantiate(this.windowData.expressionTemplate) as GameObject);
			expressionObj.transform.parent = this.windowData.expressionParentTable.transform;
			expressionObj.transform.localPosition = Vector3.zero;
			expressionObj.transform.localScale = Vector3.one;
			// The sprite name is the index as a string, for example "7".
			expressionObj.transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = i + string.Empty;
			// When emojiList has fewer than 30 entries, the rest are named by their index.
			// Clicking one of those inserts the digits themselves.
			if (i < ChatWindowManager.GetInstance().emojiList.Count)
			{
				expressionObj.name = ChatWindowManager.GetInstance().emojiList[i].emoji;
			}
			else
			{
				expressionObj.name = i + string.Empty;
			}
			UIEventListener.Get(expressionObj).onClick = new UIEventListener.VoidDelegate(this.OnClickExpressionEvent);
		}
		this.windowData.expressionParentTable.Reposition();
		// Both arrow handlers capture the last entry created and reach the shared scroll view
		// through its UIDragScrollView. They scroll 3.5 units left or right.
		UIEventListener.Get(this.windowData.bottomExsLeftArrowBtn).onClick = delegate(GameObject a)
		{
			expressionObj.GetComponent<UIDragScrollView>().scrollView.Scroll(-3.5f);
		};
		UIEventListener.Get(this.windowData.bottomExsRightArrowBtn).onClick = delegate(GameObject a)
		{
			expressionObj.GetComponent<UIDragScrollView>().scrollView.Scroll(3.5f);
		};
	}

	/// <summary>
	/// Rebuilds the bag-item picker from the player's goods in the range 101..599. Each entry
	/// caches the item's name, ids and color so OnClickItemEvent can build a link without going
	/// back to the tables.
	/// </summary>
	public void InitItemScrollBar()
	{
		if (this.windowData == null || this.windowData.itemParentTable == null)
		{
			return;
		}
		// Children are first copied into a list, then unparented before Destroy. Destroy only
		// takes effect at the end of the frame, so the detaching keeps old entries out of the
		// table's Reposition below.
		int childCount = this.windowData.itemParentTable.transform.childCount;
		if (childCount > 0)
		{
			List<GameObject> children = new List<GameObject>();
			for (int i = 0; i < childCount; i++)
			{
				children.Add(this.windowData.itemParentTable.transform.GetChild(i).gameObject);
			}
			for (int j = 0; j < children.Count; j++)
			{
				children[j].transform.parent = null;
				UnityEngine.Object.Destroy(children[j]);
			}
		}
		GameObject itemObj = null;
		EquipItemData equipItemData = null;
		ItemInfo itemInfo = null;
		Table_ItemContent table_ItemContent = null;
		// The bounds passed to GetItemRage are 101 and 599. The null third argument is passed
		// through unchanged.
		List<ItemInfo> itemRage = PlayerGameInfo.GetInst().GoodsInfo.GetItemRage(101, 599, null);
		for (int k = 0; k < itemRage.Count; k++)
		{
			itemInfo = itemRage[k];
			// If the window is hidden partway through the rebuild, the method returns at once. The
			// table is then left half-filled, without Reposition or arrow handlers.
			if (!ChatWindowManager.GetInstance().IsShowing)
			{
				return;
			}
			// Keeps only entries whose ItemPos is at most 599, the same upper bound passed to
			// GetItemRage.
			if (itemInfo.ItemPos <= 599)
			{
				itemObj = (UnityEngine.Object.Instantiate(this.windowData.itemTemplate) as GameObject);
				itemObj.transform.parent = this.windowData.itemParentTable.transform;
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.transform.localScale = Vector3.one;
				equipItemData = itemObj.GetComponent<EquipItemData>();
				table_ItemContent = TableManager.GetItemContent(itemInfo.ModelID);
				// The icon comes from the item table row for the ModelID. The quality frame is
				// shown only when the table gives a positive quality icon id.
				IconManager.SetIcon(ResourcesReferenceTypeEnum.Chat, equipItemData.equipIconSpt, (int)table_ItemContent.icon_id, false);
				if (table_ItemContent.GetEquipQualityIconId(false) > 0)
				{
					NGUITools.SetActive(equipItemData.equipQualitySpt.gameObject, true);
					IconManager.SetIcon(ResourcesReferenceTypeEnum.Chat, equipItemData.equipQualitySpt, (int)table_ItemContent.GetEquipQualityIconId(false), false);
				}
				else
				{
					NGUITools.SetActive(equipItemData.equipQualitySpt.gameObject, false);
				}
				equipItemData.cachedItemName = table_ItemContent.name;
				equipItemData.cachedItemIndexId = itemInfo.IndexID;
				equipItemData.cachedItemModelID = itemInfo.ModelID;
				// The square brackets are stripped from the color tag so it can travel as one '_'
				// field of the link record. InitChatHistory wraps the field in brackets again.
				equipItemData.cachedItemColorBBCode = table_ItemContent.GetItemColorBBCode().Replace("[", string.Empty).Replace("]", string.Empty);
				equipItemData.countLbl.text = "[b0f5ff]" + itemInfo.ItemNum;
				if (itemInfo.ItemIsBinding)
				{
					NGUITools.SetActive(equipItemData.isUsedFlagObj, true);
				}
				else
				{
					NGUITools.SetActive(equipItemData.isUsedFlagObj, false);
				}
				// The arrow handlers below capture itemObj, which after the loop is the last entry
				// created.
				UIEventListener.Get(itemObj).onClick = new UIEventListener.VoidDelegate(this.OnClickItemEvent);
			}
		}
		this.windowData.itemParentTable.Reposition();
		UIEventListener.Get(this.windowData.bottomItemLeftArrowBtn).onClick = delegate(GameObject a)
		{
			itemObj.GetComponent<UIDragScrollView>().scrollView.Scroll(-3.5f);
		};
		UIEventListener.Get(this.windowData.bottomItemRightArrowBtn).onClick = delegate(GameObject a)
		{
			itemObj.GetComponent<UIDragScrollView>().scrollView.Scroll(3.5f);
		};
	}

	/// <summary>
	/// Appends a placeholder for the clicked bag item to the input and a matching link record to
	/// the manager's chatContentItem list.
	/// </summary>
	private void OnClickItemEvent(GameObject obj)
	{
		EquipItemData component = obj.GetComponent<EquipItemData>();
		// An empty input means any earlier records no longer have placeholders, so the list is
		// cleared before the first item of a new draft.
		if (this.windowData.chatContent.value == null || string.Empty.Equals(this.windowData.chatContent.value))
		{
			ChatWindowManager.GetInstance().chatContentItem.Clear();
		}
		// The same item, by IndexID, is not added twice to one draft.
		if (!ChatWindowManager.GetInstance().JudgeIsSelectedItem(component.cachedItemIndexId))
		{
			this.sendItemIndex++;
			UIInput chatContent = this.windowData.chatContent;
			// With sendItemIndex going from 0 to 1 and item name "Sword", this appends
			// "{@1_Sword@}" to the input text.
			chatContent.value = string.Concat(new object[]
			{
				chatContent.value,
				"{@",
				this.sendItemIndex,
				"_",
				component.cachedItemName,
				"@}"
			});
			// The record is color_indexId_modelId_playerIndexId_name_N followed by ';'.
			// InitChatHistory's equip-link parser reads fields 0 through 4 in this same order.
			string item = string.Format("{0}_{1}_{2}_{3}_{4}_{5};", new object[]
			{
				component.cachedItemColorBBCode,
				component.cachedItemIndexId,
				component.cachedItemModelID,
				PlayerGameInfo.GetInst().Data.IndexID,
				component.cachedItemName,
				this.sendItemIndex
			});
			ChatWindowManager.GetInstance().chatContentItem.Add(item);
		}
	}

	/// <summary>
	/// Appends the clicked picker entry's name, which is the emoji text set in
	/// InitExpressionScrollBar. InitChatHistory later swaps that text for the emoji sprite.
	/// </summary>
	private void OnClickExpressionEvent(GameObject obj)
	{
		this.windowData.chatContent.value += obj.name;
	}

	/// <summary>
	/// Moves the chosen-channel mark onto the bottom button for the manager's CurrentSpeakChannel.
	/// Only the Complex, World, Family, Team and Private cases assign a button.
	/// </summary>
	private void SelectBottomSpeakChannel()
	{
		GameObject complexBtn = null;
		if (this.speakChannelNoticeSptObj != null)
		{
			NGUITools.SetActive(this.speakChannelNoticeSptObj, false);
		}
		switch (ChatWindowManager.GetInstance().CurrentSpeakChannel)
		{
		case ChatChannelType.Complex:
			complexBtn = this.windowData.speakChannelComplexBtn;
			break;
		case ChatChannelType.World:
			complexBtn = this.windowData.speakChannelWorldBtn;
			break;
		case ChatChannelType.Family:
			complexBtn = this.windowData.speakChannelFamilyBtn;
			break;
		case ChatChannelType.Team:
			complexBtn = this.windowData.speakChannelTeamBtn;
			break;
		case ChatChannelType.Private:
			complexBtn = this.windowData.speakChannelPrivateBtn;
			break;
		}
		// The mark is the "Foreground" child of the chosen button, and it becomes the new
		// remembered mark.
		this.speakChannelNoticeSptObj = complexBtn.transform.FindChild("Foreground").gameObject;
		NGUITools.SetActive(this.speakChannelNoticeSptObj, true);
	}

	/// <summary>
	/// Complex is the only speak-channel button that does not re-run the speak-channel branch of
	/// the bottom area after a delay.
	/// </summary>
	private void OnClickSpeakComplexEvent(GameObject obj)
	{
		this.ProcessSpeakChannelNotice(obj);
		ChatWindowManager.GetInstance().OpenSpeakChannel(ChatChannelType.Complex, null, -1);
	}

	/// <summary>
	/// Hides the previous mark and shows the "Foreground" child of the clicked button, keeping
	/// speakChannelNoticeSptObj on the current one.
	/// </summary>
	private void ProcessSpeakChannelNotice(GameObject obj)
	{
		if (this.speakChannelNoticeSptObj != null)
		{
			NGUITools.SetActive(this.speakChannelNoticeSptObj, false);
		}
		this.speakChannelNoticeSptObj = obj.transform.FindChild("Foreground").gameObject;
		NGUITools.SetActive(this.speakChannelNoticeSptObj, true);
	}

	private void OnClickSpeakWorldEvent(GameObject obj)
	{
		this.ProcessSpeakChannelNotice(obj);
		ChatWindowManager.GetInstance().OpenSpeakChannel(ChatChannelType.World, null, -1);
		// Runs the SpeakChannel branch of ProcessBottomDisplayOrSmoothMove again 0.2 s after the
		// manager switches channel.
		Tick.AddDelayCallback(delegate
		{
			this.ProcessBottomDisplayOrSmoothMove(Chat_Bottom_Type.SpeakChannel);
		}, 0.2f);
	}

	private void OnClickSpeakFamilyEvent(GameObject obj)
	{
		this.ProcessSpeakChannelNotice(obj);
		ChatWindowManager.GetInstance().OpenSpeakChannel(ChatChannelType.Family, null, -1);
		Tick.AddDelayCallback(delegate
		{
			this.ProcessBottomDisplayOrSmoothMove(Chat_Bottom_Type.SpeakChannel);
		}, 0.2f);
	}

	private void OnClickSpeakTeamEvent(GameObject obj)
	{
		this.ProcessSpeakChannelNotice(obj);
		ChatWindowManager.GetInstance().OpenSpeakChannel(ChatChannelType.Team, null, -1);
		Tick.AddDelayCallback(delegate
		{
			this.ProcessBottomDisplayOrSmoothMove(Chat_Bottom_Type.SpeakChannel);
		}, 0.2f);
	}

	private void OnClickSpeakPrivateEvent(GameObject obj)
	{
		this.ProcessSpeakChannelNotice(obj);
		// Private alone passes an empty string rather than null as the second argument.
		ChatWindowManager.GetInstance().OpenSpeakChannel(ChatChannelType.Private, string.Empty, -1);
		Tick.AddDelayCallback(delegate
		{
			this.ProcessBottomDisplayOrSmoothMove(Chat_Bottom_Type.SpeakChannel);
		}, 0.2f);
	}

	/// <summary>
	/// Only flips the flag. The flag is read when the list is rebuilt or a message is appended.
	/// </summary>
	private void OnClickLockBtnEvent(GameObject obj)
	{
		this.isScrollLock = !this.isScrollLock;
	}

	private void OnClickExpressionOpenEvent(GameObject obj)
	{
		this.ProcessBottomDisplayOrSmoothMove(Chat_Bottom_Type.Expression);
	}

	private void OnClickBagOpenBtnEvent(GameObject obj)
	{
		this.ProcessBottomDisplayOrSmoothMove(Chat_Bottom_Type.Item);
	}

	private void OnClickSpeakChannelOpenBtnEvent(GameObject obj)
	{
		this.ProcessBottomDisplayOrSmoothMove(Chat_Bottom_Type.SpeakChannel);
	}

	/// <summary>
	/// Switches the input between typing and push-to-talk. The bottom drawers close first, then the
	/// voice button and keyboard button swap visibility.
	/// </summary>
	private void OnClickOpenAudioBtnObj(GameObject obj)
	{
		this.ProcessBottomDisplayOrSmoothMove(Chat_Bottom_Type.Audio);
		// When the voice button is visible, this switches back to the keyboard and calls
		// PauseOrPlayBackGround(true). Otherwise it shows the voice button, refreshes its label
		// for the current channel and calls PauseOrPlayBackGround(false).
		if (this.windowData.voiceSpeakBtnObj.activeSelf)
		{
			NGUITools.SetActive(this.windowData.voiceSpeakBtnObj, false);
			NGUITools.SetActive(this.windowData.keyBoardBtnObj, true);
			ActorsManager.Instance.PauseOrPlayBackGround(true);
		}
		else
		{
			NGUITools.SetActive(this.windowData.voiceSpeakBtnObj, true);
			NGUITools.SetActive(this.windowData.keyBoardBtnObj, false);
			this.ShowChatVoiceLabel();
			ActorsManager.Instance.PauseOrPlayBackGround(false);
		}
	}

	/// <summary>
	/// Sends the input text as typed, placeholders included. ChatWindowManager pairs the
	/// placeholders with the records kept in chatContentItem.
	/// </summary>
	private void OnClickSendChatBtnObj(GameObject obj)
	{
		string value = this.windowData.chatContent.value;
		// Text that is empty or only whitespace shows a prompt and sends nothing.
		if (value == null || string.Empty.Equals(value.Trim()))
		{
			SystemMessageManager.GetInst().Msg(StringUtil.GetText("请输入聊天内容"), false, false);
			return;
		}
		if (this.CheckChatChannel())
		{
			// The placeholder counter restarts only when the channel check passes. A rejected send
			// keeps the numbering of the current draft.
			this.sendItemIndex = 0;
			ChatWindowManager.GetInstance().SendChatContent(this.windowData.chatContent.value);
		}
	}

	/// <summary>
	/// Returns whether the player may speak in the current speak channel. Both typed sends and
	/// voice recording call it.
	/// </summary>
	private bool CheckChatChannel()
	{
		switch (ChatWindowManager.GetInstance().CurrentSpeakChannel)
		{
		case ChatChannelType.Family:
			// For Family and Team, a failed check also clears the input so the draft is not kept
			// for a channel it can't be sent to.
			if (PlayerGameInfo.GetInst().Data == null || PlayerGameInfo.GetInst().Data.GangID <= 0)
			{
				this.windowData.chatContent.value = string.Empty;
				SystemMessageManager.GetInst().Msg(StringUtil.GetText("您还没有加入家族，不能在该频道发言"), false, false);
				return false;
			}
			break;
		case ChatChannelType.Team:
			if (!TeamManager.isInteam)
			{
				this.windowData.chatContent.value = string.Empty;
				SystemMessageManager.GetInst().Msg(StringUtil.GetText("您还没有加入队伍，不能在该频道发言"), false, false);
				return false;
			}
			break;
		case ChatChannelType.Private:
			// Private is judged by the voice button label, which ShowChatVoiceLabel sets to the
			// prompt text when no target name can be parsed. That label is refreshed only while
			// the voice button is active, so this test reads its last value.
			if (string.Equals(this.windowData.voiceSpeakBtnLbl.text, StringUtil.GetText("请先输入私聊对象名字")))
			{
				SystemMessageManager.GetInst().Msg(StringUtil.GetText("当前没有选择私聊对象，不能在该频道发言"), false, false);
				return false;
			}
			break;
		}
		return true;
	}

	/// <summary>
	/// Opens, switches or closes the bottom drawers and moves the input area between its lowered (y
	/// = -64) and raised (y = 34) positions. The chat list's clip region is swapped to match once
	/// the move ends.
	/// </summary>
	private void ProcessBottomDisplayOrSmoothMove(Chat_Bottom_Type type)
	{
		// Any y of -10 or more counts as raised. Mid-tween positions above -10 count as raised
		// too.
		bool isRaised = false;
		if (this.windowData.bottomAreaParent.transform.localPosition.y >= -10f)
		{
			isRaised = true;
		}
		switch (type)
		{
		// Default and Audio close every drawer and lower the area. A tween is used only when it
		// was raised, and the clip reset waits the same 0.5 s as the tween.
		case Chat_Bottom_Type.Default:
			this.windowData.bottomExpressionObj.SetActive(false);
			this.windowData.bottomItemObj.SetActive(false);
			this.windowData.bottomSpeakChannelObj.SetActive(false);
			if (isRaised)
			{
				TweenPosition.Begin(this.windowData.bottomAreaParent, 0.5f, this.chatBottomPos);
				Tick.AddDelayCallback(delegate
				{
					this.ResetChatListClippingArea();
				}, 0.5f);
			}
			else
			{
				this.windowData.bottomAreaParent.transform.localPosition = this.chatBottomPos;
				this.ResetChatListClippingArea();
			}
			break;
		case Chat_Bottom_Type.Audio:
			// Audio also clears the drawers' IsShow flags, so the next drawer button opens its
			// drawer rather than treating it as already shown.
			this.windowData.bottomExpressionObj.IsShow = false;
			this.windowData.bottomItemObj.IsShow = false;
			this.windowData.bottomSpeakChannelObj.IsShow = false;
			this.windowData.bottomExpressionObj.SetActive(false);
			this.windowData.bottomItemObj.SetActive(false);
			this.windowData.bottomSpeakChannelObj.SetActive(false);
			if (isRaised)
			{
				TweenPosition.Begin(this.windowData.bottomAreaParent, 0.5f, this.chatBottomPos);
				Tick.AddDelayCallback(delegate
				{
					this.ResetChatListClippingArea();
				}, 0.5f);
			}
			else
			{
				this.windowData.bottomAreaParent.transform.localPosition = this.chatBottomPos;
				this.ResetChatListClippingArea();
			}
			break;
		case Chat_Bottom_Type.Expression:
			this.windowData.bottomItemObj.SetActive(false);
			this.windowData.bottomSpeakChannelObj.SetActive(false);
			// A second press on an open drawer closes it and lowers the area over 0.3 s. The clip
			// reset waits for the tween to finish.
			if (this.windowData.bottomExpressionObj.IsShow)
			{
				this.windowData.bottomExpressionObj.SetActive(false);
				TweenPosition.Begin(this.windowData.bottomAreaParent, 0.3f, this.chatBottomPos);
				this.windowData.bottomExpressionObj.IsShow = false;
				Tick.AddDelayCallback(delegate
				{
					this.ResetChatListClippingArea();
				}, 0.3f);
			}
			else if (isRaised)
			{
				this.windowData.bottomExpressionObj.SetActive(true);
			}
			else
			{
				this.windowData.bottomExpressionObj.SetActive(false);
				// From lowered, the area tweens up over 0.3 s. The smaller clip is applied after
				// 0.1 s, and the drawer appears only when the tween ends so it is not seen
				// sliding.
				TweenPosition.Begin(this.windowData.bottomAreaParent, 0.3f, Vector3.up * 34f);
				Tick.AddDelayCallback(delegate
				{
					this.RiseChatListClippingArea();
				}, 0.1f);
				Tick.AddDelayCallback(delegate
				{
					// The window may have been cleaned during the delay, so windowData is checked
					// before use.
					if (this.windowData != null)
					{
						this.windowData.bottomExpressionObj.SetActive(true);
					}
				}, 0.3f);
			}
			break;
		case Chat_Bottom_Type.Item:
			this.windowData.bottomExpressionObj.SetActive(false);
			this.windowData.bottomSpeakChannelObj.SetActive(false);
			if (this.windowData.bottomItemObj.IsShow)
			{
				this.windowData.bottomItemObj.SetActive(false);
				this.windowData.bottomItemObj.IsShow = false;
				TweenPosition.Begin(this.windowData.bottomAreaParent, 0.3f, this.chatBottomPos);
				Tick.AddDelayCallback(delegate
				{
					this.ResetChatListClippingArea();
				}, 0.3f);
			}
			else if (isRaised)
			{
				// The item drawer is rebuilt from the bag on every open, so it reflects current
				// inventory. The table is repositioned again once the drawer is active.
				this.InitItemScrollBar();
				Tick.AddDelayCallback(delegate
				{
					if (this.windowData != null)
					{
						this.windowData.bottomItemObj.SetActive(true);
						this.windowData.itemParentTable.Reposition();
					}
				}, 0.1f);
			}
			else
			{
				this.InitItemScrollBar();
				this.windowData.bottomItemObj.SetActive(false);
				TweenPosition.Begin(this.windowData.bottomAreaParent, 0.3f, Vector3.up * 34f);
				Tick.AddDelayCallback(delegate
				{
					this.RiseChatListClippingArea();
				}, 0.1f);
				Tick.AddDelayCallback(delegate
				{
					if (this.windowData != null)
					{
						this.windowData.bottomItemObj.SetActive(true);
						this.windowData.itemParentTable.Reposition();
					}
				}, 0.3f);
			}
			break;
		// Same three cases as the expression drawer, for the speak-channel chooser.
		case Chat_Bottom_Type.SpeakChannel:
			this.windowData.bottomExpressionObj.SetActive(false);
			this.windowData.bottomItemObj.SetActive(false);
			if (this.windowData.bottomSpeakChannelObj.IsShow)
			{
				this.windowData.bottomSpeakChannelObj.SetActive(false);
				this.windowData.bottomSpeakChannelObj.IsShow = false;
				TweenPosition.Begin(this.windowData.bottomAreaParent, 0.3f, this.chatBottomPos);
				Tick.AddDelayCallback(delegate
				{
					this.ResetChatListClippingArea();
				}, 0.3f);
			}
			else if (isRaised)
			{
				this.windowData.bottomSpeakChannelObj.SetActive(true);
			}
			else
			{
				this.windowData.bottomSpeakChannelObj.SetActive(false);
				TweenPosition.Begin(this.windowData.bottomAreaParent, 0.3f, Vector3.up * 34f);
				Tick.AddDelayCallback(delegate
				{
					this.RiseChatListClippingArea();
				}, 0.1f);
				Tick.AddDelayCallback(delegate
				{
					if (this.windowData != null)
					{
						this.windowData.bottomSpeakChannelObj.SetActive(true);
					}
				}, 0.3f);
			}
			break;
		}
	}

	/// <summary>
	/// Applies the raised-layout clip region, scrolls the list to its end and shortens both
	/// scroll-bar sprites to 316 high. It may run from a delayed callback, hence the null check.
	/// </summary>
	private void RiseChatListClippingArea()
	{
		if (this.windowData == null)
		{
			return;
		}
		this.windowData.scroolViewObj.GetComponent<UIPanel>().baseClipRegion = this.newClip;
		this.ScrollBottomOfChatList();
		this.windowData.scrollFGSpt.SetDimensions(6, 316);
		this.windowData.scrollBGSpt.SetDimensions(6, 316);
	}

	/// <summary>
	/// Restores the full clip region and the 408-high scroll-bar sprites for the lowered layout.
	/// </summary>
	private void ResetChatListClippingArea()
	{
		this.windowData.scroolViewObj.GetComponent<UIPanel>().baseClipRegion = this.oldClip;
		this.ScrollBottomOfChatList();
		this.windowData.scrollFGSpt.SetDimensions(6, 408);
		this.windowData.scrollBGSpt.SetDimensions(6, 408);
	}

	/// <summary>
	/// Controls the unread dots on the channel tabs by alpha only. DEFAULT hides every dot, and
	/// otherwise only the first tab whose windowType equals the channel is changed.
	/// </summary>
	public void ProcessMsgNoticeDisplay(ChatChannelType channel, bool isShow = true)
	{
		if (channel == ChatChannelType.DEFAULT)
		{
			for (int i = 0; i < this.windowData.channelTabBtns.Count; i++)
			{
				if (this.windowData.channelTabBtns[i] == null)
				{
					continue;
				}
				GameObject pointObj = this.windowData.channelTabBtns[i].transform.FindChild("point").gameObject;
				pointObj.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0f);
			}
		}
		else if (isShow)
		{
			for (int j = 0; j < this.windowData.channelTabBtns.Count; j++)
			{
				if (this.windowData.channelTabBtns[j] == null)
				{
					continue;
				}
				GameObject pointObj = this.windowData.channelTabBtns[j].transform.FindChild("point").gameObject;
				if (this.windowData.channelTabBtns[j].GetComponent<ChatWindowTitleData>().windowType == channel)
				{
					pointObj.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
					break;
				}
			}
		}
		else
		{
			for (int k = 0; k < this.windowData.channelTabBtns.Count; k++)
			{
				if (this.windowData.channelTabBtns[k] == null)
				{
					continue;
				}
				GameObject pointObj = this.windowData.channelTabBtns[k].transform.FindChild("point").gameObject;
				if (this.windowData.channelTabBtns[k].GetComponent<ChatWindowTitleData>().windowType == channel)
				{
					pointObj.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0f);
					break;
				}
			}
		}
	}

	private void BiaoQingClick(GameObject go)
	{
		this.windowData.chatContent.value += string.Format("{i@:{0}}", go.name);
	}

	/// <summary>
	/// Changes only the speak channel. The watched tab stays as it is, and the bottom channel mark
	/// is not moved because InitCurrentSpeakChannelUI skips SelectBottomSpeakChannel.
	/// </summary>
	private void MySaychanneSelect(GameObject go)
	{
		ChatWindowTitleData component = go.GetComponent<ChatWindowTitleData>();
		if (component == null)
		{
			return;
		}
		ChatWindowManager.GetInstance().CurrentSpeakChannel = component.windowType;
		this.InitCurrentSpeakChannelUI();
	}

	/// <summary>
	/// Switches the watched tab, clears its unread dot and redraws both the message list and the
	/// speak-channel UI.
	/// </summary>
	private void OnClickChannelTabBtnEvent(GameObject go)
	{
		ChatWindowTitleData component = go.GetComponent<ChatWindowTitleData>();
		// Clicking the tab already watched does nothing.
		if (ChatWindowManager.GetInstance().WatchChannel == component.windowType)
		{
			return;
		}
		ChatWindowManager.GetInstance().WatchChannel = component.windowType;
		// Watching System or Complex leaves the speak channel unchanged. Any other tab also
		// becomes the channel the player speaks in.
		switch (component.windowType)
		{
		case ChatChannelType.System:
		case ChatChannelType.Complex:
			break;
		default:
			ChatWindowManager.GetInstance().CurrentSpeakChannel = component.windowType;
			break;
		}
		this.ProcessMsgNoticeDisplay(component.windowType, false);
		this.InitSelectChannelUI();
		this.InitSpeakChannelUI();
	}

	/// <summary>
	/// Refills the message list for the watched channel, then sets each tab's toggle to match it.
	/// </summary>
	public void InitSelectChannelUI()
	{
		this.InitDefaultChatPanelContent(ChatWindowManager.GetInstance().WatchChannel);
		this.ProcessTabSelectedDisplay();
	}

	/// <summary>
	/// Refreshes the input and channel label for the current speak channel. In Private the input is
	/// prefilled from the manager's private-target name, and in any other channel the
	/// private-target info is cleared and the input emptied.
	/// </summary>
	public void InitSpeakChannelUI()
	{
		if (ChatWindowManager.GetInstance().CurrentSpeakChannel == ChatChannelType.Private)
		{
			this.windowData.chatContent.value = ChatWindowManager.GetInstance().GetPrivateChatNameFormat(ChatWindowManager.GetInstance().PrivateChatCurrName);
		}
		else
		{
			ChatWindowManager.GetInstance().ClearPrivateChatInfo();
			this.windowData.chatContent.value = string.Empty;
		}
		NGUITools.SetActive(this.windowData.speakChannelBgSpt, false);
		NGUITools.SetActive(this.windowData.speakChannelDesLbl.gameObject, true);
		this.windowData.speakChannelDesLbl.text = string.Format("[3cadd2]{0}", ChatWindowManager.GetInstance().GetCurrentChannelName(ChatWindowManager.GetInstance().CurrentSpeakChannel));
		this.ShowChatVoiceLabel();
		// This also moves the bottom channel mark, which InitCurrentSpeakChannelUI does not do.
		this.SelectBottomSpeakChannel();
	}

	/// <summary>
	/// Same as InitSpeakChannelUI but leaves the bottom channel mark where it is.
	/// </summary>
	public void InitCurrentSpeakChannelUI()
	{
		if (ChatWindowManager.GetInstance().CurrentSpeakChannel == ChatChannelType.Private)
		{
			this.windowData.chatContent.value = ChatWindowManager.GetInstance().GetPrivateChatNameFormat(ChatWindowManager.GetInstance().PrivateChatCurrName);
		}
		else
		{
			ChatWindowManager.GetInstance().ClearPrivateChatInfo();
			this.windowData.chatContent.value = string.Empty;
		}
		NGUITools.SetActive(this.windowData.speakChannelBgSpt, false);
		NGUITools.SetActive(this.windowData.speakChannelDesLbl.gameObject, true);
		this.windowData.speakChannelDesLbl.text = string.Format("[3cadd2]{0}", ChatWindowManager.GetInstance().GetCurrentChannelName(ChatWindowManager.GetInstance().CurrentSpeakChannel));
		this.ShowChatVoiceLabel();
	}

	/// <summary>
	/// Sets exactly one tab on: the one whose windowType matches the manager's WatchChannel. Every
	/// other tab is set off.
	/// </summary>
	private void ProcessTabSelectedDisplay()
	{
		for (int i = 0; i < this.windowData.channelTabBtns.Count; i++)
		{
			if (this.windowData.channelTabBtns[i] == null)
			{
				continue;
			}
			if (this.windowData.channelTabBtns[i].GetComponent<ChatWindowTitleData>().windowType == ChatWindowManager.GetInstance().WatchChannel)
			{
				this.windowData.channelTabBtns[i].GetComponent<UIToggle>().value = true;
			}
			else
			{
				this.windowData.channelTabBtns[i].GetComponent<UIToggle>().value = false;
			}
		}
	}

	/// <summary>
	/// Redraws the whole list for one channel. It reuses the first 50 pooled objects, fills one per
	/// message in list order and hides the rest. A null list is treated as empty.
	/// </summary>
	private void InitDefaultChatPanelContent(ChatChannelType channelType)
	{
		List<ChatInfo> chatInfoList = ChatWindowManager.GetInstance().GetChatInfoList(channelType);
		if (chatInfoList == null)
		{
			chatInfoList = new List<ChatInfo>();
		}
		// Names are numeric strings of the same length, so this string sort puts the pool in
		// numeric order and gives each message the same slot each time.
		ChatWindowManager.GetInstance().chatObjList.Sort((GameObject a, GameObject b) => a.name.CompareTo(b.name));
		List<GameObject> chatObjList = ChatWindowManager.GetInstance().chatObjList;
		GameObject chatItemObj = null;
		// The loop always indexes 50 objects, so the shared pool must hold at least 50. Messages
		// past the 50th are not shown.
		for (int i = 0; i < 50; i++)
		{
			chatItemObj = chatObjList[i];
			if (i < chatInfoList.Count)
			{
				NGUITools.SetActive(chatItemObj, true);
				this.InitChatHistory(chatInfoList[i], chatItemObj, false);
			}
			else
			{
				NGUITools.SetActive(chatItemObj, false);
			}
		}
		this.windowData.chatListParentObj.GetComponent<UITable>().Reposition();
		// The table is repositioned first so ScrollBottomOfChatList measures the final layout.
		if (!this.isScrollLock)
		{
			this.ScrollBottomOfChatList();
		}
	}

	/// <summary>
	/// Shows only the newest message of the watched channel. It uses the first inactive pooled
	/// object, or recycles the oldest one by renaming it past the newest so the sort moves it to
	/// the end.
	/// </summary>
	public void AppendChatContent()
	{
		List<ChatInfo> chatInfoList = ChatWindowManager.GetInstance().GetChatInfoList(ChatWindowManager.GetInstance().WatchChannel);
		if (chatInfoList == null || chatInfoList.Count <= 0)
		{
			return;
		}
		ChatInfo chatInfo = chatInfoList[chatInfoList.Count - 1];
		ChatWindowManager.GetInstance().chatObjList.Sort((GameObject a, GameObject b) => a.name.CompareTo(b.name));
		List<GameObject> chatObjList = ChatWindowManager.GetInstance().chatObjList;
		int childCount = this.windowData.chatListParentObj.transform.childCount;
		GameObject chatItemObj = null;
		// Only objects already parented under the list are checked for a free one.
		for (int i = 0; i < childCount; i++)
		{
			if (!chatObjList[i].activeInHierarchy)
			{
				chatItemObj = chatObjList[i];
				NGUITools.SetActive(chatItemObj, true);
				break;
			}
		}
		// No inactive object was found, so the pool is full and the oldest entry, index 0 after
		// sorting, is reused.
		if (chatItemObj == null)
		{
			// Index 49 holds the highest name after the sort, so its numeric value is the newest
			// slot number.
			int lastIndex = int.Parse(chatObjList[49].gameObject.name);
			// Renumbering near 999950 keeps names at six digits, since string sort order only
			// matches numeric order for names of equal length. The objects become "900000",
			// "900001" and so on in their current order.
			if (lastIndex >= 999950)
			{
				int nameIndex = 900000;
				for (int j = 0; j < childCount; j++)
				{
					chatItemObj = chatObjList[j];
					chatItemObj.name = nameIndex.ToString();
					nameIndex++;
				}
			}
			// For example, with names "900000" to "900049", object 0 becomes "900050" and sorts
			// last next time. After a renumber it takes lastIndex + 1, which is still six digits
			// and above every 9000xx name.
			chatItemObj = chatObjList[0];
			chatItemObj.name = (lastIndex + 1).ToString();
		}
		if (chatItemObj != null)
		{
			this.InitChatHistory(chatInfo, chatItemObj, true);
		}
	}

	/// <summary>
	/// Unless the list is locked, this forces the vertical bar to its end and then scrolls by -0.5.
	/// </summary>
	private void FixScroolView(int rows)
	{
		if (this.isScrollLock)
		{
			return;
		}
		UIScrollView component = this.windowData.scroolViewObj.GetComponent<UIScrollView>();
		component.verticalScrollBar.value = 1f;
		component.Scroll(-0.5f);
	}

	/// <summary>
	/// Fills one pooled object with a message and lays it out. Others' messages go left with action
	/// buttons, the player's own go right. Returns 0 without drawing when there is no player pawn
	/// or a text message is empty after tag stripping, and 1 otherwise.
	/// </summary>
	private int InitChatHistory(ChatInfo chat, GameObject chatItemObj, bool isReposition)
	{
		if (ActorsManager.Instance.SelfPawn == null)
		{
			return 0;
		}
		// The pattern matches optional '[' characters, then letters or digits, then ']'.
		string pattern = "\\[*[A-Za-z0-9]*\\]";
		MatchCollection matchCollection = Regex.Matches(chat.mContent, pattern, RegexOptions.IgnoreCase);
		for (int i = 0; i < matchCollection.Count; i++)
		{
			// Only 8-character matches are removed. A six-digit color tag such as "[ff00aa]" is 8
			// long and goes, while "[-]" or "[u]" are shorter and stay. The cleaned text is
			// written back to the ChatInfo.
			if (matchCollection[i].Value.Length == 8 && matchCollection[i].Value.Trim().Length == 8)
			{
				chat.mContent = chat.mContent.Replace(matchCollection[i].Value, string.Empty);
			}
		}
		// Voice messages are drawn even when their text is empty.
		if (!chat.isAudioChat && chat.mContent.Trim().Length <= 0)
		{
			return 0;
		}
		int result = 1;
		bool isLeft;
		// The sender is compared with the player's own actor id. Only foreign messages are placed
		// on the left.
		if (chat.mSenderId == ActorsManager.Instance.SelfPawn.ActorId)
		{
			isLeft = false;
		}
		else
		{
			isLeft = true;
		}
		ChatItemInfo chatItemInfo = chatItemObj.GetComponent<ChatItemInfo>();
		chatItemInfo.isLeft = isLeft;
		NGUITools.SetActive(chatItemInfo.moreInfoObj, false);
		NGUITools.SetActive(chatItemInfo.pos4ChatContentBgSpt.gameObject, true);
		chatItemInfo.cachedPlayerID = chat.mSenderId;
		if (chat.mSenderName != null && !string.Empty.Equals(chat.mSenderName))
		{
			// Anything in square brackets is stripped from the cached name used for the row's
			// buttons. The shown name label keeps the raw name.
			chatItemInfo.cachedPlayerName = Regex.Replace(chat.mSenderName, "\\[(.*?)\\]", string.Empty, RegexOptions.IgnoreCase);
		}
		else
		{
			chatItemInfo.cachedPlayerName = chat.mSenderName;
		}
		chatItemInfo.cachedTeamId = chat.mSenderTeamId;
		chatItemInfo.cachedIsFriend = chat.isFriend;
		Vector2 size;
		string textureName = this.GetChannelTextureName(chat.mChannelId);
		string content;
		if (isLeft)
		{
			// A system message in channel 7 is wrapped in a color tag.
			if (chat.mChannelId == 7 && chat.isSystemMessage)
			{
				content = string.Format("[ffe95a]{0}[-]", chat.mContent);
			}
			else
			{
				content = string.Format("{0}", chat.mContent);
			}
			chatItemInfo.pos2PlayerNameLbl.text = string.Format("[99e3ff]{0}[-]", chat.mSenderName);
		}
		else
		{
			content = string.Format("{0}", chat.mContent);
			chatItemInfo.pos2PlayerNameLbl.text = StringUtil.GetText("[99e3ff]我[-]");
		}
		bool isAudioChar = chat.isAudioChat;
		// Voice messages show the play control instead of the text mix and keep the clip path. A
		// local file path is used when isLocalPath is set, otherwise the URL.
		if (isAudioChar)
		{
			NGUITools.SetActive(chatItemInfo.speak, true);
			NGUITools.SetActive(chatItemInfo.mix.gameObject, false);
			chatItemInfo.speakTime.text = chat.voice.voiceTime.ToString();
			chatItemInfo.isVoiceLocalPath = chat.voice.isLocalPath;
			chatItemInfo.speakUrl = (chat.voice.isLocalPath ? chat.voice.filePath : chat.voice.url);
			if (isLeft)
			{
				NGUITools.SetActive(chatItemInfo.sendTip, false);
			}
			else
			{
				chatItemInfo.speakData = chat.AudioData;
				NGUITools.SetActive(chatItemInfo.sendTip, false);
			}
			UIEventListener.Get(chatItemInfo.SpeakContent).onClick = new UIEventListener.VoidDelegate(this.OnPlayerAudio);
			size = NGUIMath.CalculateAbsoluteWidgetBounds(chatItemInfo.speak.transform).size;
			// The width grows 5 per unit of voiceTime from 100 and is capped at 300. A 10 gives
			// 150, and 40 or more gives 300.
			int width = Mathf.Min(100 + chat.voice.voiceTime * 5, 300);
			size = new Vector2((float)width, 45f);
			// When text recognition is on, the recognized text is shown under the clip once it
			// exists. When it is off, unsent clips go to SkipTextRecognize and the text and bubble
			// background are hidden.
			if (ChatVoiceManager.GetInst().IsTextRecognize)
			{
				NGUITools.SetActive(chatItemInfo.speakText.gameObject, true);
				if (chat.voice.isTextRecognize)
				{
					chatItemInfo.speakText.text = chat.voice.txt;
				}
			}
			else
			{
				if (!chat.voice.isSended)
				{
					ChatVoiceManager.GetInst().SkipTextRecognize(chat, chatItemInfo);
				}
				NGUITools.SetActive(chatItemInfo.pos4ChatContentBgSpt.gameObject, false);
				NGUITools.SetActive(chatItemInfo.speakText.gameObject, false);
			}
		}
		else
		{
			NGUITools.SetActive(chatItemInfo.speak, false);
			NGUITools.SetActive(chatItemInfo.mix.gameObject, true);
			// Text messages go through the UIMix widget. Emoji text is swapped for sprite names,
			// item placeholders are rewritten, and link data after a marker is split off.
			UIMix mix = chatItemInfo.mix;
			mix.depth = 4;
			List<ChatEmojiInfo> emojiList = ChatWindowManager.GetInstance().emojiList;
			ChatEmojiInfo chatEmojiInfo = null;
			// Every emoji string in the manager's list is replaced, so "hi" followed by an emoji
			// code becomes "hi" followed by that emoji's sprite name.
			for (int j = 0; j < emojiList.Count; j++)
			{
				chatEmojiInfo = emojiList[j];
				if (chatEmojiInfo.emoji != null && !string.Empty.Equals(chatEmojiInfo.emoji))
				{
					content = content.Replace(chatEmojiInfo.emoji, chatEmojiInfo.spriteName);
				}
			}
			// Placeholder "{@1_Sword@}" becomes "{mg:}{1_Sword}{mg} ". The braces around "1_Sword"
			// are what the link loop below searches for in the mix's child labels.
			content = content.Replace("{@", "{mg:}{");
			content = content.Replace("@}", "}{mg} ");
			int linkType = 0;
			string linkData = null;
			// Text after "e@equip" is equip link data made of ';'-separated records. Only the text
			// before it is shown, and linkType 1 marks it.
			int markIndex = content.IndexOf("e@equip");
			if (markIndex != -1)
			{
				linkData = content.Split(new string[]
				{
					"e@equip"
				}, StringSplitOptions.None)[1];
				content = content.Split(new string[]
				{
					"e@equip"
				}, StringSplitOptions.None)[0];
				linkType = 1;
			}
			// Text after "e@zhaomu" is recruit link data for linkType 2. The shown part gets a
			// color tag, and its join prompt gets a second color tag.
			markIndex = content.IndexOf("e@zhaomu");
			if (markIndex != -1)
			{
				linkData = content.Split(new string[]
				{
					"e@zhaomu"
				}, StringSplitOptions.None)[1];
				content = string.Format("[7fffb2]{0}", content.Split(new string[]
				{
					"e@zhaomu"
				}, StringSplitOptions.None)[0]);
				content = content.Replace(StringUtil.GetText("点击加入"), StringUtil.GetText("[6cd950]点击加入"));
				linkType = 2;
			}
			mix.text = content;
			// Sprite children created by the mix are resized to their native pixel size.
			int mixChildCount = mix.gameObject.transform.childCount;
			if (mixChildCount > 0)
			{
				UISprite mixSprite;
				for (int k = 0; k < mixChildCount; k++)
				{
					mixSprite = mix.gameObject.transform.GetChild(k).GetComponent<UISprite>();
					if (mixSprite != null)
					{
						mixSprite.MakePixelPerfect();
					}
				}
			}
			// Matches each brace-wrapped label segment with one link record in order, underlines
			// it, then gives it a collider and a ChatContentLblData so OnClickChatContent can act
			// on it.
			if (linkData != null)
			{
				List<UILabel> linkLabels = new List<UILabel>();
				string[] linkEntries = linkData.Split(new char[]
				{
					';'
				});
				string colorCode = string.Empty;
				string itemIndexId = string.Empty;
				string itemName = string.Empty;
				int itemModelId = 0;
				int playerIndexId = 0;
				int familyId = 0;
				List<UILabel> bracketLabels = new List<UILabel>();
				// Only child labels that contain both '{' and '}' are taken, which means the
				// item-placeholder segments.
				for (int l = 0; l < mix.transform.childCount; l++)
				{
					UILabel childLabel = mix.transform.GetChild(l).GetComponent<UILabel>();
					if (childLabel != null && childLabel.text.IndexOf("{") != -1 && childLabel.text.IndexOf("}") != -1)
					{
						bracketLabels.Add(childLabel);
					}
				}
				// Sorted by name so the m-th label lines up with the m-th record in linkEntries.
				bracketLabels.Sort((UILabel a, UILabel b) => a.name.CompareTo(b.name));
				for (int m = 0; m < bracketLabels.Count; m++)
				{
					UILabel bracketLabel = bracketLabels[m];
					if (bracketLabel != null && bracketLabel.text.IndexOf("{") != -1 && bracketLabel.text.IndexOf("}") != -1)
					{
						// Null or non-empty entries pass, and empty ones are skipped. "a_b_c_d_e;"
						// splits into the record and a trailing "", and that trailing "" is
						// dropped.
						if (m < linkEntries.Length && (!(linkEntries[m] != null) || !string.Empty.Equals(linkEntries[m])))
						{
							if (linkType == 1)
							{
								string[] entryFields = linkEntries[m].Split(new char[]
								{
									'_'
								});
								// An equip record needs at least 5 fields with numeric model id
								// (field 2) and player index (field 3). Otherwise its label is
								// left as plain text.
								if (entryFields.Length < 5 || !int.TryParse(entryFields[2], out itemModelId) || !int.TryParse(entryFields[3], out playerIndexId))
								{
									continue;
								}
								colorCode = "[" + entryFields[0] + "]";
								itemIndexId = entryFields[1];
								itemName = entryFields[4];
								// The item's index id is appended to the label name after '#', so
								// the second loop can find the label for a record with IndexOf.
								bracketLabel.name = string.Format("{0}#{1}", bracketLabel.name, itemIndexId);
							}
							// The name shown is the label text without its first and last
							// character, which are the braces. "{1_Sword}" becomes "1_Sword".
							itemName = bracketLabel.text.Substring(1, bracketLabel.text.Length - 2);
							if (bracketLabel.text != null && !string.Empty.Equals(bracketLabel.text))
							{
								content = content.Replace(bracketLabel.text, colorCode + "[u]" + itemName + "[/u][-]");
							}
							linkLabels.Add(bracketLabel);
						}
					}
				}
				// lineWidth 0 removes the wrap width, and the mix then gets the rewritten
				// underlined text.
				mix.lineWidth = 0;
				mix.text = content;
				for (int n = 0; n < linkEntries.Length; n++)
				{
					// Empty records are skipped, just as in the loop above.
					if (linkEntries[n] != null && string.Empty.Equals(linkEntries[n]))
					{
						continue;
					}
					string[] linkFields = linkEntries[n].Split(new char[]
					{
						'_'
					});
					if (linkType == 1)
					{
						if (linkFields.Length < 5 || !int.TryParse(linkFields[2], out itemModelId) || !int.TryParse(linkFields[3], out playerIndexId))
						{
							continue;
						}
						colorCode = "[" + linkFields[0] + "]";
						itemIndexId = linkFields[1];
						itemName = linkFields[4];
					}
					else if (linkType == 2)
					{
						// A recruit record needs a numeric family id in field 1. Field 0 supplies
						// the color.
						if (linkFields.Length < 2 || !int.TryParse(linkFields[1], out familyId))
						{
							continue;
						}
						colorCode = "[" + linkFields[0] + "]";
					}
					// Records beyond the number of matched labels get no collider or data.
					if (n <= linkLabels.Count - 1)
					{
						BoxCollider boxCollider = linkLabels[n].transform.gameObject.AddComponent<BoxCollider>();
						// The collider covers the label's width and height and is offset by half
						// the width on x.
						boxCollider.center = new Vector3((float)(linkLabels[n].width / 2), 0f, 0f);
						boxCollider.size = new Vector3((float)linkLabels[n].width, (float)linkLabels[n].height, 0f);
						ChatContentLblData chatContentLblData = null;
						// The data component goes on the first label whose name contains this
						// record's index id, as tagged with '#' above.
						for (int idx = 0; idx < linkLabels.Count; idx++)
						{
							if (linkLabels[idx].name.IndexOf(itemIndexId) != -1)
							{
								chatContentLblData = linkLabels[idx].transform.gameObject.AddComponent<ChatContentLblData>();
								break;
							}
						}
						if (chatContentLblData != null)
						{
							linkLabels[n].text = colorCode + linkLabels[n].text;
							chatContentLblData.itemIndexId.Append(itemIndexId);
							chatContentLblData.itemModeId = itemModelId;
							chatContentLblData.playerIndexId = playerIndexId;
							chatContentLblData.jiaZuId = familyId;
							chatContentLblData.type = linkType;
							chatContentLblData.cacheItemName.Append(itemName);
						}
						// Every matched link label gets the click handler, which does nothing when
						// the label has no ChatContentLblData.
						UIEventListener.Get(linkLabels[n].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickChatContent);
					}
				}
			}
			size = NGUIMath.CalculateRelativeWidgetBounds(chatItemInfo.mix.transform).size;
		}
		// The pooled object is reset under the list parent, with zero position and unit scale.
		chatItemObj.transform.parent = this.windowData.chatListParentObj.transform;
		chatItemObj.transform.localPosition = Vector3.zero;
		chatItemObj.transform.localScale = Vector3.one;
		// The message's channel is stored on the row, adding ChatObjPropertys the first time the
		// object is used.
		ChatObjPropertys chatObjPropertys = chatItemObj.GetComponent<ChatObjPropertys>();
		if (chatObjPropertys == null)
		{
			chatItemObj.AddComponent<ChatObjPropertys>().chatType = (ChatChannelType)chat.mChannelId;
		}
		else
		{
			chatObjPropertys.chatType = (ChatChannelType)chat.mChannelId;
		}
		bool hasSprite = false;
		// Bubbles whose content includes a sprite, such as an emoji, get 10 units of padding.
		// Text-only bubbles get 30.
		int contentChildCount = chatItemInfo.pos3ChatContentMX.transform.childCount;
		if (contentChildCount > 0)
		{
			UISprite contentSprite;
			for (int p = 0; p < contentChildCount; p++)
			{
				contentSprite = chatItemInfo.pos3ChatContentMX.transform.GetChild(p).GetComponent<UISprite>();
				if (contentSprite != null)
				{
					hasSprite = true;
					break;
				}
			}
		}
		if (hasSprite)
		{
			chatItemInfo.bg.SetDimensions(Mathf.RoundToInt(size.x + 10f), Mathf.RoundToInt(size.y + 10f));
		}
		else
		{
			chatItemInfo.bg.SetDimensions(Mathf.RoundToInt(size.x + 30f), Mathf.RoundToInt(size.y + 30f));
		}
		// The row background keeps its width. Its height is the content height plus 10 for voice
		// or plus 35 for text.
		if (isAudioChar)
		{
			chatItemInfo.posBg.SetDimensions(chatItemInfo.posBg.width, Mathf.RoundToInt(size.y + 10f));
		}
		else
		{
			chatItemInfo.posBg.SetDimensions(chatItemInfo.posBg.width, Mathf.RoundToInt(size.y + 35f));
		}
		chatItemInfo.pos1ChannelBgSpt.spriteName = textureName;
		if (isLeft)
		{
			// Left layout: the channel icon sits 10 units in from the row's left edge. With posBg
			// 790 wide and a 40-wide icon, x = -(395 - 20 - 10) = -365. The name is then placed 20
			// units right of the icon's center plus half its own width.
			chatItemInfo.pos1ChannelBgSpt.transform.localPosition = new Vector3(-(chatItemInfo.posBg.width / 2f - chatItemInfo.pos1ChannelBgSpt.width / 2f - 10f), chatItemInfo.pos1ChannelBgSpt.transform.localPosition.y, chatItemInfo.pos1ChannelBgSpt.transform.localPosition.z);
			chatItemInfo.pos2PlayerNameLbl.transform.localPosition = new Vector3(chatItemInfo.pos1ChannelBgSpt.transform.localPosition.x + chatItemInfo.pos2PlayerNameLbl.width / 2f + 20f, chatItemInfo.pos2PlayerNameLbl.transform.localPosition.y, chatItemInfo.pos2PlayerNameLbl.transform.localPosition.z);
			if (isAudioChar)
			{
				NGUITools.SetActive(chatItemInfo.pos3ChatContentMX.gameObject, false);
				// Uses AudioIntTime with the same 100 + 5·t capped at 300 rule. The voice sprites
				// are turned 180° about Y so the bubble points toward the sender on the left.
				int voiceWidth = Mathf.Min(100 + chat.AudioIntTime * 5, 300);
				chatItemInfo.voicePos1BgSpt.transform.localRotation = Quaternion.Euler(Vector3.up * -180f);
				chatItemInfo.voicePos2IconSpt.transform.localRotation = Quaternion.Euler(Vector3.up * -180f);
				chatItemInfo.voicePos1BgSpt.SetDimensions(voiceWidth, chatItemInfo.voicePos1BgSpt.height);
				chatItemInfo.voicePos1BgSpt.transform.localPosition = new Vector3(chatItemInfo.pos2PlayerNameLbl.transform.localPosition.x + (float)voiceWidth / 2f + chatItemInfo.pos2PlayerNameLbl.width / 2f + 10f, 0f, 0f);
				chatItemInfo.voicePos2IconSpt.transform.localPosition = new Vector3(chatItemInfo.pos2PlayerNameLbl.transform.localPosition.x + chatItemInfo.voicePos2IconSpt.width / 2f + chatItemInfo.pos2PlayerNameLbl.width / 2f + 30f, 0f, 0f);
				chatItemInfo.voicePos3TimeLbl.transform.localPosition = new Vector3(chatItemInfo.voicePos1BgSpt.transform.localPosition.x + chatItemInfo.voicePos3TimeLbl.width / 2f + (float)chatItemInfo.voicePos1BgSpt.width / 2f + 10f, 0f, 0f);
				chatItemInfo.voiceBCollider.center = new Vector3(chatItemInfo.voicePos1BgSpt.transform.localPosition.x, 0f, 0f);
				chatItemInfo.voiceBCollider.size = new Vector3((float)chatItemInfo.voicePos1BgSpt.width, chatItemInfo.voiceBCollider.size.y, 0f);
				chatItemInfo.speakText.text = chat.voice.txt;
				this.OnRefreshChatTextRecognize(chatItemInfo);
			}
			else
			{
				// For text, the bubble is resized from the mix's actual bounds and starts about
				// 21.7 units right of the name, with the content background centered over it.
				Vector3 contentSize = NGUIMath.CalculateRelativeWidgetBounds(chatItemInfo.pos3ChatContentMX.transform).size;
				chatItemInfo.bg.SetDimensions(Mathf.CeilToInt(contentSize.x) + 30, Mathf.CeilToInt(contentSize.y) + 30);
				chatItemInfo.pos4ChatContentBgSpt.transform.localRotation = Quaternion.Euler(Vector3.zero);
				chatItemInfo.pos3ChatContentMX.transform.localPosition = new Vector3(chatItemInfo.pos2PlayerNameLbl.transform.localPosition.x + chatItemInfo.pos2PlayerNameLbl.width / 2 + 21.7f, chatItemInfo.pos3ChatContentMX.transform.localPosition.y, chatItemInfo.pos3ChatContentMX.transform.localPosition.z);
				chatItemInfo.pos4ChatContentBgSpt.transform.localPosition = new Vector3(chatItemInfo.pos2PlayerNameLbl.transform.localPosition.x + contentSize.x / 2f + chatItemInfo.pos2PlayerNameLbl.width / 2f + 20f, 0f, 0f);
			}
			// Only channels other than 7 let a foreign row open its action panel.
			if (chat.mChannelId != 7)
			{
				UIEventListener.Get(chatItemObj).onClick = new UIEventListener.VoidDelegate(this.OnClickChat);
			}
			// Each action button carries its target in its name as "base_value". On reuse,
			// anything after the first '_' is dropped first, so values from the last message do
			// not pile up.
			if (chatItemInfo.propertiesBtnObj.name.IndexOf("_") != -1)
			{
				chatItemInfo.propertiesBtnObj.name = string.Format("{0}_{1}", chatItemInfo.propertiesBtnObj.name.Split(new char[]
				{
					'_'
				})[0], chatItemInfo.cachedPlayerID);
			}
			else
			{
				chatItemInfo.propertiesBtnObj.name = string.Format("{0}_{1}", chatItemInfo.propertiesBtnObj.name, chatItemInfo.cachedPlayerID);
			}
			UIEventListener.Get(chatItemInfo.propertiesBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickPropertiesEvent);
			if (chatItemInfo.privateChatBtnObj.name.IndexOf("_") != -1)
			{
				chatItemInfo.privateChatBtnObj.name = string.Format("{0}_{1}", chatItemInfo.privateChatBtnObj.name.Split(new char[]
				{
					'_'
				})[0], chatItemInfo.cachedPlayerName);
			}
			else
			{
				chatItemInfo.privateChatBtnObj.name = string.Format("{0}_{1}", chatItemInfo.privateChatBtnObj.name, chatItemInfo.cachedPlayerName);
			}
			UIEventListener.Get(chatItemInfo.privateChatBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickPrivateChatEvent);
			if (chatItemInfo.copyNameBtnObj.name.IndexOf("_") != -1)
			{
				chatItemInfo.copyNameBtnObj.name = string.Format("{0}_{1}", chatItemInfo.copyNameBtnObj.name.Split(new char[]
				{
					'_'
				})[0], chatItemInfo.cachedPlayerName);
			}
			else
			{
				chatItemInfo.copyNameBtnObj.name = string.Format("{0}_{1}", chatItemInfo.copyNameBtnObj.name, chatItemInfo.cachedPlayerName);
			}
			UIEventListener.Get(chatItemInfo.copyNameBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickCopyNameEvent);
			// The report button's name carries both the sender name and id, read back as fields 1
			// and 2 by OnClickReportEvent.
			if (chatItemInfo.rePortBtnObj.name.IndexOf("_") != -1)
			{
				chatItemInfo.rePortBtnObj.name = string.Format("{0}_{1}_{2}", chatItemInfo.rePortBtnObj.name.Split(new char[]
				{
					'_'
				})[0], chatItemInfo.cachedPlayerName, chatItemInfo.cachedPlayerID);
			}
			else
			{
				chatItemInfo.rePortBtnObj.name = string.Format("{0}_{1}_{2}", chatItemInfo.rePortBtnObj.name, chatItemInfo.cachedPlayerName, chatItemInfo.cachedPlayerID);
			}
			UIEventListener.Get(chatItemInfo.rePortBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickReportEvent);
		}
		else
		{
			// Right layout mirrors the left. The icon sits 10 units in from the right edge, and
			// the name ends 10 units left of the icon's center.
			chatItemInfo.pos1ChannelBgSpt.transform.localPosition = new Vector3(chatItemInfo.posBg.width / 2f - chatItemInfo.pos1ChannelBgSpt.width / 2f - 10f, chatItemInfo.pos1ChannelBgSpt.transform.localPosition.y, chatItemInfo.pos1ChannelBgSpt.transform.localPosition.z);
			chatItemInfo.pos2PlayerNameLbl.transform.localPosition = new Vector3(chatItemInfo.pos1ChannelBgSpt.transform.localPosition.x - chatItemInfo.pos2PlayerNameLbl.width - 10f, chatItemInfo.pos2PlayerNameLbl.transform.localPosition.y, chatItemInfo.pos2PlayerNameLbl.transform.localPosition.z);
			if (isAudioChar)
			{
				NGUITools.SetActive(chatItemInfo.pos3ChatContentMX.gameObject, false);
				int voiceWidth = Mathf.Min(100 + chat.AudioIntTime * 5, 300);
				chatItemInfo.voicePos1BgSpt.transform.localRotation = Quaternion.Euler(Vector3.zero);
				chatItemInfo.voicePos2IconSpt.transform.localRotation = Quaternion.Euler(Vector3.zero);
				chatItemInfo.voicePos1BgSpt.SetDimensions(voiceWidth, chatItemInfo.voicePos1BgSpt.height);
				chatItemInfo.voicePos1BgSpt.transform.localPosition = new Vector3(chatItemInfo.pos2PlayerNameLbl.transform.localPosition.x - (float)voiceWidth / 2f - chatItemInfo.pos2PlayerNameLbl.width / 2f - 10f, 0f, 0f);
				chatItemInfo.voicePos2IconSpt.transform.localPosition = new Vector3(chatItemInfo.pos2PlayerNameLbl.transform.localPosition.x - chatItemInfo.voicePos2IconSpt.width / 2f - chatItemInfo.pos2PlayerNameLbl.width / 2f - 30f, 0f, 0f);
				chatItemInfo.voicePos3TimeLbl.transform.localPosition = new Vector3(chatItemInfo.voicePos1BgSpt.transform.localPosition.x - chatItemInfo.voicePos3TimeLbl.width / 2f - (float)chatItemInfo.voicePos1BgSpt.width / 2f - 10f, 0f, 0f);
				chatItemInfo.voiceBCollider.center = new Vector3(chatItemInfo.voicePos1BgSpt.transform.localPosition.x, 0f, 0f);
				chatItemInfo.voiceBCollider.size = new Vector3((float)chatItemInfo.voicePos1BgSpt.width, (float)chatItemInfo.voicePos1BgSpt.height, 0f);
				this.OnRefreshChatTextRecognize(chatItemInfo);
			}
			else
			{
				Vector3 contentSize = NGUIMath.CalculateRelativeWidgetBounds(chatItemInfo.pos3ChatContentMX.transform).size;
				chatItemInfo.bg.SetDimensions(Mathf.CeilToInt(contentSize.x) + 30, Mathf.CeilToInt(contentSize.y) + 30);
				chatItemInfo.pos4ChatContentBgSpt.transform.localRotation = Quaternion.Euler(Vector3.up * -180f);
				// The player's own text bubble is placed so its right side sits 30 units left of
				// the name's x, and its background is turned 180° about Y.
				chatItemInfo.pos3ChatContentMX.transform.localPosition = new Vector3(chatItemInfo.pos2PlayerNameLbl.transform.localPosition.x - contentSize.x - 30f, chatItemInfo.pos3ChatContentMX.transform.localPosition.y, chatItemInfo.pos3ChatContentMX.transform.localPosition.z);
				chatItemInfo.pos4ChatContentBgSpt.transform.localPosition = new Vector3(chatItemInfo.pos2PlayerNameLbl.transform.localPosition.x - contentSize.x / 2f - chatItemInfo.pos2PlayerNameLbl.width / 2f - 20f, 0f, 0f);
			}
		}
		// The row's click collider height is matched to the row background so it covers the whole
		// message.
		Vector3 colliderSize = chatItemObj.GetComponent<BoxCollider>().size;
		chatItemObj.GetComponent<BoxCollider>().size = new Vector3(colliderSize.x, (float)chatItemInfo.posBg.height, colliderSize.z);
		// Only appended messages reposition the table themselves. A full redraw repositions once
		// after the loop.
		if (isReposition)
		{
			this.windowData.chatListParentObj.GetComponent<UITable>().Reposition();
			if (!this.isScrollLock)
			{
				this.ScrollBottomOfChatList();
			}
		}
		return result;
	}

	/// <summary>
	/// Resets the scroll view, then puts the bar at its end only when the list is taller than 420.
	/// A shorter list is pinned to the top (0).
	/// </summary>
	private void ScrollBottomOfChatList()
	{
		UIScrollView component = this.windowData.scroolViewObj.GetComponent<UIScrollView>();
		component.ResetPosition();
		Vector3 listSize = NGUIMath.CalculateRelativeWidgetBounds(this.windowData.chatListParentObj.transform).size;
		if (listSize.y > 420f)
		{
			component.verticalScrollBar.value = 1f;
		}
		else
		{
			component.verticalScrollBar.value = 0f;
		}
	}

	/// <summary>
	/// Handles clicks on link labels. Type 1 opens an item tip, using the self-tip when the item
	/// belongs to the player, and type 2 applies to join the linked family.
	/// </summary>
	private void OnClickChatContent(GameObject obj)
	{
		ChatContentLblData component = obj.GetComponent<ChatContentLblData>();
		if (component == null)
		{
			return;
		}
		switch (component.type)
		{
		case 1:
			if (component.playerIndexId == PlayerGameInfo.GetInst().Data.IndexID)
			{
				ItemTipsWindowManager.GetInstance.ShowPlayerSelfItemTips(component.itemIndexId.ToString(), null);
				break;
			}
			ItemTipsWindowManager.GetInstance.ShowPlayerItemTips(component.playerIndexId, component.itemIndexId.ToString(), component.itemModeId);
			break;
		case 2:
			// The label's collider is turned off before applying, so the same link cannot send a
			// second request.
			obj.GetComponent<BoxCollider>().enabled = false;
			JiaZuWindowManager.GetInstance().ApplyJoinJiaZu(component.jiaZuId);
			break;
		}
	}

	/// <summary>
	/// The button name is "base_playerId", and field 1 is parsed as the player index to inspect.
	/// </summary>
	private void OnClickPropertiesEvent(GameObject obj)
	{
		int playerIndexId = int.Parse(obj.name.Split(new char[]
		{
			'_'
		})[1]);
		BackPackManager.GetInstance().OpenLookOtherPlayer(playerIndexId);
	}

	/// <summary>
	/// The team and friend buttons are named "text_playerId" in OnClickChat, and field 1 is the
	/// player id.
	/// </summary>
	private void OnClickInvateIntoTeamEvent(GameObject obj)
	{
		int playerPosId = int.Parse(obj.name.Split(new char[]
		{
			'_'
		})[1]);
		TeamManager.GetInstance().invite(playerPosId);
	}

	private void OnClickApplyForIntoTeam(GameObject obj)
	{
		int playerPosId = int.Parse(obj.name.Split(new char[]
		{
			'_'
		})[1]);
		TeamManager.GetInstance().applyJoin(playerPosId);
	}

	private void OnClickAddFrientEvent(GameObject obj)
	{
		int playerPosId = int.Parse(obj.name.Split(new char[]
		{
			'_'
		})[1]);
		GoodfreindWindowManager.GetInst().Send_21024(0, playerPosId);
	}

	/// <summary>
	/// Opens a private chat with the sender named in the button ("base_name").
	/// </summary>
	private void OnClickPrivateChatEvent(GameObject obj)
	{
		string[] nameParts = obj.name.Split(new char[]
		{
			'_'
		});
		string privateChatCurrName = nameParts[1];
		// Anything up to and including the first '】' is dropped. Without one, IndexOf gives -1,
		// the start is 0 and the name is kept whole.
		int nameStart = privateChatCurrName.IndexOf('】') + 1;
		privateChatCurrName = privateChatCurrName.Substring(nameStart, privateChatCurrName.Length - nameStart);
		ChatWindowManager.GetInstance().Open(ChatChannelType.Private, privateChatCurrName, null, FromWindow.DEFAULT);
	}

	/// <summary>
	/// Copies the sender name from the button name to the clipboard, dropping any prefix up to '】'
	/// as in OnClickPrivateChatEvent.
	/// </summary>
	private void OnClickCopyNameEvent(GameObject obj)
	{
		if (obj == null || obj.name == null)
		{
			return;
		}
		// A name without a '_' field makes the index throw, and that is shown as the copy-failed
		// message.
		try
		{
			string name = obj.name.Split(new char[]
			{
				'_'
			})[1];
			int nameStart = name.IndexOf('】') + 1;
			name = name.Substring(nameStart, name.Length - nameStart);
			NGUITools.clipboard = name;
			SystemMessageManager.GetInst().Msg(StringUtil.GetText("复制成功！"), false, false);
		}
		catch (Exception)
		{
			SystemMessageManager.GetInst().Msg(StringUtil.GetText("复制失败！"), false, false);
		}
	}

	/// <summary>
	/// Reports the sender with the text shown in the row's mix.
	/// </summary>
	private void OnClickReportEvent(GameObject obj)
	{
		// The row's ChatItemInfo sits three transforms above the report button.
		ChatItemInfo component = obj.transform.parent.parent.parent.GetComponent<ChatItemInfo>();
		if (component == null)
		{
			SystemMessageManager.GetInst().Msg(StringUtil.GetText("举报失败，请联系客服！"), false, false);
			return;
		}
		string playerName = obj.name.Split(new char[]
		{
			'_'
		})[1];
		int playerIndexId;
		// A missing or non-numeric id parses as 0 and is turned down by the check below.
		int.TryParse(obj.name.Split(new char[]
		{
			'_'
		})[2], out playerIndexId);
		if (playerIndexId <= 0)
		{
			SystemMessageManager.GetInst().Msg(StringUtil.GetText("举报失败，请联系客服哦！"), false, false);
			return;
		}
		ChatWindowManager.GetInstance().Send_Report(playerIndexId, playerName, component.mix.text);
	}

	/// <summary>
	/// Maps a channel id to the sprite name of its icon. Channels with no case get an empty name.
	/// </summary>
	private string GetChannelTextureName(byte channelId)
	{
		string result = string.Empty;
		ChatChannelType chatChannelType = (ChatChannelType)channelId;
		switch (chatChannelType)
		{
		case ChatChannelType.Private:
			result = "私密频道图标";
			break;
		default:
			if (chatChannelType != ChatChannelType.System)
			{
				switch (chatChannelType)
				{
				case ChatChannelType.Complex:
					result = "综合频道图标";
					break;
				case ChatChannelType.Team:
					result = "队伍频道图标";
					break;
				case ChatChannelType.World:
					result = "世界频道图标";
					break;
				case ChatChannelType.Family:
					result = "家族频道图标";
					break;
				case ChatChannelType.XiaoLaBa:
					result = "聊天ICON-喇叭";
					break;
				}
			}
			else
			{
				result = "系统频道图标";
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// Handles a click on a foreign message row. A second click on the open row collapses it, a row
	/// with itemInfoStr shows that item's tip, and any other row opens its action panel and closes
	/// the previous one.
	/// </summary>
	private void OnClickChat(GameObject go)
	{
		ChatItemInfo component = go.GetComponent<ChatItemInfo>();
		if (component == null)
		{
			return;
		}
		if (this.selectChatItem != null && this.selectChatItem.gameObject == go && this.selectChatItem.moreInfoObj.activeInHierarchy)
		{
			NGUITools.SetActive(this.selectChatItem.moreInfoObj, false);
			BoxCollider itemCollider = go.GetComponent<BoxCollider>();
			itemCollider.center = Vector3.zero;
			// The collapsed row and its panel's parent both go back to a 790×53 collider centered
			// at zero.
			itemCollider.size = new Vector3(790f, 53f, 0f);
			BoxCollider parentCollider = this.selectChatItem.moreInfoObj.transform.parent.GetComponent<BoxCollider>();
			parentCollider.center = Vector3.zero;
			parentCollider.size = new Vector3(790f, 53f, 0f);
			this.windowData.chatListParentObj.GetComponent<UITable>().Reposition();
		}
		else if (component.itemInfoStr != null && !string.Empty.Equals(component.itemInfoStr))
		{
			string[] itemParts = component.itemInfoStr.Split(new char[]
			{
				';'
			});
			ItemInfo itemInfo = new ItemInfo();
			itemInfo.IndexID = itemParts[0];
			itemInfo.ModelID = int.Parse(itemParts[1]);
			itemInfo.ItemRoleId = int.Parse(itemParts[2]);
			ItemTipsWindowManager.GetInstance.ShowPlayerItemTips(itemInfo.ItemRoleId, itemInfo.IndexID, itemInfo.ModelID);
		}
		else
		{
			if (this.selectChatItem != null)
			{
				NGUITools.SetActive(this.selectChatItem.moreInfoObj, false);
			}
			this.selectChatItem = component;
			NGUITools.SetActive(component.moreInfoObj, true);
			this.OnRefreshMoreInfo(component);
			BoxCollider itemCollider = go.GetComponent<BoxCollider>();
			// The opened row's collider grows to 91 high and moves down 24 so it also covers the
			// action panel.
			itemCollider.center = new Vector3(0f, -24f, 0f);
			itemCollider.size = new Vector3(790f, 91f, 0f);
			this.selectChatItemObj = component.moreInfoObj;
			// Action buttons get names of the form "text_playerId". The team and friend handlers
			// parse field 1 of that name.
			component.teamBtnObj.name = string.Format("2加入队伍_{0}", component.cachedPlayerID);
			component.addFriendsBtnObj.name = string.Format("3加为好友_{0}", component.cachedPlayerID);
			// In a team, the button invites. When not in a team but the sender has a team id above
			// 0, it applies to join that team. Otherwise it invites.
			if (TeamManager.isInteam)
			{
				component.teamBtnDesLbl.text = StringUtil.GetText("[3cadd2]邀请入队");
				UIEventListener.Get(component.teamBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickInvateIntoTeamEvent);
			}
			else if (component.cachedTeamId > 0)
			{
				component.teamBtnDesLbl.text = StringUtil.GetText("[3cadd2]申请加入");
				UIEventListener.Get(component.teamBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickApplyForIntoTeam);
			}
			else
			{
				component.teamBtnDesLbl.text = StringUtil.GetText("[3cadd2]邀请入队");
				UIEventListener.Get(component.teamBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickInvateIntoTeamEvent);
			}
			if (component.cachedIsFriend)
			{
				NGUITools.SetActive(component.addFriendsBtnObj, false);
			}
			else
			{
				NGUITools.SetActive(component.addFriendsBtnObj, true);
			}
			component.functionBtnParentTable.Reposition();
			UIEventListener.Get(component.addFriendsBtnObj).onClick = new UIEventListener.VoidDelegate(this.OnClickAddFrientEvent);
			this.windowData.chatListParentObj.GetComponent<UITable>().Reposition();
		}
	}

	/// <summary>
	/// Places the action buttons 20 units above the bubble's bottom edge, then sizes the panel
	/// background to the whole row's height plus 10.
	/// </summary>
	private void OnRefreshMoreInfo(ChatItemInfo info)
	{
		Vector3 bgPos = info.bg.transform.localPosition;
		Vector3 tablePos = info.functionBtnParentTable.transform.localPosition;
		float textHeight = NGUIMath.CalculateRelativeWidgetBounds(info.speakText.transform).size.y;
		info.functionBtnParentTable.transform.localPosition = new Vector3(tablePos.x, bgPos.y - (float)info.bg.height * 0.5f + 20f, tablePos.z);
		Vector3 moreInfoPos = info.moreInfoBg.transform.localPosition;
		info.moreInfoBg.transform.localPosition = new Vector3(moreInfoPos.x, 47f, moreInfoPos.z);
		// The panel background is hidden while the row is measured, so its current size does not
		// count in the height it will be given.
		NGUITools.SetActive(info.moreInfoBg.gameObject, false);
		float itemHeight = NGUIMath.CalculateRelativeWidgetBounds(info.transform).size.y;
		NGUITools.SetActive(info.moreInfoBg.gameObject, true);
		info.moreInfoBg.SetDimensions(info.moreInfoBg.width, (int)itemHeight + 10);
	}

	/// <summary>
	/// Hooks this window to ChatVoiceManager. The countdown and cooldown are added with +=, the
	/// stop and recognition callbacks replace earlier ones, and the voice button gets press and
	/// drag handlers.
	/// </summary>
	private void AddVioceListener()
	{
		ChatVoiceManager.GetInst().OnTimeCountDown += new ChatVoiceManager.VoidDelegate(this.OnTimeCountDown);
		ChatVoiceManager.GetInst().OnVoiceCD += new ChatVoiceManager.VoidDelegate(this.OnVoiceCD);
		ChatVoiceManager.GetInst().OnStopAudioRecord = new ChatVoiceManager.ChatVoiceDelegate(this.OnStopAudioRecord);
		ChatVoiceManager.GetInst().OnRefreshTextRecoginze = new ChatVoiceManager.ChatTextRecognize(this.OnRefreshChatTextRecognize);
		UIEventListener.Get(this.windowData.voiceSpeakBtnObj).onPress = new UIEventListener.BoolDelegate(this.OnPressSpeechChatEvent);
		UIEventListener.Get(this.windowData.voiceSpeakBtnObj).onDrag = new UIEventListener.VectorDelegate(this.OnDragSpeechChatEvent);
	}

	/// <summary>
	/// A time of 0 or more shows the recording tip with the seconds left, while a negative time
	/// hides it.
	/// </summary>
	private void OnTimeCountDown(int time)
	{
		if (this.windowData == null || this.windowData.chatSpeechTipObj == null)
		{
			return;
		}
		if (time >= 0)
		{
			if (!this.windowData.chatSpeechTipObj.activeInHierarchy)
			{
				this.ShowRecordTip(true);
			}
			// The last 5 seconds, 0 included, are prefixed with a color tag.
			if (time <= 5)
			{
				this.windowData.chatSpeechCountDownLbl.text = string.Format("[FF0000]{0}", time);
			}
			else
			{
				this.windowData.chatSpeechCountDownLbl.text = string.Format("{0}", time);
			}
		}
		else
		{
			this.ShowRecordTip(false);
		}
	}

	/// <summary>
	/// While the cooldown is above 0, the voice button's collider is off and its label shows the
	/// seconds. At 0 the normal label comes back.
	/// </summary>
	private void OnVoiceCD(int time)
	{
		if (this.windowData == null)
		{
			return;
		}
		if (time > 0)
		{
			this.windowData.voiceSpeakBtnObj.transform.collider.enabled = false;
			this.windowData.voiceSpeakBtnLbl.text = StringUtil.GetText("冷却时间:{0}″", new object[]
			{
				time
			});
		}
		else
		{
			this.windowData.voiceSpeakBtnObj.transform.collider.enabled = true;
			this.ShowChatVoiceLabel();
		}
	}

	/// <summary>
	/// Sends a finished recording on the current speak channel. Private clips go to the target
	/// named by PrivateChatCurrName, other channels get sender fields and are shown locally, and
	/// the cooldown starts in both cases.
	/// </summary>
	private void OnStopAudioRecord(ChatVoiceInfo info)
	{
		if (info == null)
		{
			return;
		}
		ChatChannelType currentSpeakChannel = ChatWindowManager.GetInstance().CurrentSpeakChannel;
		// The channel is stamped before either send path uses the info.
		info.channel = (byte)currentSpeakChannel;
		if (currentSpeakChannel == ChatChannelType.Private)
		{
			int indexID = PlayerGameInfo.GetInst().Data.IndexID;
			ChatVoiceManager.GetInst().SendPrivateVoiceInfo(info, ChatWindowManager.GetInstance().PrivateChatCurrName, indexID);
		}
		else
		{
			ChatVoiceManager.GetInst().CheckCurrChannel(currentSpeakChannel);
			SpiritInfo data = PlayerGameInfo.GetInst().Data;
			info.wildCard = ChatVoiceManager.GetInst().GetChannelWildCard(data, currentSpeakChannel);
			info.sendIndexId = data.IndexID;
			ChatWindowManager.GetInstance().ShowMyChatVoiceInfo(info);
		}
		ChatVoiceManager.GetInst().OnStartVoiceCD();
	}

	/// <summary>
	/// Press-and-hold recording. Recording starts only after 0.5 s held, so a quick tap records
	/// nothing. Release cancels the pending start and stops the recording unless a drag has already
	/// cancelled it.
	/// </summary>
	private void OnPressSpeechChatEvent(GameObject obj, bool isPress)
	{
		if (isPress)
		{
			if (this.CheckChatChannel())
			{
				this.pressPos = Input.mousePosition;
				// pressPos is the origin for the drag-to-cancel test.
				Tick.AddDelayCallback(new Action(this.OnStartRecord), 0.5f);
			}
		}
		else
		{
			// A new Action with the same target and method is equal to the one added, so this
			// removes the pending start if the press was shorter than 0.5 s.
			Tick.RemoveCallback(new Action(this.OnStartRecord));
			this.pressPos = Vector3.zero;
			// After a drag cancel the recording has already been stopped with true, so it is not
			// stopped again here.
			if (!this.isCancelSpeech)
			{
				ChatVoiceManager.GetInst().StopAudioRecord(false);
			}
			this.isCancelSpeech = false;
			this.ShowRecordTip(false);
		}
	}

	/// <summary>
	/// Dragging more than 50 pixels upward, and more up than sideways, cancels once per press. From
	/// (0,100) to (20,160), deltaY = 60 is above both 50 and |20|, so the recording is cancelled.
	/// </summary>
	private void OnDragSpeechChatEvent(GameObject obj, Vector2 pos)
	{
		float deltaY = Input.mousePosition.y - this.pressPos.y;
		float deltaX = Input.mousePosition.x - this.pressPos.x;
		if (deltaY > 50f && deltaY > Mathf.Abs(deltaX))
		{
			if (this.isCancelSpeech)
			{
				return;
			}
			this.isCancelSpeech = true;
			ChatVoiceManager.GetInst().StopAudioRecord(true);
			if (this.windowData.chatSpeechTipObj.activeInHierarchy)
			{
				this.ShowCancelRecordTip();
			}
		}
	}

	/// <summary>
	/// Plays the clip of the row three transforms above the clicked control. A local path goes in
	/// the first argument, a remote URL in the second.
	/// </summary>
	private void OnPlayerAudio(GameObject go)
	{
		if (this.windowData == null || go.transform.parent == null || go.transform.parent.parent == null || go.transform.parent.parent.parent == null)
		{
			return;
		}
		ChatItemInfo component = go.transform.parent.parent.parent.gameObject.GetComponent<ChatItemInfo>();
		if (component == null)
		{
			return;
		}
		if (component.isVoiceLocalPath)
		{
			ChatVoiceManager.GetInst().PlayAudioRecord(component.speakUrl, string.Empty);
		}
		else
		{
			ChatVoiceManager.GetInst().PlayAudioRecord(string.Empty, component.speakUrl);
		}
	}

	/// <summary>
	/// Removes any pending registration of itself before starting, so one press starts one
	/// recording.
	/// </summary>
	private void OnStartRecord()
	{
		Tick.RemoveCallback(new Action(this.OnStartRecord));
		ChatVoiceManager.GetInst().StartAudioRecord();
	}

	/// <summary>
	/// Positions the recognized-text label under the sender name and resizes the voice bubble
	/// around the clip and text. The right-side case also repositions the list, since the row's
	/// height may change.
	/// </summary>
	private void OnRefreshChatTextRecognize(ChatItemInfo info)
	{
		if (info != null)
		{
			Vector3 textSize = NGUIMath.CalculateRelativeWidgetBounds(info.speakText.transform).size;
			float textWidth = textSize.x;
			float textHeight = textSize.y;
			Vector3 textPos = info.speakText.transform.localPosition;
			Vector3 namePos = info.pos2PlayerNameLbl.transform.localPosition;
			// The player's own clip grows leftward from the name and is mirrored. Foreign clips
			// grow rightward, matching the offsets used in InitChatHistory.
			if (!info.isLeft)
			{
				info.speakText.transform.localPosition = new Vector3(namePos.x - textWidth - 30f, namePos.y - 35f, textPos.z);
				Vector3 contentSize = NGUIMath.CalculateRelativeWidgetBounds(info.SpeakContent.transform).size;
				info.bg.SetDimensions(Mathf.CeilToInt(contentSize.x) + 10, Mathf.CeilToInt(contentSize.y) + 10);
				info.bg.transform.localRotation = Quaternion.Euler(Vector3.up * -180f);
				info.bg.transform.localPosition = new Vector3(namePos.x - contentSize.x * 0.5f - info.pos2PlayerNameLbl.width * 0.5f - 10f, -7f - textHeight * 0.5f, 0f);
				if (this.windowData != null)
				{
					this.windowData.chatListParentObj.GetComponent<UITable>().Reposition();
				}
			}
			else
			{
				info.speakText.transform.localPosition = new Vector3(namePos.x + info.pos2PlayerNameLbl.width * 0.5f + 21.7f, namePos.y - 35f, textPos.z);
				Vector3 contentSize = NGUIMath.CalculateRelativeWidgetBounds(info.SpeakContent.transform).size;
				info.bg.SetDimensions(Mathf.CeilToInt(contentSize.x) + 10, Mathf.CeilToInt(contentSize.y) + 10);
				info.bg.transform.localRotation = Quaternion.Euler(Vector3.zero);
				info.bg.transform.localPosition = new Vector3(namePos.x + contentSize.x * 0.5f + info.pos2PlayerNameLbl.width * 0.5f + 10f, -7f - textHeight * 0.5f, 0f);
			}
		}
	}

	/// <summary>
	/// Shows the recording state of the speech tip, or hides the tip and refreshes the voice button
	/// label.
	/// </summary>
	private void ShowRecordTip(bool show)
	{
		if (this.windowData == null || this.windowData.chatSpeechTipObj == null)
		{
			return;
		}
		if (show)
		{
			NGUITools.SetActive(this.windowData.chatSpeechTipObj, true);
			NGUITools.SetActive(this.windowData.chatSpeechRecordingObj, true);
			NGUITools.SetActive(this.windowData.chatSpeechCancelObj, false);
		}
		else
		{
			this.ShowChatVoiceLabel();
			NGUITools.SetActive(this.windowData.chatSpeechTipObj, false);
		}
	}

	/// <summary>
	/// Turns the speech tip to its cancel state.
	/// </summary>
	private void ShowCancelRecordTip()
	{
		if (this.windowData != null)
		{
			NGUITools.SetActive(this.windowData.chatSpeechTipObj, true);
			NGUITools.SetActive(this.windowData.chatSpeechRecordingObj, false);
			NGUITools.SetActive(this.windowData.chatSpeechCancelObj, true);
		}
	}

	private void ShowChatVoiceLabel()
	{
		if (this.windowData == null || this.windowData.voiceSpeakBtnObj == null || !this.windowData.voiceSpeakBtnObj.activeInHierarchy)
		{
			return;
		}
		if (ChatWindowManager.GetInstance().CurrentSpeakChannel == ChatChannelType.Private)
		{
			string value = this.windowData.chatContent.value;
			// Empty input, or input that still holds the placeholder hint, shows the prompt.
			// CheckChatChannel treats that prompt as "no target".
			if (value == null || value.Trim() == string.Empty || value.Contains(StringUtil.GetText("@角色名字+空格")))
			{
				this.windowData.voiceSpeakBtnLbl.text = StringUtil.GetText("请先输入私聊对象名字");
				return;
			}
			int atIndex = value.IndexOf("@");
			if (atIndex == -1)
			{
				this.windowData.voiceSpeakBtnLbl.text = StringUtil.GetText("请先输入私聊对象名字");
				return;
			}
			// The target name runs from just after the first '@' up to the next space.
			int spaceIndex = value.IndexOf(" ", atIndex);
			if (spaceIndex == -1)
			{
				// A name with no trailing space gets one, so "@Bob" becomes "@Bob " and the name
				// ends at index 4.
				value = string.Format("{0} ", value);
				spaceIndex = value.IndexOf(" ", atIndex);
				if (spaceIndex <= 0)
				{
					this.windowData.voiceSpeakBtnLbl.text = StringUtil.GetText("请先输入私聊对象名字");
					return;
				}
			}
			// For "@Bob hi", atIndex 0 and spaceIndex 4 give "Bob".
			string text = value.Substring(atIndex + 1, spaceIndex - atIndex - 1);
			ChatWindowManager.GetInstance().PrivateChatCurrName = text;
			this.windowData.voiceSpeakBtnLbl.text = StringUtil.GetText("按下说话@{0}", new object[]
			{
				text
			});
		}
		else
		{
			this.windowData.voiceSpeakBtnLbl.text = StringUtil.GetText("按下说话");
		}
	}

	/// <summary>
	/// Nulling windowData is what makes the null guards in delayed callbacks and voice events skip
	/// work after the window is gone.
	/// </summary>
	public override void Clean()
	{
		this.windowData = null;
		base.Clean();
	}
}
