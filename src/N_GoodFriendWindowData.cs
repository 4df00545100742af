/*
 * References for a Window built from three views that share PlayerViewInfo (panel, table, scroll
 * bar, label). The friend view adds a claim-all button, the add view adds an input plus search and
 * add-all buttons, and toggleList holds UIToggle entries, starting empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class N_GoodFriendWindowData : Window
{
	[Serializable]
	public class PlayerViewInfo
	{
		public GameObject panel;
		public UITable table;
		public UIScrollBar scrollBar;
		public UILabel label;
	}
	[Serializable]
	public class FriendView
	{
		public N_GoodFriendWindowData.PlayerViewInfo viewInfo;
		public GameObject claimAllDouQiButton;
	}
	[Serializable]
	public class EnemyView
	{
		public N_GoodFriendWindowData.PlayerViewInfo viewInfo;
	}
	[Serializable]
	public class AddFriendView
	{
		public N_GoodFriendWindowData.PlayerViewInfo viewInfo;
		public UIInput input;
		public GameObject searchBtn;
		public GameObject AddAllBtn;
	}
	public N_GoodFriendWindowData.FriendView friendView;
	public N_GoodFriendWindowData.EnemyView enemyView;
	public N_GoodFriendWindowData.AddFriendView addFriendView;
	public List<UIToggle> toggleList = new List<UIToggle>();
}
