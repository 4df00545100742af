/*
 * Runs the character create and select screen. Init takes the window data, starts the job effect
 * loads, wires every button to one onClick dispatcher and caches sprite names. onClick compares
 * the clicked object against known buttons to roll a random name, go back through UIQueue, create
 * a role, enter the game, or pick a role slot. Picking a slot fills a SpiritInfo and calls
 * updataAvatar, which builds a preview pawn only once SceneLoadOver is true; otherwise it waits
 * for that setter. Built pawns are cached in pdict by key and only hidden on switch, until
 * ClearPlayer on Close releases and destroys them all.
 */
using System;
using ZLib;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Config;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

public class CreateAndSelectWindow : UIWindow {
	public CreateAndSelectWindowData data;
	public NameLib lib;
	/// <summary>
	/// Set in onClick to true for create buttons 0 and 1 and false for the rest, then passed to
	/// lib.RandomName when the random name button is clicked.
	/// </summary>
	public bool isBoy = false;

	public List<string> NormalJobSprites = new List<string>();
	public List<string> NormalBgSprites = new List<string>();
	public List<string> NormalBg1Sprites = new List<string>();

	/// <summary>
	/// Filled alongside the Normal lists in Init, but these skip entry 4 of data.Selecteds. With
	/// six entries the Normal lists get six names and these get five, so from index 5 on a Selected
	/// index is one lower than the matching Normal index.
	/// </summary>
	public List<string> SelectedJobSprites = new List<string>();
	public List<string> SelectedBgSprites = new List<string>();
	public List<string> SelectedBg1Sprites = new List<string>();

	public  string[] jobName = {"斗士","游侠","猎杀者","元素师"};			
	private PlayerPawn aPawn;
	/// <summary>
	/// Gates pawn creation: while false, updataAvatar(SpiritInfo, key) only stores the info and the
	/// key.
	/// </summary>
	private bool sceneLoadOver = false;
	/// <summary>
	/// Info for the next pawn to build, stored by updataAvatar(SpiritInfo, key) and set to null
	/// once a new pawn has been built from it.
	/// </summary>
	public SpiritInfo spInfo;
	/// <summary>
	/// Back navigation queue: showSelect enqueues "select" when an empty slot opens the create
	/// window, and Back dequeues one entry or, if the queue is empty, logs out.
	/// </summary>
	public Queue<string> UIQueue = new Queue<string>();
	/// <summary>
	/// Preview pawns by key ("create_i" or "select_i"), so returning to a slot shows the existing
	/// pawn again instead of building a new one.
	/// </summary>
	public Dictionary<string, PlayerPawn> pdict = new Dictionary<string, PlayerPawn>();
	public List<Vector3> EffectPosition = new List<Vector3>();
	public List<GameObject> SelectWindowEffect = new List<GameObject>();

	/// <summary>
	/// Kept as fields so cleanAvater can remove the pending return-to-stand callback before
	/// switching pawns.
	/// </summary>
	private Action YanwuEnd;
	private Action DelayPlayYanWu;
	/// <summary>
	/// Last key requested, replayed by the SceneLoadOver setter.
	/// </summary>
	public string currkey = string.Empty;
	/// <summary>
	/// Last role button handled by the fallback branch of onClick; a second click on it does
	/// nothing.
	/// </summary>
	public GameObject oldClick;

	public override void Init( Window dat ) {
		base.Init();

		// data is set before LoadJobEffect because the load callbacks read data and skip their
		// work while it is null.
		data = (CreateAndSelectWindowData)dat;

		LoadJobEffect();

		for (int i = 0; i < data.effects2.Count; i++) {
			Vector3 pos = new Vector3(data.effects2[i].transform.localPosition.x, data.effects2[i].transform.localPosition.y, data.effects2[i].transform.localPosition.z);
			EffectPosition.Add(pos);	
		}

		initListener();

		{
			int i = 0;
			SelectCharListTemp temp;
			for( ; i < data.Selecteds.Count; ++i ) {
				temp = data.Selecteds[ i ];
				NormalJobSprites.Add( temp.NormalJobSprite.spriteName );
				NormalBgSprites.Add( temp.NormalBgSprite.spriteName );
				NormalBg1Sprites.Add(temp.NormalBg1Sprite.spriteName);
				// Entry 4 adds only Normal sprites, which shifts every later Selected index down
				// by one.
				if( i != 4 ) {
					SelectedJobSprites.Add( temp.SelectedJobSprite.spriteName );
					SelectedBgSprites.Add( temp.SelectedBgSprite.spriteName );
					SelectedBg1Sprites.Add(temp.SelectedBg1Sprite.spriteName);
				}
			}
		}
	}

