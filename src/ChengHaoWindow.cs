/*
 * Builds and drives the title screen: a scrollable list of every title that is set to be shown, a
 * details pane with its properties and remaining time, buttons to turn the selected title on or
 * off, and a player model with an effect and a name bar. Init must fill the list before reading
 * the worn title, because building the rows sets curWearId and fills achieveObjs. Clicks only send
 * requests through ChengHaoWindowManager; its replies come back as ReplaceChengHao and
 * RemoveChengHao, which update the rows and the buttons. Clean stops the countdown and unloads the
 * effect bundle.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;

public class ChengHaoWindow : UIWindow
{
	/// <summary>
	/// Maps the id of each owned title to its row in the list; locked rows are not in it. Null
	/// after Clean.
	/// </summary>
	private Dictionary<int,GameObject> achieveObjs = new Dictionary<int,GameObject> ();
	private ChengHaoWindowData chengHaoData;
	private bool isSelected;
	private GameObject currentSelectObj;
	/// <summary>
	/// Id of the title the enable and hide buttons act on: the row clicked last, or else the active
	/// title found while building the list.
	/// </summary>
	private int closeOrHideId = 0;
	/// <summary>
	/// Id of the worn title, or 0 when none was found; the table lookup then returns null and the
	/// screen shows no title.
	/// </summary>
	private int curWearId = 0;
	/// <summary>
	/// Per-second countdown registered with ZLib.Tick; it is kept in a field so that it can be
	/// removed before a new one is added and again in Clean.
	/// </summary>
	private Action CountDownTimeChengHao = null;
	/// <summary>
	/// Seconds left on the owned timed title being shown; the countdown lowers it by one on each
	/// tick.
	/// </summary>
	private float restTime = 0;
	MelroLix.ARpg.Game.Actor photoActor;
	StringBuilder effPath;

	public ChengHaoWindow ()
	{
	}

	/// <summary>
	/// The steps run in this order: listeners, then the list rows (which set curWearId), then the
	/// worn-title panel (which reads curWearId and may click a row).
	/// </summary>
	public override void  Init(Window data)
	{
		base.Init ();
		this.chengHaoData = (ChengHaoWindowData)data;
		this.isSelected = false;
		this.InitListen ();
		InitChengHaoTable (true);
		InitCurrentChengHaoInfo (true);

		//打开地框按钮
		DiKuangWindowManager.GetInstance ().ChangeBtn (false, BackToRoleWindow);
	}

	void BackToRoleWindow()
	{
		DiKuangWindowManager.GetInstance ().OnClickClose (false);
		RoleInfoWindowManager.GetInst ().Open ();
	}

	/// <summary>
	/// With no worn title it selects the first row, so the list must have at least one row. When
	/// needRefreshRightPro is true it also selects the worn row and scrolls to it. When false, as
	/// from ReplaceChengHao, it only sets the button to its enabled state.
	/// </summary>
	private void InitCurrentChengHaoInfo (bool needRefreshRightPro)
	{
		Table_ChengHaoInfo chInfo = TableManager.GetChengHaoInfo (curWearId);
		chengHaoData.healthInfo.playerName.text = PlayerGameInfo.GetInst ().Data.Name;
		if (chInfo == null) {
			chengHaoData.rightPropertiesObj.SetActive (false);
			chengHaoData.curTitleBackGround.gameObject.SetActive (false);
			chengHaoData.curTitleLabel.text = StringUtil.GetText ("无称号");
			ChengHaoOnClick (chengHaoData.chengHaoTable.mChildren[0].gameObject);
		} else {
			chengHaoData.rightPropertiesObj.SetActive (true);
			chengHaoData.curTitleBackGround.gameObject.SetActive (true);
			chengHaoData.curTitleBackGround.spriteName = GetBackGroundName (chInfo.quality);
			chengHaoData.curTitleLabel.text = chInfo.name;
			chengHaoData.healthInfo.chengHaoName.text = string.Format ("{0}", ChengHaoWindowManager.GetChengHaoColor (chInfo, chengHaoData.healthInfo.chengHaoName.gameObject, 
								       chengHaoData.healthInfo.backGround)); 
			if (needRefreshRightPro) {
				RefreshRightPropertiesInfo (chInfo);
				GameObject go;
				if (achieveObjs.TryGetValue (curWearId, out go)) {
					ChengHaoOnClick (go);
					Vector3 v = go.transform.localPosition;
					// Turns the row's y offset into a vertical scroll fraction: y -179 with 10
					// rows gives (179 - 31) / 740 = 0.2.
					float percent = (-v.y - 31f) / (74 * chengHaoData.chengHaoTable.mChildren.Count);
					chengHaoData.chengHaoTable.gameObject.GetComponent<UIScrollView> ().SetDragAmount (0, percent, false);
				}
			} else {
				chengHaoData.useChengHaoObj.SetActive (true);
				chengHaoData.hideChengHaoObj.SetActive (false);
				chengHaoData.useChengHaoObj.transform.FindChild ("启用称号").GetComponent<UILabel> ().text = StringUtil.GetText ("[b0f5ff]已启用");
			}
		}
	}

	/// <summary>
	/// The list holds one row per title whose show_title is nonzero. Owned titles get an unlocked
	/// row and an entry in achieveObjs; with all set to false, titles not owned are skipped.
	/// </summary>
	private void InitChengHaoTable (bool all)
	{ 
		chengHaoData.chengHaoTable.DestroyChildren ();
		if (ChengHaoWindowManager.achieveChengHaoList == null) {
			ChengHaoWindowManager.achieveChengHaoList = new Dictionary<int, Table_ChengHaoInfo> ();
		}
		List<Table_ChengHaoInfo> chengHaoInfoList = TableManager.GetChengHaoInfo ();
		for (int i = 0; i < chengHaoInfoList.Count; i++) {
			if (chengHaoInfoList [i].show_title == 0)
				continue;
			GameObject go;
			ChengHaoTemp ct;
			Table_ChengHaoInfo temp;
			if (ChengHaoWindowManager.achieveChengHaoList.TryGetValue (chengHaoInfoList [i].id, out temp)) {
				int newQuality = GetNewQuality (chengHaoInfoList [i].quality);
				// Row names follow lock flag, inverted quality, name, id: an owned quality-0 title
				// with name X and id 123 becomes 04_X_123. ChengHaoOnClick reads the id back from
				// the third part, and RemoveChengHao rewrites the first digit to 1.
				go = chengHaoData.chengHaoTable.AddItemToTable (String.Format ("{0}{1}_{2}_{3}", 0, newQuality, 
				                                                               chengHaoInfoList [i].name,
				                                                               chengHaoInfoList [i].id), -1);
				ct = go.GetComponent<ChengHaoTemp> ();
				// The owned entry marked active becomes both the worn title and the target of the
				// buttons; if several are marked, the last one in table order wins.
				if (temp.isActivity) {
					curWearId = temp.id;
					this.closeOrHideId = temp.id;
				}
				ct.lockIcon.SetActive (false);
				achieveObjs.Add (chengHaoInfoList [i].id, go);
			} else {
				if (!all)
					continue;
				int newQuality = GetNewQuality (chengHaoInfoList [i].quality);
				go = chengHaoData.chengHaoTable.AddItemToTable (String.Format ("{0}{1}_{2}_{3}", 1, newQuality, 
				                                                               chengHaoInfoList [i].name,
				                                                               chengHaoInfoList [i].id), -1);
				ct = go.GetComponent<ChengHaoTemp> ();
				ct.lockIcon.SetActive (true);
			}		
			ct.tipStar.SetActive (false);
			ct.label.text = chengHaoInfoList [i].name;
			ct.backGround.spriteName = GetBackGroundName (chengHaoInfoList [i].quality);
			UIEventListener.Get (go).onClick = ChengHaoOnClick;
		}

	}
	
	/// <summary>
	/// Turns quality 0..3 into 4..1 for row names, so higher quality gives a smaller digit; any
	/// other value gives 0.
	/// </summary>
	private int GetNewQuality (byte p)
	{
		switch (p) {
		case 0:
			return 4;
		case 1:
			return 3;
		case 2:
			return 2;
		case 3:
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Gives the frame sprite for quality 0..3; any other value is logged and returns null.
	/// </summary>
	private string GetBackGroundName (byte p)
	{
		switch (p) {
		case 0:
			return "苍穹变-称号界面-称号底框-绿色";
		case 1:
			return "苍穹变-称号界面-称号底框-蓝色";
		case 2:
			return "苍穹变-称号界面-称号底框-紫色";
		case 3:
			return "苍穹变-称号界面-称号底框-橙色";
		default:
			Debug.LogError ("错误的品质" + p);
			return null;
		}
	}

	private void InitListen ()
	{
		UIEventListener.Get (chengHaoData.hideChengHaoObj).onClick = HideChengHaoOnClick;
		UIEventListener.Get (chengHaoData.useChengHaoObj).onClick = UseChengHaoOnClick;
	}

	/// <summary>
	/// Does nothing when no title is worn (0) or the last one was turned off (-1).
	/// </summary>
	private void CurrentTitleOnClick (GameObject go)
	{
		if (curWearId <= 0)
			return;
		Table_ChengHaoInfo chInfo = TableManager.GetChengHaoInfo (curWearId);
		RefreshRightPropertiesInfo (chInfo);
	}

	private void UseChengHaoOnClick (GameObject go)
	{
		ChengHaoWindowManager.GetInstance ().SendOpenOrCloseChengHao (closeOrHideId, 1);
	}
	
	private void HideChengHaoOnClick (GameObject go)
	{
		ChengHaoWindowManager.GetInstance ().SendOpenOrCloseChengHao (closeOrHideId, 0);
	}

	/// <summary>
	/// Hides the marker on the row selected before, shows the marker on the new row after 0.05 s,
	/// and slides the new row 35 units right over 0.2 s. Clicking the row that is already selected
	/// does nothing. The id comes from the row name, and it is stored before the table lookup, so
	/// the buttons target that title even when the lookup fails.
	/// </summary>
	private void ChengHaoOnClick (GameObject go)
	{
		if (go == null || chengHaoData == null)
			return;
		StringBuilder name = new StringBuilder (go.name.Split ('_') [2]);
		if (isSelected) {
			if (currentSelectObj == go)
				return;
			currentSelectObj.transform.FindChild ("提示框").gameObject.SetActive (false);
		}
		isSelected = true;
		currentSelectObj = go;
		chengHaoData.chengHaoTable.Reposition ();
		// The delegate checks go again because the row can be destroyed before the delay runs out.
		Action act = delegate() {
			if (go != null) {
				go.transform.FindChild ("提示框").gameObject.SetActive (true);
			}
		};
		ZLib.Tick.AddDelayCallback (act, 0.05f);
		TweenPosition.Begin (go, 0.2f, new Vector3 (go.transform.localPosition.x + 35f, 
		                                            go.transform.localPosition.y,
		                                            go.transform.localPosition.z));
		int id = int.Parse (name.ToString ());
		this.closeOrHideId = id;

		Table_ChengHaoInfo chInfo = TableManager.GetChengHaoInfo (id);
		if (chInfo == null)
			return;
		chengHaoData.rightPropertiesObj.SetActive (true);
		chengHaoData.healthInfo.chengHaoName.text = string.Format ("{0}", ChengHaoWindowManager.GetChengHaoColor (chInfo, chengHaoData.healthInfo.chengHaoName.gameObject, 
								       chengHaoData.healthInfo.backGround)); 
		RefreshRightPropertiesInfo (chInfo);
		AddHealthInfo ();
	}

	/// <summary>
	/// Rebuilds the property rows from the title's key and value pairs. The buttons depend on
	/// ownership: active titles show the enabled label, owned inactive titles show the enable
	/// label, and titles not owned hide both buttons.
	/// </summary>
	private void RefreshRightPropertiesInfo (Table_ChengHaoInfo info)
	{
		chengHaoData.desLable.text = String.Format ("[6086aa]{0}", info.description);
		chengHaoData.propertiesTable.DestroyChildren ();
		for (int i = 0; i < info.properties.Count; i++) {
			GameObject go = chengHaoData.propertiesTable.AddItemToTable ("1", -1);
			ChengHaoProperties cp = go.GetComponent<ChengHaoProperties> ();
			IconManager.SetPropertyIconBy (ResourcesReferenceTypeEnum.ChengHao, info.properties [i].key, cp.icon);
			cp.propertiesName.text = String.Format ("[b0f5ff]{0}", ResourcesManager.GetInst ().GetPropertyName (info.properties [i].key));
			cp.propertiesNum.text = String.Format ("[b0f5ff]+{0}", info.properties [i].value);
		}
		if (ChengHaoWindowManager.achieveChengHaoList.ContainsKey (info.id)) {
			if (ChengHaoWindowManager.achieveChengHaoList [info.id].isActivity) {
				chengHaoData.useChengHaoObj.SetActive (true);
				chengHaoData.hideChengHaoObj.SetActive (false);
				chengHaoData.useChengHaoObj.transform.FindChild ("启用称号").GetComponent<UILabel> ().text = StringUtil.GetText ("[b0f5ff]已启用");
			} else {
				chengHaoData.useChengHaoObj.SetActive (true);
				chengHaoData.useChengHaoObj.transform.FindChild ("启用称号").GetComponent<UILabel> ().text = StringUtil.GetText ("[b0f5ff]启用称号");
				chengHaoData.hideChengHaoObj.SetActive (false);
			}
		} else {
			chengHaoData.useChengHaoObj.SetActive (false);
			chengHaoData.hideChengHaoObj.SetActive (false);
		}	
		chengHaoData.timeDesLable.text = GetTimeTypeDes (info);
	}

	/// <summary>
	/// Always removes the running countdown first, so at most one ticks at a time. Permanent titles
	/// (time_type 0) get a fixed label. Owned timed titles start a one-second countdown: restTime 3
	/// shows 2, then 1, then 0, and the callback then removes itself. Timed titles not owned get
	/// the limited label.
	/// </summary>
	private string GetTimeTypeDes (Table_ChengHaoInfo info)
	{
		ZLib.Tick.RemoveCallback (CountDownTimeChengHao);
		if (info.time_type == 0)
			return StringUtil.GetText ("[b0f5ff]永久");
		Table_ChengHaoInfo temp;
		if (ChengHaoWindowManager.achieveChengHaoList.TryGetValue (info.id, out temp)){
			restTime = temp.GetLeftTime;
			CountDownTimeChengHao = () => {
				restTime--;
				chengHaoData.timeDesLable.text = String.Format("[b0f5ff]{0}", TTools.GetDHMS((long)restTime));
				if((int)restTime<=0){
					ZLib.Tick.RemoveCallback(CountDownTimeChengHao);
				}
			};
			ZLib.Tick.AddCallback(CountDownTimeChengHao,1f,0);
			return String.Format("[b0f5ff]{0}",TTools.GetDHMS((long)restTime));
		}
		ZLib.Tick.RemoveCallback (CountDownTimeChengHao);
		return StringUtil.GetText ("[b0f5ff]限时");
	}

	/// <summary>
	/// Takes the actor with the fixed id that the manager's Close deletes, reparents it under
	/// photoPos on the UI layer, and gives it a drag rotator. The name bar and the effect are
	/// placed only when the actor exists.
	/// </summary>
	public void CreatePlayerPhoto ()
	{
		photoActor = ActorsManager.Instance.GetActorById (99999);
		if (photoActor != null) {
			photoActor.ActorModule.VShow ();
			((PlayerPawn)photoActor).Stand (false);
			photoActor.ActorModule.transform.parent = chengHaoData.photoPos;
			photoActor.ActorModule.transform.localScale = new Vector3 (160, 160, 160);
			photoActor.ActorModule.transform.localPosition = new Vector3 (0, 0, 100);
			photoActor.ActorModule.transform.localRotation = new Quaternion (0, 180, 0, 0);
			NGUITools.SetLayer (photoActor.ActorModule.transform.gameObject, (int)GameLayer.LM_UI);

			//添加拖动控制器
			DragPhotoContorl dpc = chengHaoData.dragControl.AddComponent<DragPhotoContorl> ();
			dpc.target = photoActor.ActorModule.transform;
			AddHealthInfo ();
			AddEffPos ();
		}
	}

	private void AddEffPos ()
	{
		Table_ModelInfo modelInfo = TableManager.GetModelInfo (23518);
		if (modelInfo == null)
			return;
		// The load is asynchronous; LoadEffectOK receives the bundle.
		ResourceLoad.Load (modelInfo._filename, LoadEffectOK, null, modelInfo, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
	}
	
	void LoadEffectOK (string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
	{
		if (obj == null)
			return;
		// The path is kept so that Clean can unload this bundle.
		effPath = new StringBuilder (path);
		GameObject go = UnityEngine.Object.Instantiate (obj) as GameObject;
		go.name = "effBeiBao";
		if (chengHaoData.effPos != null) {
			go.transform.parent = chengHaoData.effPos.transform;
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = new Vector3 (320, 320, 320);
		NGUITools.SetLayer (go, (int)GameLayer.LM_UI);		
	}

	/// <summary>
	/// Repositions the table before measuring so that the bounds match the current layout. The bar
	/// is then centred horizontally by shifting it half its width left, at a height chosen by
	/// occupation 1 to 4; other occupations keep the current position.
	/// </summary>
	private void AddHealthInfo ()
	{
		chengHaoData.healthBarObj.SetActive (true);
		chengHaoData.healthInfo.healthTable.Reposition ();
		float x = NGUIMath.CalculateRelativeWidgetBounds(chengHaoData.healthBarObj.transform, false).size.x / 2;
		switch (PlayerGameInfo.GetInst ().Data.Occupation) {
		case 1:
			chengHaoData.healthBarObj.transform.localPosition = new Vector3 (-x, 130, 0);
			break;
		case 2:
			chengHaoData.healthBarObj.transform.localPosition = new Vector3 (-x, 90, 0);
			break;
		case 3:
			chengHaoData.healthBarObj.transform.localPosition = new Vector3 (-x, 65, 0);
			break;
		case 4:
			chengHaoData.healthBarObj.transform.localPosition = new Vector3 (-x, 65, 0);
			break;
		}
		chengHaoData.healthInfo.healthTable.Reposition ();
	}

	private void RefreshTableOffset (UITable table)
	{
		// Shifts the table left by half its measured width so that it is centred on its parent.
		Vector3 v = HealthWindowManager.GetInst ().GetControlSize (table.gameObject);
		table.transform.localPosition = new Vector3 (-v.x * 0.5f, table.transform.localPosition.y, table.transform.localPosition.z);
	}

	/// <summary>
	/// Called by the manager after the server confirms a change. Enabling clears the active flag of
	/// the previously worn title and refreshes the worn-title panel without rebuilding the details.
	/// Disabling clears the name on the bar, and if the title is the one on view it switches the
	/// button to the enable label.
	/// </summary>
	public void ReplaceChengHao (int id, bool openOrClose)
	{
		if (openOrClose) {
			if (ChengHaoWindowManager.achieveChengHaoList.ContainsKey (curWearId) && curWearId != id) {
				ChengHaoWindowManager.achieveChengHaoList [curWearId].isActivity = false;
			}
			curWearId = id;
			chengHaoData.healthInfo.chengHaoName.text = string.Format ("{0}", ChengHaoWindowManager.GetChengHaoColor (TableManager.GetChengHaoInfo (id), chengHaoData.healthInfo.chengHaoName.gameObject, 
								       chengHaoData.healthInfo.backGround));
			chengHaoData.currentTitleObj.SetActive (true);
			InitCurrentChengHaoInfo (false);

		} else {
			chengHaoData.healthInfo.chengHaoName.gameObject.SetActive (true);
			chengHaoData.healthInfo.chengHaoName.text = string.Empty;
			if (closeOrHideId == id) {
				chengHaoData.useChengHaoObj.SetActive (true);
				chengHaoData.useChengHaoObj.transform.FindChild ("启用称号").GetComponent<UILabel> ().text = StringUtil.GetText ("[b0f5ff]启用称号");
				chengHaoData.hideChengHaoObj.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Marks the row locked again by renaming it with lock flag 1 and repositions the table. It
	/// drops the row from achieveObjs so that later lookups treat the title as not owned. A
	/// selected row is slid right again, and a worn row clears the name and the current-title
	/// panel.
	/// </summary>
	public void RemoveChengHao (int id)
	{
		GameObject go;
		if (achieveObjs.TryGetValue (id, out go)){
			Table_ChengHaoInfo info = TableManager.GetChengHaoInfo (id);
			int newQuality = GetNewQuality (info.quality);
			go.name = string.Format ("{0}{1}_{2}_{3}", 1, newQuality, info.name, id);
			chengHaoData.chengHaoTable.Reposition ();
			achieveObjs.Remove (id);
			if(closeOrHideId == id){
				TweenPosition.Begin (go, 0.2f, new Vector3 (go.transform.localPosition.x + 35f, 
				                                            go.transform.localPosition.y,
				                                            go.transform.localPosition.z));
			}
			if(curWearId == id){
				chengHaoData.healthInfo.chengHaoName.text = string.Empty;
				chengHaoData.currentTitleObj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Clean nulls achieveObjs, so the window must not be used afterwards; the manager drops its
	/// reference right after calling it.
	/// </summary>
	public override void  Clean ()
	{
		ZLib.Tick.RemoveCallback (CountDownTimeChengHao);
		if (effPath != null) {
			ResourceLoad.UnLoadAssetBundle (effPath.ToString (), LoadEffectOK, true);
		}
		achieveObjs.Clear ();
		achieveObjs = null;
		base.Clean ();
	}
	

}
