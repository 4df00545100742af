/*
 * Boots the game from a Unity component that lives on its own persistent GameObject. Awake and
 * Start register static methods, create a pool manager and attach manager components. They also
 * load the quality level from devicemodel.txt, and take server settings from GlobeBriage or from
 * config.txt. Update then drives a forward-only state machine, EConfig, EUpdate, EInitResource and
 * ERunning, polling a readiness flag each frame; ChangeStatus starts each stage's work. Once
 * running, the GameThread is ticked from Update and FixedUpdate.
 */
#define NOGUI

using System;
using System.Collections;
using System.IO;
using UnityEngine;
using MelroLix.ARpg;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;
using ZLib;


public class Main : MonoBehaviour {
	
	//==========================================
	// 类型定义
	//==========================================	
	private enum TAppStatus
	{		
		/// <summary>
		/// Each state is left only when Update sees its readiness check pass: the host and resource
		/// config for EConfig, the version update for EUpdate, and the asset info load for
		/// EInitResource.
		/// </summary>
		EConfig,
		EUpdate,
		EInitResource,
		ERunning,
	}	
	
	//==========================================
	// 公共成员定义
	//==========================================
	public bool ENABLE_RUNTIME_CONFIG = false;
	
	//==========================================
	// 私有成员定义
	//==========================================
	
	private GameThread m_aGameThread = null;
	
	private GameServerConfigManager config;
	
	private TAppStatus m_eAppStatus = TAppStatus.EConfig;


	//==========================================
	// 公共成员属性定义
	//==========================================
    GameObject _gb;
	public int TARGET_FRAMERATE = 30;

    public void Awake() {


        RegStaticMethod.ResMethod();
			//判断是否是第一次登录
		if(PlayerPrefs.HasKey("first")){
			// A stored "first" key marks an earlier launch; this method only clears the flag and
			// does not write the key.
			ConstantConfig.GAME_FIRST_RUN = 0;
		}
		
		// Cached here so that Start can apply DontDestroyOnLoad to it and addCompoent can attach
		// components to it.
		_gb = this.gameObject;
		
		
		GameObject a = new GameObject("poolManager");
		
		a.AddComponent <ScriptsPoolManager>();

        PlatformManager.instance.InitJavaActivity();
    }
	
	public void CacheSet(){
		
		// CacheWasDelete ends up false only when both the cache directory and the hasCache.txt
		// marker exist; this method never creates the marker.
		string strCachePath = Path.Combine(ResmgrNative.Instance.cachepath, "hasCache.txt");
		bool isExistCachePath = Directory.Exists(ResmgrNative.Instance.cachepath);

		if (isExistCachePath == true && File.Exists(strCachePath) == true)
        {
            MelroLix.ARpg.Config.ConstantConfig.CacheWasDelete = false;
        }

        else
        {
            MelroLix.ARpg.Config.ConstantConfig.CacheWasDelete = true;
        }
	}
	// Use this for initialization
	private void Start () {	

		TDebug.Log("Main.Start called 是否使用DLL:"+GlobeBriage.GetInst().useDll); 
		
		//================================================
		//确保游戏不会自动销毁
		//================================================
		UnityEngine.Object.DontDestroyOnLoad(_gb);

		//保证程序一直运行，不受诸如睡眠钱的操作影响
		Application.runInBackground = true;

		// Runs as a coroutine, so Start carries on while the device model file is still loading.
		StartCoroutine (InitQuality ());
		
		if (GlobeBriage.GetInst().useDll==true)
		{
			Debug.Log("****");
			Debug.Log(GlobeBriage.GetInst().configUrl);
			Debug.Log(GlobeBriage.GetInst().platformStr);
			Debug.Log("****");
			
			ConstantConfig.SERVER_GET_ALL_CONFIG_URL=GlobeBriage.GetInst().configUrl;
			ConstantConfig.SERVER_HOST_STR=GlobeBriage.GetInst().platformStr;
			LoadRESManager.GetIns().gameFont = GlobeBriage.GetInst().userFont;
			
		}
		else
		{
			// InitConfig sets the server URLs only after its file read yields, so addCompoent
			// below runs before they are assigned on this path.
			StartCoroutine (InitConfig ());
		}
		addCompoent();


        QualitySettings.lodBias = 1f ;



        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        ConstantConfig.mainSceneAmbientLight = RenderSettings.ambientLight;

		// The EConfig branch of ChangeStatus does nothing, so this only stores the state that
		// Update polls.
		ChangeStatus( TAppStatus.EConfig );

        Assets.SourceCode.Game.Speech.SpeechManager.GetInst().InitSpeech();
		
		
	}
	