	/// <summary>
	/// Maps occupations 5 to 8, the values onClick gives create buttons 0 to 3, to a wing id; any
	/// other occupation gives 0. The result becomes DouYiMustID when a pawn is built.
	/// </summary>
	private int  GetCurrWings(int occupation)
	{
		switch(occupation)
		{
			case 5:
				return 11012;
			case 6:
				return 11014;
			case 7:
				return 11015;
			case 8:
				return 11013;
		}
		return 0;
	}

	/// <summary>
	/// Builds a camera at a fixed pose that clears only depth, so it draws over cameras rendered
	/// before it, limited to the layers in the culling mask.
	/// </summary>
	private void CreateCamera(){
		GameObject bj = new GameObject("Camera");	
		bj.transform.position = new Vector3(54.34908f, 6.694463f, 73.42393f);
		bj.transform.eulerAngles= new Vector3(3.049999f, 150f, 5.343654e-08f);
		
		Camera cam 				= bj.AddComponent<Camera>();
		cam.fieldOfView 		= 40;
		cam.clearFlags 			= CameraClearFlags.Depth;
		cam.cullingMask 		= 3151873;
	}
	
	
	/// <summary>
	/// Preview pawns are destroyed before the base window closes.
	/// </summary>
	public override void Close(bool byuser){
		ClearPlayer();
		base.Close(byuser);
	}
	public override void Open(bool byuser){
		base.Open(byuser);
	}
	
	/// <summary>
	/// Every button routes to the same onClick, which tells them apart by comparing the clicked
	/// GameObject.
	/// </summary>
	private void initListener() {
		UIEventListener.Get( data.createWindow.NameRandomBtn ).onClick = onClick;
		UIEventListener.Get( data.BackBtn ).onClick = onClick;
		UIEventListener.Get( data.createWindow.ConfirmCreateBtn ).onClick = onClick;
		
		for( int i=0; i < data.CreateWindowRoleBtns.Count; i++ ) {
			UIEventListener.Get( data.CreateWindowRoleBtns[ i ].ToggleBtn.gameObject ).onClick = onClick;	
		}
		
		for( int i=0; i < data.SelectedWindowRoleBtns.Count; i++ ) {
			UIEventListener.Get( data.SelectedWindowRoleBtns[ i ].ToggleBtn.gameObject ).onClick = onClick;	
		}
		
		UIEventListener.Get( data.selectCharWindow.enterBtn ).onClick = onClick;
		
		data.createWindow.NameInputCtrl.onValidate = onNameInputValidate;
		
		UIEventListener.Get(data.createWindow.NameInputCtrl.gameObject).onClick = onClick;
	}

	/// <summary>
	/// Unknown effect ids load nothing, so the callback never runs. The file name is added to the
	/// manager's effInfo list before loading, and parameter is handed through to the callback
	/// unchanged.
	/// </summary>
	private void LoadEffects(int effId, AssetNode.OnLoadOver LoadEffOver = null, System.Object parameter = null) {
		Table_ModelInfo itemInfo = TableManager.GetModelInfo(effId);
		if (itemInfo != null) {
			CreateAndSelectWindowManager.GetInstance().effInfo.Add(itemInfo.strFileName);

			MelroLix.ARpg.Engine.ResourceLoad.Load(itemInfo.strFileName, LoadEffOver, null, 
				parameter, MelroLix.ARpg.Engine.ResourceLoad.LoadResEnum.ASSETBUNDLE, false, Int32.MaxValue);
		}
	}

