/*
 * Plays a pre-built cutscene: the animated object this component sits on is held back until every
 * model in perfabsList and every background sound in bgSoundList has loaded, then its Animation is
 * enabled and played. LoadPerfab and loadSound count loads up, and the load callbacks count them
 * down, each calling CheckLoadObjCount. While playing, Update keeps the UI cameras, the main
 * camera and the actor's audio listener off, and drives weapon and mount bindings each frame.
 * Private handlers take underscore-separated strings to play clips, spawn effects, change lights,
 * cameras and equipment, and play sounds. PlayEnd restores the scene once, and unloadRes releases
 * every recorded resource path at the end of that frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using MelroLix;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

public class PlayMovieObject1 : MonoBehaviour 
{
	public bool isShowGoBtn;
	/// <summary>
	/// Set by the most recent Awake and returned by getInstance; nothing here clears it when the
	/// object is destroyed.
	/// </summary>
	private static PlayMovieObject1 instance;
	public delegate void PlayEndDelegate();
	//点击播放结束回调
	public PlayMovieObject1.PlayEndDelegate playEndCallBack = null;
	public List<Camera> modelCameraList = new List<Camera>();
	public List<MovieObject> perfabsList = new List<MovieObject>();
	public List<Light> perLightList = new List<Light>();
	public bool isChangeWeapone = false;
	/// <summary>
	/// The cutscene's own Animation; its clip carries the PlayEnd event added in Awake.
	/// </summary>
	private Animation an;

	/// <summary>
	/// Body transform from the last armour change; OnLoadOK falls back to it when a weapon load
	/// carries no target.
	/// </summary>
	private Transform parentTrm = null;
	/// <summary>
	/// Cameras switched off by Update and switched back on by PlayEnd.
	/// </summary>
	private List<Camera> uiCameraList;
	/// <summary>
	/// Set once from mc by Update, then kept inactive until PlayEnd.
	/// </summary>
	private GameObject mainCamera;
	/// <summary>
	/// True until the first PlayEnd call, so the scene is restored only once.
	/// </summary>
	private bool isPlay;
	private UIRoot root;

	/// <summary>
	/// Set by the weapon, mount and wing changers to the bodyctrl of the named model; their load
	/// callbacks attach to it or to its parent.
	/// </summary>
	Transform BindPlayerBody;									//绑定角色Body对象
	public Transform mountPointTrm;							//乘鞍点
	public GameObject bodyPropMount;							//绑定Body
	public Animation mountAnim;									//绑定坐骑动画
	public Animation bodyAnim;									//角色动画
	public GameObject mountGo;
	/// <summary>
	/// Raised once per queued load in LoadPerfab and lowered by OnLoadOverPerfab or
	/// SetLoadPerfabObj.
	/// </summary>
	int loadCount = 0;                                          //装载数量

	public List<int> bgSoundList = new List<int>();             //背景音乐列表
	Dictionary<int,UnityEngine.Object> bgSoundDic = new Dictionary<int,UnityEngine.Object> ();              //背景音乐缓存
	/// <summary>
	/// Starts at bgSoundList.Count in Start; lowered for each skipped id and for each finished load
	/// callback.
	/// </summary>
	int BgSoundCount = 0;										//背景音乐加载数量

	public List<UnityEngine.AudioClip> clipList = new List<AudioClip>();      //音乐列表
	public List<MovieObject> objectList = new List<MovieObject>();           //对象装载数量
	/// <summary>
	/// Cameras under this object, captured in Start.
	/// </summary>
	private Camera[] transAll;

	/// <summary>
	/// Holds the latest auto-destroy closure from OnLoadEffOK; each call replaces the field, but
	/// the delegate already handed to the delay callback is unaffected.
	/// </summary>
	Action OnDestoryEffect = null;
	/// <summary>
	/// Cameras under the UI root, captured in Start and switched off each frame by Update.
	/// </summary>
	private Camera[] arr;
	/// <summary>
	/// Weapon pieces whose pose Update copies from a bone each frame; filled by OnLoadOK.
	/// </summary>
	private List<MelroLix.ARpg.Engine.BindWeapon> bindList = new List<MelroLix.ARpg.Engine.BindWeapon>();
	/// <summary>
	/// Every extra path loaded during playback, so that unloadRes can unload them all.
	/// </summary>
	private List<string> loadPathLists = new List<string>();

	
	/// <summary>
	/// Stops the animation until loading finishes, adds a PlayEnd event at the clip's end so Unity
	/// calls PlayEnd when playback reaches it, and gives this object its own AudioListener while
	/// switching off the actor's cached one.
	/// </summary>
	void Awake()
	{
		PlayMovieObject1.instance = this;
		this.an = base.GetComponent<Animation>();
		this.an.Stop();
		this.an.enabled = false;
		AnimationEvent item = new AnimationEvent();
		item.functionName = "PlayEnd";
		item.time = this.an.clip.length;
		// The event is added to the clip asset itself, so this check keeps repeated Awake calls on
		// the same clip from stacking duplicate PlayEnd events.
		if (System.Array.Find(this.an.clip.events, e => e.functionName == "PlayEnd") == null)
		{
			this.an.clip.AddEvent(item);
		}
		this.uiCameraList = new List<Camera>();
		// The UIRoot above the UI camera; Start reads its cameras, and Update does nothing while
		// it is null.
		this.root = NGUITools.FindInParents<UIRoot>((UICamera.mainCamera as Component).gameObject);
		this.isPlay = true;
		base.gameObject.AddComponent<AudioListener>();
		if (ActorsManager.Instance.CachAudioListen.gameObject.activeSelf)
		{
			ActorsManager.Instance.CachAudioListen.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Order matters here. Loads are started first, then the object is deactivated so nothing shows
	/// while loading, then the camera arrays are captured. The final CheckLoadObjCount re-activates
	/// and plays at once if both counters are already zero, e.g. with an empty perfabsList and
	/// bgSoundList, because loadSound's own check ran before the deactivation.
	/// </summary>
	void Start()
	{
		this.BgSoundCount = this.bgSoundList.Count;
		this.LoadPerfab();
		this.loadSound ();
		// Hidden until CheckLoadObjCount sees both counters at zero and re-activates it.
		base.gameObject.SetActive(false);
		//获取主摄像机
		mc = GameObject.Find("MainCamera");
		//获取UI下的摄像机
		arr = root.gameObject.GetComponentsInChildren<Camera>();
		//获取电影播放的摄像机
		transAll = this.gameObject.GetComponentsInChildren<Camera>();
		// Keeps the cutscene object alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
		this.CheckLoadObjCount();
	}

	#region 加载模型资源
	/// <summary>
	/// Queues a load for each slot that has a path, passing the slot index so OnLoadOverPerfab can
	/// place the result.
	/// </summary>
	private void LoadPerfab()
	{
		for(int i = 0 ; i < perfabsList.Count ; i++)
		{
			if(perfabsList[i] != null && !string.IsNullOrEmpty(perfabsList[i].path))
			{
				this.loadCount ++;
				// Paths are normalised and cut at the first dot, e.g. "Role\\Hero.prefab" becomes
				// "Role/Hero"; anything after an earlier dot in a folder name is lost as well.
				string path = perfabsList[i].path.Replace('\\','/');
				path =  path.Split('.')[0] ;
				ResourceLoad.Load(path,OnLoadOverPerfab,null,i,ResourceLoad.LoadResEnum.ASSETBUNDLE,false,int.MaxValue,true);
			}
		}
	}
	#endregion

	#region 视屏背景音乐处理
	/// <summary>
	/// Ids of zero, or ids with no sound table entry, are counted off at once. E.g. [0, 12, 99]
	/// with no entry for 99 leaves BgSoundCount at 1, waiting only on the load for 12.
	/// </summary>
	private void loadSound()
	{
		int soundID = 0;
		for( int i = 0; i < bgSoundList.Count; i++ ) 
		{
			if (bgSoundList[i] != 0) 
			{
				soundID = bgSoundList [i];
				Table_SoundListInfo soundInfo= TableManager.GetSoundInfo (soundID);
				if (soundInfo == null) {
					BgSoundCount--;
					continue;
				}
				string path = string.Format ("{0}{1}", ConstantConfig.PathSuff, soundInfo.filename);
				// Recorded so that unloadRes releases it.
				loadPathLists.Add(path);
				ResourceLoad.Load (path,BgSoundLoadOver,null,soundID,ResourceLoad.LoadResEnum.STORY,false,int.MaxValue,true);
					
			}
			else
			{
				this.BgSoundCount --;
			}
		}
		// Lets playback start when every sound id was skipped and no models are pending.
		CheckLoadObjCount ();
	}

	/// <summary>
	/// Lowers the counter and checks before the null test, so a failed load still lets playback
	/// start. Loaded clips are cached by sound id for PlaySoundByName.
	/// </summary>
	private void BgSoundLoadOver(string path,UnityEngine.Object audioObj,object parameter,bool isPoolRes)
	{
		this.BgSoundCount --;
		CheckLoadObjCount ();
		if(audioObj == null)
		{
			return;
		}

		this.bgSoundDic.Add ((int)parameter, audioObj);
		
	}
	#endregion

	#region 加载场景物体
	/// <summary>
	/// A missing object or missing index still counts as finished. A pooled result arrives as a
	/// Transform and is used as is; any other object is instantiated.
	/// </summary>
	private void OnLoadOverPerfab(string path,UnityEngine.Object obj,object parmeter,bool isPoolRes)
	{
		if(obj == null || parmeter == null)
		{
			this.loadCount --;
			CheckLoadObjCount();
			return;
		}
		int index = (int)parmeter;

		//查找对应的位置
		if(this.perfabsList.Count > index)
		{
			GameObject model = null;

			if(isPoolRes)
			{
				model = (obj as Transform).gameObject;
			}
			else
			{
				model = Instantiate(obj) as GameObject;
			}
			
			SetLoadPerfabObj(model,index);
		}
	}
	/// <summary>
	/// Places a loaded model as the child of its slot with identity local transform and the movie
	/// layer, and starts a looping stand clip on its bodyctrl if it has one. GetPlayerBodyCtrl
	/// later relies on this model being the slot's first child.
	/// </summary>
	private void SetLoadPerfabObj(GameObject perfab,int index)
	{
		if(perfab != null && this.perfabsList.Count > index)
		{
			perfab.SetActive(true);
			perfab.layer = LayerMask.NameToLayer("MOVIE_PLAY");
			this.SetLayer(perfab.transform);
			Transform perfabTm = perfab.transform;

			Transform bodyCtrlTm = EngineExpand.GetChildByName(perfabTm,"bodyctrl", true);

			perfabTm.parent = this.perfabsList[index].transform;
			perfabTm.localRotation = Quaternion.identity;
			perfabTm.localPosition = Vector3.zero;
			perfabTm.localScale = Vector3.one;

			if(bodyCtrlTm!= null && bodyCtrlTm.animation !=null)
			{
				bodyCtrlTm.animation.Play("stand");
				bodyCtrlTm.animation.wrapMode = WrapMode.Loop;
			}
		}
		// Counted as finished even when the model was null.
		this.loadCount --;
		CheckLoadObjCount();
	}
	#endregion

	private void CheckLoadObjCount( )
	{
		// Callers lower loadCount or BgSoundCount before calling. Playback starts only when
		// both loadCount and BgSoundCount are zero or below.


		if (loadCount <= 0 && BgSoundCount <= 0 )
		{
			if (this.gameObject != null) 
			{
					this.gameObject.SetActive(true); 
			}
			if(this.an != null) 
			{
				this.an.enabled = true;
				this.an.Play();
			}
		}
	}

	private GameObject mc;
	/// <summary>
	/// Runs every frame while this object is active.
	/// </summary>
	void Update()
	{
		// Without a UI root, the cameras, listener and bindings are not touched.
		if(this.root == null)
			return;
		// Switches off every camera captured under the UI root and records it once in uiCameraList
		// for PlayEnd. The loop reads arr[i - 1], so i == 0 gives null and is skipped.
		for(int i = this.arr.Length; i>=0;i--)
		{
			Camera cam_ = i - 1 < 0 ? null : this.arr[i - 1];
			if(cam_ != null)
			{
				cam_.gameObject.SetActive(false);
				if(this.uiCameraList.IndexOf(cam_) < 0)
					this.uiCameraList.Add(cam_);
				bool is_ = true;
				for(int j = 0; j < this.transAll.Length; j++)
				{
					if(this.transAll[j] == cam_)
						is_ = false;
				}
				if(is_)
				{
					cam_.gameObject.SetActive(false);
					if(this.uiCameraList.IndexOf(cam_) < 0)
						this.uiCameraList.Add(cam_);
				}
			}
		}
		// mainCamera is assigned only once, so the main camera is switched off a single time and
		// PlayEnd can switch it back on.
		if(mc && this. mainCamera == null)
		{
			mainCamera = mc;
			mainCamera.SetActive(false);
		}

		//主角音频监听
		if (ActorsManager.Instance.CachAudioListen.gameObject.activeSelf)
		{
			ActorsManager.Instance.CachAudioListen.gameObject.SetActive(false);
		}

		// Copies each bone's world pose onto its weapon piece. Entries whose bone or weapon was
		// destroyed compare equal to null and are skipped.
		if(bindList.Count > 0 )
		{
			foreach(MelroLix.ARpg.Engine.BindWeapon tmpObj in bindList)
			{
				if(tmpObj.boneTrm!= null && tmpObj.weaponTrm!=null)
				{
					tmpObj.weaponTrm.position = tmpObj.boneTrm.position;
					tmpObj.weaponTrm.rotation = tmpObj.boneTrm.rotation;
				}
			}
		}
		//执行绑定马
		if(bodyPropMount != null)
			ProcessMount();
	}
	/// <summary>
	/// Destroying the object also runs PlayEnd, which does nothing if it already ran.
	/// </summary>
	void OnDestroy()
	{
		PlayEnd();
		Destroy(base.gameObject.GetComponent<AudioListener>());
	}
	public void controlMovieEnd()
	{
		PlayEnd();
	}
	/// <summary>
	/// The body runs only once, whether reached from the clip's PlayEnd event, from controlMovieEnd
	/// or from OnDestroy.
	/// </summary>
	private void PlayEnd()
	{
		if(!this.isPlay)
			return;
		this.isPlay = false;
		if(mainCamera)
			mainCamera.SetActive(true);
		// Restores the cameras Update switched off; a camera object with no child transforms is
		// destroyed instead of kept.
		for(int i = this.uiCameraList.Count - 1; i >= 0; i--)
		{
			if(this.uiCameraList[i] != null)
			{

				GameObject go = this.uiCameraList[i].gameObject;
				if(go != null)
				{
					go.SetActive(true);
					if(this.uiCameraList[i].transform.childCount == 0)
						NGUITools.Destroy(go);
				}
			}

		}

		//恢复主角音频监听
		ActorsManager.Instance.CachAudioListen.gameObject.SetActive(true);
		
		if(perfabsList.Count > 0)
			ZLib.Tick.AddLateUpdate(unloadRes);//资源清除延时到帧末，此时表中的模型已经停止渲染

		//回调
		if(this.playEndCallBack != null)
		{
			this.playEndCallBack();
		}
		
	}

	/// <summary>
	/// Removes itself from the late update list first, so it runs once. If the object pool knows a
	/// prefab's path, the slot's first child (the model SetLoadPerfabObj placed there) is
	/// despawned. Otherwise the bundle is unloaded and the slot component is destroyed.
	/// </summary>
	private void unloadRes()
	{
		ZLib.Tick.RemoveLateUpdate(unloadRes);
		
		//清空已加载资源
		for(int i = 0; i < perfabsList.Count; i++)
		{
			if(perfabsList == null)
				Debug.Log(0.123456789);
			if(perfabsList[i] != null && !string.IsNullOrEmpty(perfabsList[i].path))
			{
				string path = string.Format("{0}{1}",ConstantConfig.PathSuff,perfabsList[i].path.Replace('\\','/'));

				if(ObjectPoolManager.GetInst().IsHavePrefab(path))
				{
					if(perfabsList[i].transform.childCount > 0)
					{
						Transform t = perfabsList[i].transform.GetChild(0);
						
						if(t != null)
						{
							ObjectPoolManager.GetInst().Despawn(t);
						}
					}
				}
				else
				{
					ResourceLoad.UnLoadAssetBundle(path, OnLoadOverPerfab, true);
					Destroy(perfabsList[i]);
				}
			}
		}
		this.perfabsList.Clear();
		//回收
		for(int j = 0; j < loadPathLists.Count; j++)
		{
			if(loadPathLists[j] !=null && !string.IsNullOrEmpty(loadPathLists[j]))
			{
				ResourceLoad.UnLoadAssetBundle(loadPathLists[j], null, true);
			}
		}
		loadPathLists.Clear();

		ResourceLoad.SetCollect();

	}

	public static PlayMovieObject1 getInstance()
	{
		return PlayMovieObject1.instance;
	}

	#region 播放动画
	/// <summary>
	/// Takes "clip_index[_loop[_speed]]". E.g. "walk_2_1_1.5" plays clip walk on the perfabsList
	/// entry named 2, looping, at speed 1.5. Without a third part the wrap mode is ClampForever;
	/// without a fourth the speed is 1. Every non-null entry's name must parse as an int, since
	/// int.Parse throws on other names.
	/// </summary>
	private void PlayAnimationEvent(string action)
	{
		if(string.IsNullOrEmpty(action))
		{
			return;
		}
		string[] aniStr = action.Split('_');

		string a = aniStr[0];
		int sIndex = int.Parse(aniStr[1]);

		float speedValue = 1.0f;
		WrapMode wrapModeLoop ;
		if(aniStr.Length > 2)
		{
			wrapModeLoop = aniStr[2] =="1"?WrapMode.Loop:WrapMode.ClampForever;
		}
		else
		{
			wrapModeLoop = WrapMode.ClampForever;
		}

		GameObject targetObj = null;
		Animation playerBodyAni = null;
		Animation modelPropAni = null;
		if(aniStr.Length > 3)
		{
			speedValue = float.Parse(action.Split('_')[3]);
		}
		// There is no break, so the last entry with that name and a bodyctrl wins.
		for(int i =0 ;i < this.perfabsList.Count;i++)
		{
			if(this.perfabsList[i] != null && int.Parse(perfabsList[i].name) == sIndex)
			{
				Transform bodyctrl = this.GetPlayerBodyCtrl(this.perfabsList[i].transform, "bodyctrl");
				if(bodyctrl != null)
				{
					playerBodyAni = bodyctrl.GetComponent<Animation>();
					targetObj = this.perfabsList[i].gameObject;
				}
			}
		}
		if(targetObj != null)
		{
			// A model with a Mount child plays walk on the mount's bodyctrl and switches the
			// rider's clip to mount_walk; stand works the same way below.
			if(a == "walk")
			{
				Transform mountTrm = TTools.GetChildByName(targetObj.transform, "Mount");
				if(mountTrm==null)
				{
					a = "walk";
				}
				else
				{
					mountGo = mountTrm.gameObject;
					modelPropAni =  TTools.GetChildByName(mountGo.transform,"bodyctrl").gameObject.GetComponent<Animation>();

					a = "mount_walk";
					modelPropAni["walk"].speed = speedValue;
					modelPropAni["walk"].wrapMode = WrapMode.Loop;
					modelPropAni.CrossFade("walk");
				}
			}
			if(a == "stand")
			{
				//现批量处理马的动作
				Transform mountTrm = TTools.GetChildByName(targetObj.transform, "Mount");
				if(mountTrm==null)
				{
					a = "stand";
				}
				else
				{
					mountGo = mountTrm.gameObject;
					modelPropAni =  TTools.GetChildByName(mountGo.transform,"bodyctrl").gameObject.GetComponent<Animation>();

					a = "mount_stand";
					modelPropAni["stand"].speed = speedValue;
					modelPropAni["stand"].wrapMode = WrapMode.Loop;
					modelPropAni.CrossFade("stand");
				}
			}

		}
		// The rider clip is played only if the model has it; wrapMode is set on the Animation as a
		// whole before the cross-fade.
		if(playerBodyAni != null && playerBodyAni.GetClip(a) )
		{
			playerBodyAni[a].speed = speedValue;
			playerBodyAni.wrapMode = wrapModeLoop; 
			playerBodyAni.CrossFade(a);
			playerBodyAni.clip = playerBodyAni.GetClip(a);
		}
	}
	#endregion

	/// <summary>
	/// Next ids are the count plus one, e.g. three entries give 4.
	/// </summary>
	public int GetIndexId()
	{
		return this.perfabsList.Count + 1;
	}
	/// <summary>
	/// 获取摄像机Id
	/// </summary>
	/// <returns>The camear identifier.</returns>
	public string GetCamearId()
	{
		return string.Format("camear{0}",(modelCameraList.Count + 1).ToString());
	}
	/// <summary>
	/// 获取灯光Id
	/// </summary>
	/// <returns>The light name.</returns>
	public string GetLightName()
	{
		// Two lights give "LightObj3"; GetCamearId follows the same count-plus-one rule.
		return string.Format("LightObj{0}",(perLightList.Count + 1).ToString());
	}
	#region 创建特效

	#region 创建特效
	/// <summary>
	/// Takes "effectId_name". Loads the file from the model table entry and passes the last
	/// perfabsList entry named name as the load parameter.
	/// </summary>
	private void CreateEffectEvent(string effect)
	{

		int effectId = int.Parse(effect.Split('_')[0]);
		string index = effect.Split('_')[1];
		
		GameObject parentObj = null;
		for(int i = 0; i < perfabsList.Count; i++)
		{
			if(perfabsList[i] != null && perfabsList[i].name == index)
			{
				parentObj = perfabsList[i].gameObject;
			}
		}

		Table_ModelInfo effectPath = TableManager.GetModelInfo (effectId); 
		string path = string.Format("{0}{1}",ConstantConfig.PathSuff,effectPath._filename.Replace('\\','/'));
		path = path.Split('.')[0];
		loadPathLists.Add(path);
		ResourceLoad.Load(path,effectLoadOver, null, parentObj, ResourceLoad.LoadResEnum.STORY, false, int.MaxValue, true);
	}
	
	/// <summary>
	/// The effect is parented to this object, not to the target. It takes the target's local
	/// position and rotation as its own local values, so it matches the target's pose only if the
	/// target is also a direct child of this object. If no target was found, the instance is kept
	/// but not placed.
	/// </summary>
	private void effectLoadOver(string path,UnityEngine.Object obj,object parameter,bool isPoolRes)
	{
		if(null == obj || null == gameObject)
		{
			return;
		}
		GameObject parentObj = parameter as GameObject;
		GameObject effectPrefab = Instantiate(obj) as GameObject;
		if(effectPrefab != null && parentObj != null)
		{
			effectPrefab.transform.parent = this.gameObject.transform;
			effectPrefab.transform.localPosition = parentObj.transform.localPosition;
			effectPrefab.transform.localRotation = parentObj.transform.localRotation;
			effectPrefab.layer = LayerMask.NameToLayer("MOVIE_PLAY");
			SetLayer(effectPrefab.transform);
		}
	}
	/// <summary>
	/// Sets the movie layer on every descendant but not on tf itself; callers set the root's layer
	/// first.
	/// </summary>
	private void SetLayer(Transform tf)
	{
		foreach(Transform trans in tf)
		{
			//设置layer
			trans.gameObject.layer = LayerMask.NameToLayer("MOVIE_PLAY");
			//递归查找是否含有子集
			if(trans.childCount > 0)
			{
			    SetLayer(trans);
			}
		}
	}
	#endregion

	#region 创建定点文字特效
	/// <summary>
	/// Takes "effectId_x_y_z" and places the effect under the subtitle sprite's parent at that
	/// local position, scaled by 320 on each axis.
	/// </summary>
	private void CreateTextEffectByPos(string effect)
	{
		int effectId = int.Parse(effect.Split('_')[0]);
		string strX = effect.Split('_')[1];
		string strY = effect.Split('_')[2];
		string strZ = effect.Split('_')[3];

		Vector3 vPos = new Vector3(float.Parse(strX),float.Parse(strY),float.Parse(strZ));
		Table_ModelInfo effectPath = TableManager.GetModelInfo (effectId); 
		string path = string.Format("{0}{1}",ConstantConfig.PathSuff,effectPath._filename.Replace('\\','/'));
		path = path.Split('.')[0];
		loadPathLists.Add(path);
		ResourceLoad.Load(path,OnLoadOverTextEffect, null, vPos, ResourceLoad.LoadResEnum.STORY, false, int.MaxValue, true);
	}

	private void OnLoadOverTextEffect(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
	{
		if(null == obj)
		{
			return;
		}

		GameObject effect = Instantiate(obj) as GameObject;
		effect.layer = LayerMask.NameToLayer("MOVIE_PLAY");
		SetLayer(effect.transform);
		effect.transform.parent = MovieTextSprite.getInstance().transform.parent;
		effect.transform.localScale = new Vector3(320, 320, 320);
		effect.transform.localPosition = (Vector3)parameter;
	}
	#endregion

	#region 创建至绑定位置的特效
	/// <summary>
	/// Takes "effectId_objectName_boneName". The two names are rejoined with '_' as the load
	/// parameter and split again in OnLoadEffect, so neither name may contain '_'.
	/// </summary>
	private void CreateEffectByBind(string effect)
	{
		int effectId = int.Parse(effect.Split('_')[0]);
		string bindString = effect.Split('_')[1];
		string bindName = effect.Split('_')[2];
		Table_ModelInfo effectPath = TableManager.GetModelInfo (effectId); 
		string path = string.Format("{0}{1}",ConstantConfig.PathSuff,effectPath._filename.Replace('\\','/'));
		path = path.Split('.')[0];
		loadPathLists.Add(path);
		ResourceLoad.Load(path,OnLoadEffect, null,string.Format("{0}_{1}",bindString,bindName), ResourceLoad.LoadResEnum.STORY, false, int.MaxValue, true);
	}

	private void OnLoadEffect(string path,UnityEngine.Object obj,object parameter,bool isPoolRes)
	{
		if(obj == null)
		{
			return;
		}
		string str = (string)parameter;
		string bindString = str.Split('_')[0];
		string bindName = str.Split('_')[1];
		GameObject effect = Instantiate(obj) as GameObject;
		effect.layer = LayerMask.NameToLayer("MOVIE_PLAY");
		SetLayer(effect.transform);
		OnLoadEffOK(bindString,effect,bindName, path,isPoolRes);
	}
	#endregion

	#region 改变灯光参数静态界面
	/// <summary>
	/// Takes "name_type_r:g:b:a_intensity" with channels in 0 to 255. E.g.
	/// "LightObj1_Point_255:128:0:255_1.5" gives colour (1, 0.502, 0, 1) and intensity 1.5 on every
	/// light named LightObj1. A type other than the four listed leaves the light's type unchanged.
	/// </summary>
	private void ChangeLightParam(string param)
	{
		string lightName = param.Split('_')[0].ToString();
		string lightType = param.Split('_')[1].ToString();
		string lightRGBA = param.Split('_')[2].ToString();
		Color col = new Color(float.Parse(lightRGBA.Split(':')[0])/255,
		                      float.Parse(lightRGBA.Split(':')[1])/255,
		                      float.Parse(lightRGBA.Split(':')[2])/255,
		                      float.Parse(lightRGBA.Split(':')[3])/255);
		float lightValue = float.Parse(param.Split('_')[3].ToString());
		for(int i = 0 ; i < perLightList.Count ; i ++)
		{
			if(perLightList[i] != null && perLightList[i].name == lightName)
			{
				if (lightType.Equals("Directional"))
				{
					perLightList[i].type = LightType.Directional;
				}
				else if (lightType.Equals("Point"))
				{
					perLightList[i].type = LightType.Point;
				}
				else if (lightType.Equals("Spot"))
				{
					perLightList[i].type = LightType.Spot;
				}
				else if(lightType.Equals("Area"))
				{
					perLightList[i].type = LightType.Area;
				}
				perLightList[i].color = col;
				perLightList[i].intensity  = lightValue;
			}
		}
	}
	#endregion

	#region 改变摄像机状态静态界面
	/// <summary>
	/// Activates every camera with that name and makes it current, and deactivates all others; an
	/// unknown name turns them all off.
	/// </summary>
	private void ChangeCamearByName(string camearName)
	{
		for(int i = 0; i < modelCameraList.Count; i++)
		{
			if(modelCameraList[i] != null)
			{
				if(modelCameraList[i].gameObject.name == camearName)
				{
					//设置显示
					modelCameraList[i].gameObject.SetActive(true);
					Camera.SetupCurrent(modelCameraList[i]);
				}
				else
				{
					modelCameraList[i].gameObject.SetActive(false);
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Finds the first perfabsList entry named bindString, sets the effect's TSEffect target to
	/// that entry's descendant named bindName, and parents the effect there with zero local
	/// position and unit scale. Without a target, the effect stays where it was instantiated but is
	/// still activated.
	/// </summary>
	private void OnLoadEffOK(string bindString,GameObject effect,string bindName,string path,bool isPoolRes)
	{
		if(effect == null)
		{
			return;
		}
		GameObject effObj = effect;
		effObj.name = "eff";
		TSEffect eff = effObj.GetComponentInChildren<TSEffect> ();
		GameObject parentObj = null;
		for(int i = 0; i < perfabsList.Count; i++)
		{
			if(perfabsList[i] != null && perfabsList[i].gameObject != null 
			   && perfabsList[i].name == bindString)
			{
					parentObj = perfabsList[i].gameObject;
					break;
			}
		}

		if(eff && parentObj != null)
		{
			if(TTools.GetChildByName(parentObj.transform,bindName))
			{
				Transform tmpTf = TTools.GetChildByName(parentObj.transform,bindName);
				if(tmpTf != null && tmpTf.gameObject != null)
				{
					eff.TargObject =tmpTf.gameObject;
				}
			}

			// Auto-destroying effects are removed after a delay of fTime + 1. Pooled ones are
			// despawned; others are detached and destroyed.
			if(eff.bAutoDestory)
			{
				OnDestoryEffect = () =>
				{
					
					if(eff != null)
					{
						if(isPoolRes)
						{
							ObjectPoolManager.GetInst().Despawn(eff.transform);
						}
						else
						{
							//将层级脱离
							eff.transform.parent = null;
							//销毁
							Destroy(eff.gameObject);
						}
						
					}
				};
				ZLib.Tick.AddDelayCallback(eff.fTime+1, OnDestoryEffect);
			}
		}

		BindBody bindbody = effObj.GetComponentInChildren<BindBody>();
		if(bindbody)
			bindbody.Play ();
		
		
		if(eff!=null && eff.TargObject!=null)
		{
			effObj.transform.parent = eff.TargObject.transform ;
		}
		effObj.transform.localPosition = Vector3.zero;
		effObj.SetActive(true);

		effObj.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Same placement as the overload above, but with no auto-destroy and no pool handling.
	/// </summary>
	private void OnLoadEffOK(string bindString,GameObject effect,string bindName)
	{
		//调用资源加载动态光效
		if(effect == null)
		{
			return;
		}
		GameObject effObj = effect;
		effObj.name = "eff";
		TSEffect eff = effObj.GetComponentInChildren<TSEffect> ();
		GameObject parentObj = null;
		for(int i = 0; i < perfabsList.Count; i++)
		{
			if(perfabsList[i] != null && perfabsList[i].gameObject != null 
			   && perfabsList[i].name == bindString)
			{
				parentObj = perfabsList[i].gameObject;
				break;
			}
		}

		if(eff && parentObj != null)
		{

			Transform targTrm = TTools.GetChildByName(parentObj.transform, bindName);
			if(targTrm != null)
			{
				eff.TargObject = targTrm.gameObject;
			}

			
		}
		BindBody bindbody = effObj.GetComponentInChildren<BindBody>();
		if(bindbody)
			bindbody.Play ();
		
		if(eff!=null && eff.TargObject!=null)
		{
			effObj.transform.parent = eff.TargObject.transform ;
		}
		effObj.transform.localPosition = Vector3.zero;
		effObj.SetActive(true);
		effObj.transform.localScale = Vector3.one;
	}

	#endregion

	#region 改变角色装备
	/// <summary>
	/// Art folder used to build armour and weapon paths; set by the equipment changers and kept
	/// between calls.
	/// </summary>
	private string folderName = string.Empty;
	
	/// <summary>
	/// Uses the local player's data. Occupation 1 to 4 picks the folder; any other value keeps the
	/// previous one. DressId 0 becomes "00" and any other id is used as written. Only the first
	/// entry named changeEquipe is changed.
	/// </summary>
	private void ChangePlayerEquipe(string changeEquipe)
	{
		Transform bindBodyCtrl = null;
		
		SpiritInfo playerInfo = PlayerGameInfo.GetInst().Data;
		
		if(this == null|| playerInfo == null)
			return;
		int val;
		string str;
		
		switch (playerInfo.Occupation)
		{
		case 1:
			this.folderName = "DS";
			break;
		case 2:
			this.folderName = "YX";
			break;
		case 3:
			this.folderName = "LR";
			break;
		case 4:
			this.folderName = "FS";
			break;
		}
		
		for(int i = 0; i < perfabsList.Count; i++)
		{

			if(perfabsList[i] != null && changeEquipe == perfabsList[i].name)
			{
					bindBodyCtrl = GetPlayerBodyCtrl(perfabsList[i].transform, "bodyctrl");
					
					this.parentTrm = bindBodyCtrl;
					//改变模型
					if(playerInfo.DressId == 0)
					{
						str = "00";
					}
					else
					{
						val = playerInfo.DressId;
						str = val.ToString();
					}
					
					DoChange(str, bindBodyCtrl);
					// ChangeWeapon builds its path from the folder just chosen.
					if(isChangeWeapone)
					{
						ChangeWeapon(playerInfo.OutfitAvatarId);
					}
					return;
			}
		}
	}
	/// <summary>
	/// Takes "name_folder_n". n = 0 becomes "00" and other values are multiplied by ten, e.g.
	/// "3_DS_2" loads the DS_armor_20 piece onto entry 3. Toggling the body off and on afterwards,
	/// then playing stand, restarts its animation.
	/// </summary>
	public void ChangePlayerZhuangBei(string changeZhuangBei)
	{
		if(string.IsNullOrEmpty(changeZhuangBei))
		{
			return;
		}
		string[] zhuangbeiStr = changeZhuangBei.Split('_');
		string equIndex;
		Transform bindBodyCtrl = null;
		for(int j = 0; j < perfabsList.Count; j++)
		{
			
			if(perfabsList[j] != null && perfabsList[j].name == zhuangbeiStr[0])
			{
				bindBodyCtrl = GetPlayerBodyCtrl(perfabsList[j].transform, "bodyctrl");
				break;
			}
		}
		
		if(int.Parse(zhuangbeiStr[2]) == 0)
		{
			equIndex = "00";
		}
		else
		{
			equIndex = (int.Parse(zhuangbeiStr[2]) *10).ToString();
		}
		
		this.parentTrm = bindBodyCtrl;
		
		this.folderName = zhuangbeiStr[1];
		DoChange(equIndex, bindBodyCtrl);
		
		if(bindBodyCtrl != null)
		{
			bindBodyCtrl.gameObject.SetActive(false);
			bindBodyCtrl.gameObject.SetActive(true);
			if(bindBodyCtrl.GetComponent<Animation>() != null && bindBodyCtrl.GetComponent<Animation>().GetClip("stand") != null)
			{
				bindBodyCtrl.GetComponent<Animation>().Play("stand");
			}
		}
	}
	
	/// <summary>
	/// Takes "name_folder_n" with exactly three parts. n = 0 removes the Weapons object beside the
	/// body; n = 1 gives index "01"; other values give n × 10, e.g. "3_DS_2" loads
	/// wuqi/DS/20/DS_weapon_20. The body is passed with the load, so OnLoadOK attaches to it rather
	/// than to parentTrm.
	/// </summary>
	public void ChangePlayerWeapon(string changeWeapon)
	{
		string[] changeWeaponStr = changeWeapon.Split('_');
		if(changeWeaponStr.Length != 3)
		{
			return;
		}
		
		// If no entry matches, BindPlayerBody keeps its previous value.
		for(int i = 0; i < perfabsList.Count; i++)
		{
			
			if(perfabsList[i] != null && perfabsList[i].name == changeWeaponStr[0])
			{
				BindPlayerBody = GetPlayerBodyCtrl(perfabsList[i].transform, "bodyctrl");
				break;
			}
		}
		
		if(int.Parse(changeWeaponStr[2]) == 0)
		{
			RemoveObject(BindPlayerBody.parent, "Weapons");
			return;
		}
		
		string index = "01";
				
		if( int.Parse(changeWeaponStr[2])  == 1)
		{
			index = "01";
		}
		else
		{
			index =  (int.Parse(changeWeaponStr[2]) *10).ToString();
		}
		
		string weaponPath = ConstantConfig.PathSuff + "ArtRes/SkeletonMesh/Public/Prefab/wuqi/" +  changeWeaponStr[1] + "/" + index + "/" + changeWeaponStr[1] + "_weapon_" + index;
		this.loadPathLists.Add(weaponPath);
		ResourceLoad.Load(weaponPath, OnLoadOK, null, BindPlayerBody, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
	}
	
	/// <summary>
	/// Takes "name_modelId". Id 0 removes the Mount object beside the body; other ids load the
	/// model table file with ".prefab" removed. OnLoadMountOK attaches the result to BindPlayerBody
	/// as it stands when the load finishes.
	/// </summary>
	public void ChangePlayerMount(string changeMount)
	{
		string[] changeMountStr = changeMount.Split('_');
		
		for(int i = 0; i < perfabsList.Count; i++)
		{
			
			if(perfabsList[i] != null && perfabsList[i].name == changeMountStr[0])
			{
				BindPlayerBody = GetPlayerBodyCtrl(perfabsList[i].transform, "bodyctrl");
				break;
			}
		}
		
		if(int.Parse(changeMountStr[1]) == 0)
		{
			RemoveObject(BindPlayerBody.parent, "Mount");
			return;
		}
		Table_ModelInfo t = TableManager.GetModelInfo(int.Parse(changeMountStr[1]));
		
		string monutPath = ConstantConfig.PathSuff + t._filename.Replace('\\','/').Replace(".prefab",string.Empty);
		
		this.loadPathLists.Add(monutPath);
		ResourceLoad.Load(monutPath, OnLoadMountOK, null, null, ResourceLoad.LoadResEnum.STORY, false, int.MaxValue, true);
	}
	
	/// <summary>
	/// Same form as ChangePlayerMount, but the Wing object sits under the body itself rather than
	/// beside it.
	/// </summary>
	public void ChangePlayerWing(string changeWing)
	{
		string[] changeWingStr = changeWing.Split('_');
		
		for(int i = 0; i < perfabsList.Count; i++)
		{
			
			if(perfabsList[i] != null && perfabsList[i].name == changeWingStr[0])
			{
				BindPlayerBody = GetPlayerBodyCtrl(perfabsList[i].transform, "bodyctrl");
				break;
			}
		}
		
		if(int.Parse(changeWingStr[1]) == 0)
		{
			RemoveObject(BindPlayerBody, "Wing");
			return;
		}

		Table_ModelInfo t = TableManager.GetModelInfo(int.Parse(changeWingStr[1]));
		
		string wingPath = ConstantConfig.PathSuff + t._filename.Replace('\\','/').Replace(".prefab",string.Empty);
		loadPathLists.Add(wingPath);
		ResourceLoad.Load(wingPath, OnLoadWingOK, null, null, ResourceLoad.LoadResEnum.STORY, false, int.MaxValue, true);
	}
	
	/// <summary>
	/// The armour id picks the piece: 0 becomes "00" and other ids are multiplied by ten, e.g. "3"
	/// loads zhiyeName_armor_30. Only the first entry named modelName is changed.
	/// </summary>
	public void ChangeEquipeByIndexId(string modelName, string bipMap, string zhiyeName, string faceID, string hairID, string armorID, string legID, string weaponID)
	{
		Transform bindBodyCtrl = null;
		this.folderName = zhiyeName;
		
		for(int i = 0; i < perfabsList.Count; i++)
		{
			if(perfabsList[i] != null && modelName == perfabsList[i].name)
			{
				bindBodyCtrl = GetPlayerBodyCtrl(perfabsList[i].transform, "bodyctrl");
				
				this.parentTrm = bindBodyCtrl;
				
				string equIndex;
				
				if(int.Parse(armorID) == 0)
				{
					equIndex = "00";
				}
				else
				{
					equIndex = (int.Parse(armorID) *10).ToString();
				}
				DoChange(equIndex, bindBodyCtrl);
				
				return;
			}
		}
		
	}
	
	/// <summary>
	/// Same as the overload above, for a model object given directly; go must hold the model as its
	/// first child, as GetPlayerBodyCtrl expects.
	/// </summary>
	public void ChangeEquipeByIndexId(GameObject go, string bipMap, string zhiyeName, string faceID, string hairID, string armorID, string legID, string weaponID)
	{
		Transform bindBodyCtrl = null;
		this.folderName = zhiyeName;
		
		bindBodyCtrl = GetPlayerBodyCtrl(go.transform, "bodyctrl");
		
		this.parentTrm = bindBodyCtrl;
			
		string equIndex;
		
		if(int.Parse(armorID) == 0)
		{
			equIndex = "00";
		}
		else
		{
			equIndex = (int.Parse(armorID) *10).ToString();
		}
		
		DoChange(equIndex, bindBodyCtrl);
	}
	#endregion
	
	#region tool
	/// <summary>
	/// Depth-first, case-insensitive search that includes ts itself and returns the first match.
	/// </summary>
	public UnityEngine.Transform GetChildByName(UnityEngine.Transform ts,string name)
	{
		if(ts == null)
		{
			return null;
		}
		if(ts.name.ToLower() == name.ToLower())
		{
			return ts; 
		}
		Transform tfind;
		foreach(Transform t in ts)
		{
			tfind = this.GetChildByName(t,name);
			if(tfind != null)
			{
				return tfind;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Checks only the direct children of ts, case-insensitively.
	/// </summary>
	public UnityEngine.Transform GetBeasChildByName(UnityEngine.Transform ts,string name )
	{
		if(ts == null)
		{
			return null;
		}
		
		foreach(Transform t in ts)
		{
			if(t.name.ToLower() == name.ToLower())
			{
				return t; 
			}
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Includes go's own transform and only the active descendants.
	/// </summary>
	Transform[] GetChild(GameObject go)
	{
		Transform[] tTs = go.GetComponentsInChildren<Transform>();
		return tTs;
	}
	
	
	
	#region 创建字幕
	
	void CreateSubtitle(string text)
	{
		MovieTextSprite.getInstance().SetMovieText(text);
	}
	#endregion
	
	#endregion
	
	#region 改装
	/// <summary>
	/// Splits the request on '|'. Names of body children that pass isUsed are dropped from the
	/// list. Each remaining part is split on ':' and then '!', and the first piece is used as the
	/// armour index. E.g. "20" with folder DS queues .../Prefab/DS/DS_armor_20 and hands the body
	/// to OnLoaded.
	/// </summary>
	private void DoChange(string currEquipInfoStr,Transform bindBodyCtrl )
	{
		if(string.IsNullOrEmpty(currEquipInfoStr) || bindBodyCtrl == null)
			return;
		string[] changeStr = currEquipInfoStr.Split('|');
		
		List<string>  cList = new List<string>();
		
		for(int i = 0; i < changeStr.Length; i++)
		{
			cList.Add(changeStr[i]);
		}
		
		
		List<string> removList = new List<string>();
		
		foreach(Transform t in bindBodyCtrl)
		{
			if(!this.isUsed(t.name,changeStr))
			{
				removList.Add(t.name);
			}
			else
			{
				cList.Remove(t.name);
			}
		}
		
		for(int i = 0 ;i < cList.Count;i ++)
		{
			string[] eachChange = cList[i].Split(':');
			for(int j = 0; j < eachChange.Length; j++)
			{
				string[] comb = eachChange[j].Split('!');
				
				string path = string.Format("{0}ArtRes/SkeletonMesh/Public/Prefab/{1}/{2}_armor_{3}",ConstantConfig.PathSuff,folderName,folderName,comb[0]);
				loadPathLists.Add(path);
				ResourceLoad.Load(path, OnLoaded , null,bindBodyCtrl, ResourceLoad.LoadResEnum.STORY, false, int.MaxValue, true);
			}
		}
		
	}
	
	/// <summary>
	/// Takes the piece named like the file (e.g. DS_armor_20) out of the loaded instance and moves
	/// it under the body. It then rebinds the piece's skinned bones by name to the body's
	/// hierarchy, leaving null for any bone not found. The rest of the instance is destroyed.
	/// </summary>
	private void OnLoaded(string path,UnityEngine.Object obj,object parameter,bool isPoolRes)
	{
		if(this == null)
		{
			return;
		}
		if(obj == null)
		{
			return;
		}
		Transform targetTransform = parameter as Transform; 
		GameObject asset = Instantiate(obj) as GameObject;
		
		string modelName = path.Replace('\\','/');
		int unusedIndex = modelName.LastIndexOf('/');
		string tmpStr = modelName.Substring(unusedIndex+ 1,modelName.Length - unusedIndex - 1);
		// Characters 3 to 7 of the file name, "armor" for DS_armor_20; this needs a name of at
		// least eight characters.
		string posStr = tmpStr.Substring(3,5);
		
		
		// Old pieces with the same marker are destroyed before the new piece is moved in, so the
		// new one is not matched by this loop. Destroy is deferred to the end of the frame, which
		// keeps the iteration valid.
		if(targetTransform != null)
		{
			foreach(Transform assetTf in targetTransform)
			{
				if(assetTf.name.Length >= 11 && assetTf.name.Substring(3,5) == posStr)
				{
					Destroy(assetTf.gameObject);
				}
			}
		}
		
		string name = string.Empty;
		
		if(tmpStr.IndexOf(".") > 0)
		{
			name = tmpStr.Substring(0,tmpStr.IndexOf("."));
		}
		else
		{
			name = tmpStr;
		}
		
		Transform childTf = this.GetChildByName(asset.transform, name);
		
		if(childTf!=null)
		{
			childTf.transform.parent = targetTransform;
			childTf.gameObject.layer = targetTransform.gameObject.layer;

			SkinnedMeshRenderer rd = childTf.GetComponent<SkinnedMeshRenderer>();
			
			if(rd != null)
			{

				Transform[] sktBones = new Transform[rd.bones.Length];
				
				for(int i = 0;i < rd.bones.Length;i ++)
				{
					Transform tm = this.GetChildByName(childTf.transform.parent, rd.bones[i].name);
					sktBones[i] = tm;
				}
				
				if(targetTransform != null)
				{
					// DS and YX rigs root at Bip01; all others root at Bip001.
					if(tmpStr.Contains("DS") || tmpStr.Contains("YX"))
					{
						rd.rootBone = targetTransform.FindChild("Bip01");
					}
					else
					{

						rd.rootBone = targetTransform.FindChild("Bip001");
					}
				}
				rd.bones = sktBones;
				
				SkinnedCloth cloth = rd.GetComponent<SkinnedCloth>();
				if(cloth != null)
				{
					// With a scale of zero, the character's world acceleration does not act on the
					// cloth.
					cloth.worldAccelerationScale = 0;
				}
			}
			
		}
		
		UnityEngine.Object.DestroyObject(asset.gameObject);
		
		// Deactivating and reactivating the body re-runs the disable and enable handlers of its
		// components.
		targetTransform.gameObject.SetActive(false);
		targetTransform.gameObject.SetActive(true);
		
	}
	
	/// <summary>
	/// Replaces any Mount beside the body, finds bone_rider on the new mount and sets
	/// bodyPropMount, after which Update calls ProcessMount each frame.
	/// </summary>
	public void OnLoadMountOK(string path,UnityEngine.Object obj,object parameter,bool isPoolRes)
	{
		if(obj == null)
		{
			return;
		}
		RemoveObject(BindPlayerBody.parent, "Mount");
		mountGo = Instantiate(obj) as GameObject;
		mountGo.transform.parent = BindPlayerBody.parent;
		
		mountGo.transform.localPosition = Vector3.zero;
		mountGo.transform.localScale = Vector3.one;
		mountGo.transform.localRotation = Quaternion.identity;
		mountGo.name = "Mount";
		mountGo.layer = LayerMask.NameToLayer("MOVIE_PLAY");
		SetLayer(mountGo.transform);
		mountPointTrm = TTools.GetChildByName(mountGo.transform, "bone_rider");
		bodyPropMount = BindPlayerBody.gameObject;
	}
	
	/// <summary>
	/// Replaces the Wing under the body and adds an EffectBind pointing at the body's bone_wing to
	/// every child of the wing's bodyctrl, which must exist. The wing's animation is set to loop
	/// without starting on its own.
	/// </summary>
	public void OnLoadWingOK(string path,UnityEngine.Object obj,object parameter,bool isPoolRes)
	{
		if(obj == null)
		{
			return;
		}
		
		RemoveObject(BindPlayerBody, "Wing");
		
		GameObject wingGo = Instantiate(obj) as GameObject;
		wingGo.name = "Wing";
		GameObject wingBodyCtrl =  TTools.GetChildByName(wingGo.transform, "bodyctrl").gameObject;
		wingGo.transform.parent = BindPlayerBody;
		wingGo.transform.localScale = Vector3.one;
		wingGo.SetActive(true);
		wingGo.transform.localPosition = Vector3.zero;
		wingGo.transform.localRotation = Quaternion.identity;
		wingGo.layer = LayerMask.NameToLayer("MOVIE_PLAY");
		SetLayer(wingGo.transform);
		
		
		Transform boneWing = TTools.GetChildByName(BindPlayerBody, "bone_wing");
		
		
		foreach(Transform child in wingBodyCtrl.transform)
		{
			EffectBind eb = child.gameObject.AddComponent<EffectBind>();
			eb.ts = boneWing;
		}
		
		Animation an = wingBodyCtrl.animation;
		an.playAutomatically = false;
		an.wrapMode = WrapMode.Loop;
	}
	
	/// <summary>
	/// Returns false only when val is non-empty and name has 11 characters with "armor" at
	/// positions 3 to 7, e.g. "DS_armor_20". Every other name, or an empty val, gives true.
	/// </summary>
	private bool isUsed(string name,string[] val)
	{
		string compare = "armor";
		for(int i = 0; i < val.Length; i++)
		{
			if(name.Length != 11)
			{
				return true;
			}
			
			if(name.Substring(3,5) == compare)
			{
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Looks only at the direct children of ts's first child, which is the model SetLoadPerfabObj
	/// placed in the slot, and compares names case-insensitively.
	/// </summary>
	public Transform GetPlayerBodyCtrl(Transform ts,string name )
	{
		if(ts == null || ts.childCount <= 0)
		{
			return null;
		}
		
		ts = ts.GetChild(0);
		
		foreach(Transform t in ts)
		{
			if(t.name.ToLower() == name.ToLower())
			{
				return t; 
			}
		}
		
		return null; 
	}
	#endregion
	
	
	/// <summary>
	/// With a rider bone, the body is moved to that bone's world position each frame; without one,
	/// the body's local transform is reset to identity.
	/// </summary>
	public void ProcessMount()
	{
		if(bodyPropMount == null)
			return;
		
		if(BindPlayerBody != null && mountPointTrm != null)
		{
			if(bodyPropMount != null)
			{
				bodyPropMount.transform.position = mountPointTrm.position ;
			}
		}
		
		if(BindPlayerBody != null && mountPointTrm == null)
		{
			bodyPropMount.transform.localPosition = Vector3.zero;
			bodyPropMount.transform.localRotation = Quaternion.identity;
			bodyPropMount.transform.localScale = Vector3.one;
		}
	}
	
	#region 移除物体
	/// <summary>
	/// Destroys every direct child with that name, case-insensitively. Destroy is deferred, so the
	/// loop is not disturbed and a replacement added later in the same frame is not caught.
	/// </summary>
	public void RemoveObject(Transform root,string name)
	{
		foreach(Transform t in root)
		{
			if(t.name.ToLower() == name.ToLower())
			{
				Destroy(t.gameObject);
			}
		}
	}
	#endregion
	
	#region 改变武器
	/// <summary>
	/// Builds the path from folderName and a two-digit id, e.g. DS and 5 give
	/// wuqi/DS/05/DS_weapon_05. No target is passed, so OnLoadOK uses parentTrm.
	/// </summary>
	public void ChangeWeapon(int weaponID)
	{                          
		//原来的固定Public会影响这里变量 
		string weaponPath = string.Format("{0}ArtRes/SkeletonMesh/Public/Prefab/wuqi/{1}/{2}/{3}_weapon_{4}",ConstantConfig.PathSuff, folderName, weaponID.ToString("00"),folderName,weaponID.ToString("00"));
		this.loadPathLists.Add(weaponPath);
		ResourceLoad.Load(weaponPath,OnLoadOK, null, null, ResourceLoad.LoadResEnum.STORY, false, int.MaxValue, true);
	}
	private void OnLoadOK(string path,UnityEngine.Object obj,object parameter,bool isPoolRes)
	{
		// The body passed with the load is used when present; otherwise parentTrm, the body set
		// by the last armour change.
		Transform parentTrm = (parameter as Transform) ?? this.parentTrm;
		if(obj == null|| parentTrm == null ||parentTrm.parent == null)
		{
			return;
		}
		
		// Any previous Weapons object beside the body is destroyed first.
		foreach(Transform child in parentTrm.parent)
		{
			if(child.name == "Weapons")
			{
				Destroy(child.gameObject);
			}
		}
		
		GameObject asset = Instantiate(obj) as GameObject;
		
		asset.transform.parent = parentTrm.parent;
		
		asset.transform.localScale = Vector3.one;
		
		asset.name = "Weapons";
		
		asset.layer = LayerMask.NameToLayer("MOVIE_PLAY");
		SetLayer(asset.transform);
		// Each child of the first child names its bone in the fourth '_' part, e.g. x_y_z_hand
		// binds to the body's hand bone. A child is skipped unless its name has exactly four parts
		// and the body has that bone.
		Transform wp = asset.transform.GetChild(0);

		foreach(Transform t in wp)
		{
			string temp = t.name;
			string[] bind = temp.Split('_');
			
			if(bind.Length != 4)
			{
				continue;
			}
			
			MelroLix.ARpg.Engine.BindWeapon	body = new MelroLix.ARpg.Engine.BindWeapon();
			
			body.boneTrm = TTools.GetChildByName(parentTrm, bind[3]);
			
			if(body.boneTrm == null)
			{
				continue;
			}
			
			body.boneName = bind[3];
			
			
			body.weaponTrm = t;
			bindList.Add(body);
		}
	}
	#endregion

	#region 播放音乐
	/// <summary>
	/// An id containing "_1" plays the cached background clip loaded at start and then removes it
	/// from the cache, so each background id plays once. Other ids, e.g. "12_2", are loaded and
	/// played as sound effects.
	/// </summary>
	public void PlaySoundByName(string sId)
	{
		bool isBgMusic = true;
		int soundId = -1;
		if (sId == null)
			return;
		
		if (sId.Contains("_1"))
		{
			isBgMusic = true;
			soundId = int.Parse (sId.Replace ("_1", string.Empty));
			UnityEngine.Object obj = null;
			bgSoundDic.TryGetValue(soundId,out obj);
			if(obj != null)
			{
				onPlayAudioClip(string.Empty,obj,isBgMusic,false);
				bgSoundDic.Remove(soundId);
			}
			return;
		}
		isBgMusic = false;
		soundId = int.Parse (sId.Replace ("_2", string.Empty));
		
		Table_SoundListInfo soundInfo = TableManager.GetSoundInfo (soundId);
		if(soundInfo == null)
		{
			return;
		}
		string path = string.Format("{0}{1}",ConstantConfig.PathSuff,soundInfo.filename);
		loadPathLists.Add(path);
		ResourceLoad.Load (path,onPlayAudioClip,null,isBgMusic,ResourceLoad.LoadResEnum.STORY,false,int.MaxValue,true);
		
	}
	AudioClip _backGroundAudio;
	AudioClip _soundEffectAudio;
	/// <summary>
	/// Holder for the current background music; each new background clip destroys it and creates a
	/// fresh one.
	/// </summary>
	GameObject go ;
	AudioSource source;
	/// <summary>
	/// Each sound effect gets its own child object under this one, and nothing here removes it.
	/// </summary>
	private void onPlayAudioClip(string path,UnityEngine.Object audioObj,object parameter,bool isPoolRes)
	{
		
		if(audioObj == null)
		{
			return;
		}
		bool isBgMusic = (bool)parameter;

		if(isBgMusic)
		{
			//背景音乐
			_backGroundAudio = audioObj as AudioClip;
			
			if(go != null)
			{
				Destroy(go);
			}
			go = new GameObject(_backGroundAudio.name.Replace("Clone",string.Empty));
			go.transform.parent = this.gameObject.transform;
			this.source = go.AddComponent<AudioSource>();
			
			if(source != null)
			{
				source.clip = _backGroundAudio;
				source.volume = 1;
				source.Play();
			}
		}
		else
		{
			//音效 创建一个音频槽
			
			_soundEffectAudio = audioObj as AudioClip;
			GameObject tmp = new GameObject(_soundEffectAudio.name.Replace("Clone",string.Empty));
			tmp.transform.parent = this.gameObject.transform;
			AudioSource s = tmp.AddComponent<AudioSource>();
			
			if(s != null)
			{
				s.clip = _soundEffectAudio;
				s.volume = 1;
				s.Play();
			}
		}
	}
	#endregion

	#region 精灵过场
	/// <summary>
	/// A numeric speed of zero or above starts the sprite transparent; a negative speed starts it
	/// opaque. The speed is then handed to KeepSprite. Text that is not a number is ignored.
	/// </summary>
	void KeepOutBySprite(string str)
	{
		//速度
		float speed = 0f;
		if(float.TryParse(str, out speed))
		{
			if(speed >= 0f)
			{
				KeepSprite.GetInst().keepSptite.alpha = 0;
			}
			else
			{
				KeepSprite.GetInst().keepSptite.alpha = 1;
			}
			
			KeepSprite.GetInst().speed = speed;
			KeepSprite.GetInst().keepSptite.gameObject.SetActive(true);
			//开启精灵
			KeepSprite.GetInst().isPlay = true;
		}
		
	}
	#endregion
}