	private void FixedUpdate () {
		if ( m_eAppStatus == TAppStatus.ERunning ) {
			if ( m_aGameThread != null ) {
				m_aGameThread.VFiexdTick();
			}
		}
	}

	    
  	void addCompoent(){
  	    // Unity overloads == so a destroyed component compares equal to null.
  	    if (this == null || _gb == null)
        {
            return;
        }

		PlatformManager.instance.AddSDKCallBackToGameObject(_gb);
		CatchCrash ccrash = _gb.AddComponent<CatchCrash>() as CatchCrash;
		ccrash.TsPlugin = TSAndroidPlugin.GetTSAndroidPlugin();
		WWWObjectManager wwwm = _gb.AddComponent<WWWObjectManager>() as WWWObjectManager;//在游戏开始运行时创建一个www管理器
	
		UIWindowContorl.GetInstance().Init();
		

		// Update's EConfig case waits on this instance's IsHostGot, so it must be assigned before
		// the state can advance.
		config = _gb.AddComponent<GameServerConfigManager>();
        LoginWindowManager.GetInstance().ServerManager = config;
		LoginHelper.GetInstace().step1();


        ResVerMagager res = ResVerMagager.instance;
		CacheSet();	
	}

	void OnDestroy() {
		
	}


	void LateUpdate()
    {
        //只在这里调用一次
        ZLib.Tick.LateUpdate();
    }
	// Update is called once per frame
	private void Update () {

        //只在这里调用一次
		ZLib.Tick.Update();
		
		switch ( m_eAppStatus ) {
		
			case TAppStatus.EInitResource:
				
				// Polled each frame, so the state changes on the first frame the load reports
				// done.
				if ( ResourceLoad.GetIns().AssetInfoLoadOver() == true ) 
				{
					ChangeStatus( TAppStatus.ERunning );
				}
				break;
				
			case TAppStatus.EUpdate:
				
				if ( ResVerMagager.instance.isCom )
				{
					ChangeStatus( TAppStatus.EInitResource );
				}
				break;
				
			case TAppStatus.ERunning:
				
				if ( m_aGameThread != null ) {
					m_aGameThread.VTick( Time.deltaTime );
				}
				
				// Example: at 30 frames per second, a full collection runs about every 27 seconds.
				if ( Time.frameCount % 800 == 0 ) {
					GC.Collect();
				}
				break;
				
			case TAppStatus.EConfig:
			
				// A null config means addCompoent has not run yet, and the state stays in EConfig.
				if(config != null && config.IsHostGot == true && FileUnZipManager.GetIns().Resconfig_ready==true){
			   	     ChangeStatus( TAppStatus.EUpdate );
				}
				break;
			
		    
		}
		
		// Checked in every state, so Escape asks the Java activity to exit even during loading.
		if(Input.GetKeyDown(KeyCode.Escape)){
			TSAndroidPlugin.GetCurrentActivity().Call("exitGame", string.Empty);
		}
	}

	void ChangeStatus( TAppStatus eStatus ) {
		m_eAppStatus = eStatus;
		switch ( m_eAppStatus ) {
			case TAppStatus.EInitResource:
				WWWObjectManager.GetInst().BeginInit();
				break;
			case TAppStatus.EConfig:
				break;
				
			case TAppStatus.EUpdate:
				ResVerMagager.instance.BeginInit(null);
				break;		
			case TAppStatus.ERunning:
				// The game thread is created and initialised once, on entering ERunning; the ticks
				// in FixedUpdate and Update start after that.
				m_aGameThread = new GameThread();
				if ( m_aGameThread != null ) {
					m_aGameThread.VInit();
				}
				break;
		}
	}
	
	IEnumerator InitConfig()
	{
		//获取StreaimgAssets目录下Config.txt文件的内容 选择哪个平台
		string url = string.Empty;
		if ( Application.platform == RuntimePlatform.Android ) {
			url = string.Format("{0}/config.txt", Application.streamingAssetsPath);
		} else if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			url = "file://"+Application.streamingAssetsPath+"/config.txt";
		} else {
			url = "file://"+Application.streamingAssetsPath+"/config.txt";
		}
		WWW www = new WWW(url);
		