	/// <summary>
	/// Instantiates the loaded asset twice, once under the background effect parent and once under
	/// the button effect parent, both at local origin.
	/// </summary>
	private void OnLoadBtnEffect(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes) {
		if (obj == null) {
			return;
		}

		if (data != null) {
			GameObject cloneObj = GameObject.Instantiate(obj) as GameObject;
			if (cloneObj != null) {
				EngineExpand.SetParent(cloneObj, data.bgEffParObj);
				cloneObj.transform.localPosition = Vector3.zero;
			}

			GameObject cloneObj1 = GameObject.Instantiate(obj) as GameObject;
			if (cloneObj1 != null) {
				EngineExpand.SetParent(cloneObj1, data.btnEffParObj);
				cloneObj1.transform.localPosition = Vector3.zero;
			}
		}
	}

	private void OnLoadCloudEffOver(string path, UnityEngine.Object obj, System.Object parameter, string script) {
		if (obj == null) {
			return;
		}
		
		if (data != null) {
			GameObject cloneObj = GameObject.Instantiate(obj) as GameObject;
			if (cloneObj != null) {
				EngineExpand.SetParent(cloneObj, data.cloudEffParObj);
				cloneObj.transform.localPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Each of the four job effects goes to its own callback, which parents the clone under
	/// effects1[0] to effects1[3]. effects1 must hold at least four entries.
	/// </summary>
	public void LoadJobEffect() {
		LoadEffects((int)MelroLix.ARpg.GameInfo.Table.EffectId.EFFECTID_CREATE_WINDOW1, OnLoadJob1Effect);
		LoadEffects((int)MelroLix.ARpg.GameInfo.Table.EffectId.EFFECTID_CREATE_WINDOW2, OnLoadJob2Effect);
		LoadEffects((int)MelroLix.ARpg.GameInfo.Table.EffectId.EFFECTID_CREATE_WINDOW3, OnLoadJob3Effect);
		LoadEffects((int)MelroLix.ARpg.GameInfo.Table.EffectId.EFFECTID_CREATE_WINDOW4, OnLoadJob4Effect);

		LoadEffects((int)MelroLix.ARpg.GameInfo.Table.EffectId.EFFECTID_COLOR_LIGHT_BTN, OnLoadBtnEffect);
	}

	/// <summary>
	/// Loads the same job effect asset as LoadJobEffect, but passes go as the parameter so the
	/// clone is parented under it. A jobId matching none of the four jobs loads nothing.
	/// </summary>
	public void LoadWindowJobEffect(GameObject go, int jobId) {
		switch (jobId) {
		case (int)Occupation.JOB_DB:
			LoadEffects((int)MelroLix.ARpg.GameInfo.Table.EffectId.EFFECTID_CREATE_WINDOW1, OnLoadJob1Effct2, go);
			break;
		case (int)Occupation.JOB_YX:
			LoadEffects((int)MelroLix.ARpg.GameInfo.Table.EffectId.EFFECTID_CREATE_WINDOW2, OnLoadJob1Effct2, go);
			break;
		case (int)Occupation.JOB_SA:
			LoadEffects((int)MelroLix.ARpg.GameInfo.Table.EffectId.EFFECTID_CREATE_WINDOW3, OnLoadJob1Effct2, go);
			break;
		case (int)Occupation.JOB_ES:
			LoadEffects((int)MelroLix.ARpg.GameInfo.Table.EffectId.EFFECTID_CREATE_WINDOW4, OnLoadJob1Effct2, go);
			break;
		}
	}

	/// <summary>
	/// Clones are scaled 320 in each axis like the effects1 clones. Clones placed under an effects2
	/// object are also kept in SelectWindowEffect.
	/// </summary>
	private void OnLoadJob1Effct2(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes) {
		if (obj == null) {
			return;
		}

		GameObject selectGo = parameter as GameObject;
		GameObject cloneObj = GameObject.Instantiate(obj) as GameObject;
		if (cloneObj != null && data != null) {
			EngineExpand.SetParent(cloneObj, selectGo);
			cloneObj.transform.localPosition = Vector3.zero;
			cloneObj.transform.localScale = new Vector3(320f, 320f, 320f);

			if (data.effects2 != null && data.effects2.Contains(selectGo)){
				SelectWindowEffect.Add(cloneObj);
			}
		}
	}

	/// <summary>
	/// The four OnLoadJobNEffect handlers differ only in which effects1 slot receives the clone.
	/// </summary>
	private void OnLoadJob1Effect(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes) {
		if (obj == null) {
			return;
		}
		
		if (data != null) {
			GameObject cloneObj = GameObject.Instantiate(obj) as GameObject;
			if (cloneObj != null) {
				EngineExpand.SetParent(cloneObj, data.effects1[0]);
				cloneObj.transform.localPosition = Vector3.zero;
				cloneObj.transform.localScale = new Vector3(320f, 320f, 320f);
			}
		}
	}
	private void OnLoadJob2Effect(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes) {
		if (obj == null) {
			return;
		}
		
		if (data != null) {
			GameObject cloneObj = GameObject.Instantiate(obj) as GameObject;
			if (cloneObj != null) {
				EngineExpand.SetParent(cloneObj, data.effects1[1]);
				cloneObj.transform.localPosition = Vector3.zero;
				cloneObj.transform.localScale = new Vector3(320f, 320f, 320f);
			}
		}
	}
	private void OnLoadJob3Effect(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes) {
		if (obj == null) {
			return;
		}
		
		if (data != null) {
			GameObject cloneObj = GameObject.Instantiate(obj) as GameObject;
			if (cloneObj != null) {
				EngineExpand.SetParent(cloneObj, data.effects1[2]);
				cloneObj.transform.localPosition = Vector3.zero;
				cloneObj.transform.localScale = new Vector3(320f, 320f, 320f);
			}
		}
	}
	private void OnLoadJob4Effect(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes) {
		if (obj == null) {
			return;
		}
		
		if (data != null) {
			GameObject cloneObj = GameObject.Instantiate(obj) as GameObject;
			if (cloneObj != null) {
				EngineExpand.SetParent(cloneObj, data.effects1[3]);
				cloneObj.transform.localPosition = Vector3.zero;
				cloneObj.transform.localScale = new Vector3(320f, 320f, 320f);
			}
		}
	}

	private void OnLoadBtnEffOver(string path, UnityEngine.Object obj, System.Object parameter, string script) {
		if (obj == null) {
			return;
		}
		
		if (data != null) {
			GameObject cloneObj = GameObject.Instantiate(obj) as GameObject;
			if (cloneObj != null) {
				EngineExpand.SetParent(cloneObj, data.btnEffParObj);
				cloneObj.transform.localPosition = Vector3.zero;
			}
		}
	}
	
	/// <summary>
	/// Returning '\0' rejects the typed character, so the ASCII space and character code 12288 can
	/// never enter a name.
	/// </summary>
	private char onNameInputValidate(string text,int charIndex,char addedChar)
	{
		if(addedChar == ' ' || addedChar == 12288)return '\0';
		return addedChar;
	}
	
	/// <summary>
	/// The fixed buttons are checked before oldClick, so they act on every click. Only role buttons
	/// go through the repeat-click filter.
	/// </summary>
	private void onClick( GameObject go ) {
		if (data == null || data.createWindow == null) {
			return;
		}
		
		if( go == data.createWindow.NameRandomBtn ) {
			SendRecordDataManager.GetInst().OnSendRecordData( 100,-1);
			data.createWindow.NameInputCtrl.value = lib.RandomName( isBoy );
		} else if( go == data.BackBtn ) {
			// Back first unwinds queued screens. Only with an empty queue does it close the
			// manager, set the platform log-out state, disconnect and reset the login model.
			if( UIQueue.Count > 0 ) {
				string t = UIQueue.Dequeue();
				switch( t ) {
				case "create":
					showCreateWindow();
					break;
				case "select":
					CreateAndSelectWindowManager.GetInstance().showSelectWindow();
					break;
				}
			} else {
				CreateAndSelectWindowManager.GetInstance().Close();
				PlatformManager.instance.CurrPlatform.SetLogOutState();
				TGameState.GetInst().DisConnect();
				TGameState.GetInst().ResetGameLoginModel();
			}
		} else if( go == data.createWindow.ConfirmCreateBtn ) {
			CreateAndSelectWindowManager.GetInstance().createRole();
		} else if( go == data.selectCharWindow.enterBtn ) {
			stopYanwu();
			CreateAndSelectWindowManager.GetInstance().enterGame();
			//登陆成功后销毁登陆界面，修改播放选人背景音乐
			MelroLix.ARpg.Game.WaitWindowManager.GetInstance().DestoryLoginAudio();
		} else if (go == data.createWindow.NameInputCtrl.gameObject) {
			SendRecordDataManager.GetInst().OnSendRecordData(101, -1);
		} else if( go == oldClick ) {
			return;
		} else {
			oldClick = go;
			bool flag = false;
			for( int i=0; i < data.CreateWindowRoleBtns.Count; i++ ) {
				if( go.Equals(data.CreateWindowRoleBtns[ i ].ToggleBtn.gameObject)) {
					isBoy = i == 0 || i == 1;
					data.createWindow.NameInputCtrl.value = lib.RandomName( true );
					// Builds preview info for create button i: occupation i+5, model id i past
					// PLAYERMODELID_DB and index 99999+i. For button 2 that gives occupation 7,
					// wing 11015 from GetCurrWings and key "create_2".
					SpiritInfo info = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
					info.ModelID = 0;
					info.Occupation = 0;
					info.IndexID = 99999;
					info.Type = 2;
					info.isSelf = false;
					info.Occupation = i + 5;
					info.ModelID = i + (int)PlayerModelID.PLAYERMODELID_DB;
					info.IndexID = 99999 + i;
					updataAvatar( info, "create_" + i );
					flag = true;
					data.CreateWindowRoleBtns[ i ].Select = true;
				} else {
					data.CreateWindowRoleBtns[ i ].Select = false;
				}
			}
			// A create button matched, so the select buttons keep their state.
			if(flag) {
				return;
			}
			// Marks the clicked select slot and clears the others, showing that slot's role.
			for( int i=0; i < data.SelectedWindowRoleBtns.Count; i++ ) {
				if( go.Equals(data.SelectedWindowRoleBtns[ i ].ToggleBtn.gameObject)) {
					showSelect( go, "select_" + i );
					data.SelectedWindowRoleBtns[ i ].Select = true;
				} else {
					data.SelectedWindowRoleBtns[ i ].Select = false;
				}
			}
		}
	}

	/// <summary>
	/// Lets other code trigger the same handling as a real click on go.
	/// </summary>
	public void CallClick(GameObject go) {
		onClick(go);
	}
	
	/// <summary>
	/// A slot with jobID JOB_NULL is empty. It queues "select" so Back returns here, disables the
	/// slot's toggle and opens the create window. A filled slot whose role info the manager cannot
	/// find hides all previews.
	/// </summary>
	private void showSelect( GameObject go, string key ) {
		SelectCharListTemp temp = go.GetComponent<SelectCharListTemp>();
		LoginRoleInfo roleinfo = CreateAndSelectWindowManager.GetInstance().getInfo( temp.id );
		
		if( temp.jobID == (int)Occupation.JOB_NULL ) {
			UIQueue.Enqueue("select");
			go.GetComponent<UIToggle>().enabled = false;
			showCreateWindow();
		} else {
			if( roleinfo == null ) {
				cleanAvater();
			} else{
				updataAvatar( roleinfo, key );
			}
		}
	}
	
	/// <summary>
	/// Picks create button 0 to 3 at random (Range excludes 4) unless LoadRESManager has a
	/// selectIndex other than -1, then clicks it. At least four create buttons are needed. If the
	/// chosen button is oldClick, onClick ignores it.
	/// </summary>
	public void showCreateWindow() {
		data.createWindow.Window.SetActive( true );
		data.selectCharWindow.Window.SetActive( false );
		int ran = UnityEngine.Random.Range(0, 4);

		if (LoadRESManager.GetIns().selectIndex != -1) {
			ran = LoadRESManager.GetIns().selectIndex;
		}
		
		onClick( data.CreateWindowRoleBtns[ ran ].ToggleBtn.gameObject );
	}

	/// <summary>
	/// Cancels the pending return-to-stand callback and hides each cached pawn's "player" wrapper
	/// rather than destroying it. aPawn is then null, so stopYanwu and VTick skip until a pawn is
	/// shown again.
	/// </summary>
	public void cleanAvater() {
		Tick.RemoveCallback( YanwuEnd );

		foreach( PlayerPawn pawn in pdict.Values ) {
			if( pawn!=null && pawn.ActorModule != null && pawn.ActorModule.transform != null && pawn.ActorModule.transform.parent != null ) {
				GameObject go = pawn.ActorModule.transform.parent.gameObject;
				go.SetActive( false );
			}
		}

		aPawn =  null;
	}
	
	/// <summary>
	/// Converts a login role into preview info; ModelID is the occupation minus one, so occupation
	/// 5 uses model 4.
	/// </summary>
	public void updataAvatar( LoginRoleInfo info, string key ) {
		SpiritInfo spinfo = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
		spinfo.ModelID = info.RoleOccupation - 1;
		spinfo.Occupation = info.RoleOccupation;
		spinfo.OutfitAvatarId = info.OutfitAvatarId;
		spinfo.PantsId = info.PantsId;
		spinfo.AvatarId = info.AvatarId;
		spinfo.HeadWearId = info.HeadWearId;
		spinfo.DressId = info.DressId;
		spinfo.IndexID = info.RoleId;
		spinfo.Type = (int)DOUYI_INFOTYPE.DOUYIINFO_MY;
		spinfo.isSelf = false;
		
		spinfo.DouYiWingIDYX = info.WingId;
		
		updataAvatar( spinfo, key );
	}

	/// <summary>
	/// Setting this to true builds the avatar for currkey if info is still pending.
	/// </summary>
	public bool SceneLoadOver
	{
		get { return sceneLoadOver; }
		set{ sceneLoadOver = value; 
			if(sceneLoadOver)
			{
				updataAvatar(currkey);
			}
		}
	}

	/// <summary>
	/// Records the key and hides the current pawn first. The pawn is built now only if the scene
	/// has loaded; otherwise the SceneLoadOver setter builds it later.
	/// </summary>
	public void updataAvatar( SpiritInfo cmdData ,string key) {
		currkey = key;
		cleanAvater();
		
		spInfo = cmdData;
		if (sceneLoadOver)
		{
			updataAvatar(key);
		}
	}

	/// <summary>
	/// A cached key reactivates its wrapper and replays the load-finished step to restart the
	/// animation. Otherwise a new pawn is built from spInfo and stored under the key.
	/// </summary>
	public void updataAvatar(string key)
	{
		if (spInfo == null) {
			return;
		}

		stopYanwu();

		GameObject go;
		if( pdict.ContainsKey( key )) {
			aPawn = pdict[key];
			go = aPawn.ActorModule.transform.parent.gameObject;
			go.SetActive( true );
			OnSpriteLoadOver(aPawn,null);
			return;
		}
		
		SpiritInfo data = spInfo;
		aPawn = new PlayerPawn();
		aPawn.ActorModule = new TPawnModule();
		aPawn.ActorModule.Create( "playerPhoto : " + key, data );
		
		aPawn.ActorId  = data.IndexID;
		aPawn.Postion  = Vector3.zero;
		aPawn.Rotation = Quaternion.identity;
		aPawn.IsSelf   = false;
		data.DouYiMustID = GetCurrWings((int)data.Occupation);
		aPawn.Data     = data;
		
		aPawn.Create( 26 );

		aPawn.SpriteLoadOver(OnSpriteLoadOver,aPawn);
		aPawn.Stand();

		// Wrapper object under SpriteRoot; cleanAvater hides it and ClearPlayer destroys it.
		go = new GameObject( "player" );
		go.transform.parent = ActorsManager.Instance.SpriteRoot;
		GameObject gobj = aPawn.ActorModule.transform.gameObject;
		gobj.transform.parent = go.transform;
		gobj.transform.localPosition = ConstantConfig.YanWuPosi;
		gobj.transform.rotation = Quaternion.Euler( 0f, -180f, 0f );
		gobj.transform.localScale = new Vector3( 1f, 1f, 1f );

		// Clearing the pending info stops a later SceneLoadOver set from building a second pawn
		// for the same request.
		spInfo = null;
		pdict[key] = aPawn;
	}

	/// <summary>
	/// Moves the model onto the UI model layer, then after 0.1 seconds plays "yanwu" once, if the
	/// body has that clip. After the clip's length it cross-fades back to looping "stand". Each
	/// call replaces the stored delegates.
	/// </summary>
	private void OnSpriteLoadOver(Actor actor, System.Object parameter)
	{
		if (actor != null) {
			TTools.SetLayerModel (actor.ActorModule.transform ,(int)TUILayer.TUILAYER_UIMODEL );

			PlayerPawn tempPlayPawn = actor as PlayerPawn;
			DelayPlayYanWu = delegate {
				if (tempPlayPawn.PawnModule != null && tempPlayPawn.PawnModule.HasClipInBody("yanwu")) {
					tempPlayPawn.CrossFade ("yanwu",WrapMode.Once,0.3f);
					YanwuEnd = delegate {
						if (tempPlayPawn == null) {
							return;
						}
						tempPlayPawn.CrossFade("stand", WrapMode.Loop, 0.3f);
					};
					Tick.AddDelayCallback(tempPlayPawn.GetAnimLength ("yanwu"), YanwuEnd);
				}
			};
			Tick.AddDelayCallback(0.1f, DelayPlayYanWu);
		}
	}
	//播放站立动画
	private void stopYanwu() {
		// Nothing to do while no preview pawn is current.
		if( aPawn == null ) {
			return;
		}

		aPawn.Stand (true);
	}

	/// <summary>
	/// Only the current preview pawn is ticked, with a fixed 100 rather than deltaTime.
	/// </summary>
	public override void VTick(float deltaTime) {
		if (aPawn != null) {
			aPawn.VTick(100);
		}

		base.VTick(deltaTime);
	}
	
	/// <summary>
	/// Picks "Bip01" for JOB_DB and JOB_YX and "Bip001" otherwise. It then gives that bone as root
	/// to every skinned mesh under the bone's parent that has no root bone.
	/// </summary>
	private void updataBone() {
		if(aPawn == null) return;
		
		GameObject pawnObj =  aPawn.ActorModule.transform.gameObject;
		string boneName = "Bip01";
		if(aPawn.Data.Occupation == (int)Occupation.JOB_DB || aPawn.Data.Occupation == (int)Occupation.JOB_YX)	{
			boneName = "Bip01";
		}else {
			boneName = "Bip001";
		}
		
		Transform bone =  EngineExpand.GetChildByName(pawnObj.transform, boneName, true);
		if(bone == null)
			return;
		
		Transform[] sms = bone.parent.GetComponentsInChildren<Transform>();
		for(int i=0; i<sms.Length; i++) {
			SkinnedMeshRenderer psm = sms[i].GetComponent<SkinnedMeshRenderer>();
			if(psm != null && psm.rootBone == null)	psm.rootBone = bone;
		}
	}

	/// <summary>
	/// The wrapper transform is read before VRelease, then destroyed, and the dictionary is emptied
	/// so no key points at a released pawn.
	/// </summary>
	public void ClearPlayer() {
		if (pdict != null) {
			foreach (PlayerPawn pawn in pdict.Values) {
				if( pawn != null ) {
					Transform t = null;
					if( pawn.ActorModule.transform != null ) {
						t = pawn.ActorModule.transform.parent;
					}

					pawn.VRelease();
					if( t != null ) {
						GameObject.Destroy( t.gameObject );
					}
				}
			}
			pdict.Clear();
		}
	}
}
