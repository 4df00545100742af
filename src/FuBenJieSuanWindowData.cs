/*
 * References for a result Window: time, output and score displays, reward and award object lists,
 * grade sprite groups, best-record labels, star objects and several effect parent objects. No
 * logic lives here.
 */
using System.Collections.Generic;
using UnityEngine;
public class FuBenJieSuanWindowData : Window
{
	public UILabel passLevelTimeLbl;
	public UILabel allOutputLbl;
	/// <summary>
	/// Score uses a UIMix, unlike the plain UILabel used for time and output.
	/// </summary>
	public UIMix scoreLbl;
	public List<GameObject> rewardList;
	public GameObject leaveFuBenBtnObj;
	public GameObject fuBenDiscussObj;
	public GameObject rankObj;
	public GameObject addFriendBtn;
	public List<GameObject> scoreLevelSpriteList;
	/// <summary>
	/// Grade sprites come in three groups: this list, a single object and another list.
	/// </summary>
	public List<GameObject> twoSGradeSprites;
	public GameObject oneSGradeSprite;
	public List<GameObject> aToCGradeSprites;
	public List<GameObject> effParObjList;
	public UILabel No1_PassLevelTimeLbl;
	public UILabel No1_allOutputLbl;
	public UILabel No1_scoreLbl;
	public GameObject closeBtnObj;
	public GameObject titleEffParObj;
	public GameObject scoreShowParObj_1;
	public GameObject PassLevelParObj;
	public GameObject scoreShowParObj_2;
	public GameObject awardContainerParObj;
	public GameObject btnsParObj;
	public GameObject effect_pass_level_time_obj;
	public GameObject effect_all_output_obj;
	public GameObject effect_score_obj;
	public List<GameObject> awardList;
	public GameObject rewardTemplateObj;
	public GameObject[] StarList;
	public GameObject BestRecordParent;
	public GameObject StarParent;
	public UILabel PlayerNameOfBestRecord;
	public UILabel PassLevelTimeOfBestRecord;
}