		yield return www;
		
		string str = www.text;
		
		www.Dispose();
		
		string[] urls = str.Replace("\r", string.Empty).Replace("\n", string.Empty).Split( ';' );
		
		ConstantConfig.SERVER_GET_ALL_CONFIG_URL = urls[0];
		ConstantConfig.SERVER_GET_ALL_CONFIG_URL = string.Format("http://{0}/",ConstantConfig.SERVER_GET_ALL_CONFIG_URL);
		
		if (urls.Length == 2) {
            ConstantConfig.SERVER_HOST_STR= urls[1] ;
		}
	}
	
   	
	private void FastKey() {

		if ( Input.GetKeyDown(KeyCode.F1) ) {
			ZLog.enableGUI = !ZLog.enableGUI;
		}
		
		if ( Input.GetKeyDown(KeyCode.F2) ) {
			TDebug.ENABLE_TDebug_LOG = !TDebug.ENABLE_TDebug_LOG;
		}
		
		// GetKeyDown is true only on the press frame, so Control and F must go down in the same
		// frame.
		if (Input.GetKeyDown (KeyCode.LeftControl) || Input.GetKeyDown (KeyCode.RightControl)) {
			if (Input.GetKeyDown (KeyCode.F)) {
				if (PathFindingHelp.GetInst ().DrawNode) {
					PathFindingHelp.GetInst ().DrawNode = false;
				} else {
					HumanPawn pawn = ActorsManager.Instance.SelfPawn;
					if (pawn != null && pawn.PawnModule != null) {
						PathFindingHelp.GetInst ().InitDrawGrid (pawn.PawnModule.transform);
					}
				}
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
		
	}


	IEnumerator InitQuality()
	{
		//获取StreamingAssets目录下devicemodel.txt文件的内容
		string url = string.Empty;
		if ( Application.platform == RuntimePlatform.Android ) {
			url = string.Format("{0}/devicemodel.txt", Application.streamingAssetsPath);
		} else if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			url = "file://"+Application.streamingAssetsPath+"/devicemodel.txt";
		} else {
			url = "file://"+Application.streamingAssetsPath+"/devicemodel.txt";
		}
		WWW www = new WWW(url);
		
		yield return www;
		
		// Each line that contains SystemInfo.deviceModel is a match; the quality level is its
		// second tab-separated field, and int.Parse throws if that field is not a number.
		string str = www.text.Replace ("\r\n","\n");
		
		www.Dispose();
		
		string model = SystemInfo.deviceModel;
		
		foreach (string temp in str.Split( '\n' )) {
			if(temp.Contains(model)){
				TQualitySetting.GetInst().SetCurrQualityLevel (int.Parse(temp.Split ('\t')[1]),true);
				yield break;
			}
		}

        // This fallback runs only when no line matched. Example: 1536 MB with 4 cores gives level
        // 2, but 2048 MB with 2 cores gives level 4 because the level 3 branch needs more than 2
        // cores.
        if (Application.platform == RuntimePlatform.Android)
        {

            int pcount = SystemInfo.processorCount;
            int mem = SystemInfo.systemMemorySize;

            if (mem <= 512 || pcount < 2)
            {
                TQualitySetting.GetInst().SetCurrQualityLevel(0, true);
            }
            else if (mem <= 1024)
            {
                TQualitySetting.GetInst().SetCurrQualityLevel(1, true);
            }
            else if (mem <= 1536)
            {
                TQualitySetting.GetInst().SetCurrQualityLevel(2, true);
            }
            else if (mem <= 2048 && pcount > 2)
            {
                TQualitySetting.GetInst().SetCurrQualityLevel(3, true);
            }
            else
            {
                TQualitySetting.GetInst().SetCurrQualityLevel(4, true);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Platforms other than Android and iOS keep their current quality level.
            TQualitySetting.GetInst().SetCurrQualityLevel(4, true);
        }
    }
    /// <summary>
    /// The string argument is ignored.
    /// </summary>
    public  void quitGame(string para)

    {
        Application.Quit();
    }
    public void OnTrimMemoryBack(string para)
    {
        // Forwards a low-memory notice to the resource manager; the argument is ignored.
        LoadRESManager.GetIns().MemoryWarning();
    }
}
