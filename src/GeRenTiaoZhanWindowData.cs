/*
 * References for a challenge Window with main, level-select and star-reward panels, plus template
 * objects for level rows and reward rows. MapBtnInfo groups one map's id, name, button, star-count
 * label, open flag and its open and closed state objects, and MapBtnInfoList holds one such entry
 * per map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GeRenTiaoZhanWindowData : Window
{
	/// <summary>
	/// Serializable, so each entry's fields can be edited in the inspector inside MapBtnInfoList.
	/// </summary>
	[Serializable]
	public class MapBtnInfo
	{
		public int MapId;
		public GameObject MapBtn;
		public UILabel MapStarsNumLabel;
		public bool IsMapOpen;
		public string MapName;
		public GameObject OpenState;
		public GameObject CloseState;
	}
	public GameObject StarRewardPanel;
	public GameObject MainPanel;
	public GameObject SelectLevelPanel;
	public GameObject SimpleDegreeBtn;
	public GameObject HardDegreeBtn;
	public GameObject StarRewardBtn;
	public GameObject RewardTips;
	public UITexture BGTexture;
	public UILabel GotStarsNum;
	public UILabel ChallengeChanceNum;
	public GameObject sweepBtn;
	public GameObject EnterBtn;
	public UITable LevelSelectUITable;
	public GameObject LevelSelectItemTemplateObj;
	public UILabel LevelName;
	public UILabel ThreeStarsRewardCondition;
	public UILabel TwoStarsRewardCondition;
	public UILabel OneStarsRewardCondition;
	public UILabel ConstantReward;
	public UILabel RecommendFightNum;
	public UILabel BestServerPlayerNameAndScore;
	public UILabel MyBestScore;
	public UILabel ChanceNum;
	public List<GameObject> CertainAwardList;
	public List<GameObject> RandomAwardList;
	public GameObject ModelPar;
	public UILabel MapName;
	public UILabel GotStarsNumOfReward;
	public UITable RewardSelectUITable;
	public GameObject RewardSelectItemTemplateObj;
	/// <summary>
	/// Starts empty, so a component added from code finds an empty list rather than null.
	/// </summary>
	public List<GeRenTiaoZhanWindowData.MapBtnInfo> MapBtnInfoList = new List<GeRenTiaoZhanWindowData.MapBtnInfo>();
}
