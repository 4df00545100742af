/*
 * Runs the login window. It loads the window's UI resource, turns server-config callbacks into
 * window updates, and sends the login request (command 114) over Net once a connection exists. The
 * ServerManager setter registers those callbacks, so it has to be assigned before the server
 * methods or ConnectServer are called. ConnectServer either opens a new connection, or, when
 * already connected, picks between the reconnect screen, the platform's own login, and SendLogin.
 * SendLoginFlag is shared by every send path, so only one login request goes out until something
 * clears it.
 */
using UnityEngine;

using MelroLix.ARpg.Game;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Net;

public class LoginWindowManager : BaseUIWindowManager
{
	private static LoginWindowManager instance = null;

	private LoginWindow window = null;
	private LoginWindowData data = null;
	private GameServerConfigManager serverManager;

	/// <summary>
	/// 是否打开资源重连界面
	/// </summary>
	public bool isUseZmc;

	/// <summary>
	/// Set to true by SendLoginMsg and login just before a request goes out. While it is true, both
	/// of them return at once. ConnectServer clears it.
	/// </summary>
	private bool m_sendLoginFlag = false;
	
	private byte loginState = 0;//是否重登陆用户,1为是，0为否
	private byte isloginA = 0;//0为A票登陆，2之后为B票登陆

	public LoginWindowManager()
	{

	}

	public GameServerConfigManager ServerManager
	{
		get
		{
			return serverManager;
		}
		set
		{
			serverManager = value;
			// Each assignment registers all four callbacks on the new value.
			serverManager.setCallBack(GetServerListBack, GetLateServerListBack, GetServerStatusBack, GetServerWHinfoBack);
		}
	}

	public bool SendLoginFlag
	{
		get
		{
			return m_sendLoginFlag;
		}
		set
		{
			m_sendLoginFlag = value;
		}
	}

	public byte LoginState
	{
		get
		{
			return loginState;
		}
		set
		{
			loginState = value;
			// Resetting to 0 (normal user) stops the wait animation and switches an open window
			// back to the account view.
			if(loginState == 0){
				WaitWindowManager.GetInstance().WaitAnimCon(false);
				
				if(window != null){
					window.changeToUser();
				}
			}
		}
	}
	
	public byte LoginIsA
	{
		get
		{
			return isloginA;
		}
		set
		{
			isloginA = value;
		}
	}

	public static LoginWindowManager GetInstance()
	{
		// Creates the instance lazily and stores it in UIManager.loginWindowmanager, so VInit runs
		// only once, when it is first created.
		if(UIManager.loginWindowmanager == null)
		{
			UIManager.loginWindowmanager = new LoginWindowManager();

			UIManager.loginWindowmanager.VInit();
		}
		
		return UIManager.loginWindowmanager;
	}


	public override void VInit ()
	{
		base.VInit ();
		strWindowName = "UI/EnterWindow";
		nUIdepth = 3;
		disPoseAllUI = false;//登陆界面关闭的时候不释放这个UI资源
		
		WindowType = UIWindowType.LOGIN;
	}

	protected override void LoadResObjOk (string path, Object obj, object parameter, bool isPoolRes)
	{
		base.LoadResObjOk (path, obj, parameter, isPoolRes);
		if(null != m_aObj)
		{
			// Binds the data to the loaded object, then initialises the window with its data,
			// registers it, and calls window.Init() a second time in that order.
			data = UIObject.AddAndCreateConnection<LoginWindowData> (m_aObj, null);
			tm = data;
			
			window = new LoginWindow();
			window.Init(data);
			
			AddWindowToList(window);
			
			window.Init();
			
			// On a non-default platform the enter-game page is shown straight away, without
			// waiting for a status reply.
			if(!PlatformManager.instance.IsDefaultPlatform()){
				GetInstance().GetServerStatusBack();
			}
		}
		
		// Runs even when m_aObj is null, so the caller's open callback always fires.
		OnOpenCallBack();
	}

	public override void Open (BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
	{
		base.Open (openCallBack, parameter, info);
	}

	public override void Close ()
	{
		Debug.Log("-----关闭LOgin-------------");
		// Closes the lock screen only when it is open and showing the login wait tips.
		if (LockSceneWindowManager.GetInstance ().IsOpen && LockSceneWindowManager.GetInstance().isShowLoginWaitTips) 
		{
			LockSceneWindowManager.GetInstance ().Close ();
		}
		isUseZmc = false;
		
		RemoveWindowFromList (window);
		
		base.Close ();
		
		if(window != null)
		{
			window.Clean ();
		}
		
		// Clearing window makes server callbacks that arrive after closing return early.
		window = null;
		data = null;
	}
	
	public void ConnectServer()
	{
		// Connects when there is no connection, or reconnects when the server changed. For
		// example, connected with ServerChanged true resets ServerChanged and the send flag, then
		// calls VConnect.
		if(Net.ConnectStatus && serverManager.ServerChanged || !Net.ConnectStatus)
		{
			WaitWindowManager.GetInstance ().WaitAnimCon (true);
			serverManager.ServerChanged = false;
			SendLoginFlag = false;
			bool b = Net.VConnect (ConstantConfig.STR_SERVER_ADDR, ConstantConfig.STR_SERVER_PORT);
		}
		else if(Net.ConnectStatus)
		{
			// When the entered account and password match the stored ones, nothing is sent; the
			// reconnect screen appears only when isUseZmc is set.
			if(ConstantConfig.STR_PLAYER_NAME == window.userAccout && ConstantConfig.STR_PLAYER_PASSWORD == window.userPassword)
			{
				// 显示重连界面
				if(isUseZmc)
				{
					re116();
				}
			}
			else
			{
				// In a re-login (state 1) the flag is kept, so a send already under way stays
				// guarded.
				if(LoginState == (byte)0)//普通登录 电信和腾讯不同--过滤掉从ZMC界面跳过来的
				{
					SendLoginFlag = false;
				}
				
				if(!PlatformManager.instance.IsDefaultPlatform()){
					// Removing before adding leaves one login handler subscribed, however often
					// this runs.
					PlatformManager.instance.CurrPlatform.OnLogin-=login;
					PlatformManager.instance.CurrPlatform.OnLogin+=login;
					PlatformManager.instance.ShowPlatformLogin();
				}
				else{
					SendLogin();
				}
			}
		}
	}
	
	//获取服务器列表信息
	public void getServerList(string openId)
	{
		// Both replies come back through GetServerListBack and GetLateServerListBack.
		serverManager.getServerList();
		serverManager.getLateServerList(openId);
	}
	
	public void getServerList()
	{
		serverManager.getServerList();
		serverManager.getLateServerList(ConstantConfig.STR_PLAYER_NAME);
	}
	//获取服务器状态
	public void GetServerStatus(string id,string openId)
	{
		serverManager.getServerStatus(id,openId);
	}
	
	//获取服务器维护信息
	public void GetServerWH(string sid,string openId)
	{
		serverManager.GetServerWeiHuInfo(sid,openId);
	}

	
	
	//服务器列表信息返回	
	public void GetServerListBack()
	{
		if(window == null)
			return;
		
		window.showSelectServerPage(false);	

		window.updateServerList(serverManager.ServerList);

	}
	//最近服务器信息返回
	public void GetLateServerListBack()
	{
		if(window == null || serverManager == null)
			return;
		
		window.showSelectServerPage (true);
		
		window.updateLateServerList(serverManager.ServerLateList);
	}
	//获取服务器状态返回	
	public void GetServerStatusBack()
	{
		if(window == null)
			return;
		// Waits until the resource has finished loading before showing the enter-game page.
		if(!LoadOver)
		{
			return;
		}
		window.ShowEnterGamePage (serverManager.servername);
	}
	
	//获取服务器维护信息返回
	public void GetServerWHinfoBack()
	{
		SystemMessageManager.GetInst ().Msg (serverManager.serverWHStr, false, false);
	}
	
	public void SendLogin(byte flag=0)
	{
		// On a platform, flag 0 opens the platform login; any other value sends at once through
		// login with that flag as auto.
		if(!PlatformManager.instance.IsDefaultPlatform()){
			if(flag == 0){
				PlatformManager.instance.CurrPlatform.OnLogin-=login;
				PlatformManager.instance.CurrPlatform.OnLogin+=login;
				PlatformManager.instance.ShowPlatformLogin();
			}
			else{
				login(flag);
			}
		}
		else{
			// On the default platform the window's fields, when open, replace the stored
			// credentials before sending.
			if(window !=null)
			{
				ConstantConfig.STR_PLAYER_NAME = window.userAccout;
				ConstantConfig.STR_PLAYER_PASSWORD = window.userPassword;
			}
			
			SendLoginMsg(ConstantConfig.STR_PLAYER_NAME, ConstantConfig.STR_PLAYER_PASSWORD, ConstantConfig.SERVER_ID, SystemInfo.deviceUniqueIdentifier,flag);
		}
	}

	public void re116()
	{
		WaitWindowManager.GetInstance ().WaitAnimCon (false);
		isUseZmc = true;

		if(window != null){
			window.re118(true);
		}
	}

	public void re118(int isInGame)
	{
		// With isInGame 1, the reconnect screen is turned off and the wait animation starts. Any
		// other value shows the reconnect screen.
		isUseZmc = (isInGame == 1) ? false : true;
		if(window != null){
			if(isUseZmc){
				window.re118(false);
			}
			else{
				WaitWindowManager.GetInstance ().WaitAnimCon (true);
			}
		}
	}
	
	//发送激活码
	public void SendJiHuoMa(string str)
	{
		RequestCommand request = new RequestCommand();
		// Command 117 carries only the code string.
		request.add(117);
		request.add(str);

		Net.VSendMessage (request);
	}
	
	public void SendLoginMsg(string strLogin,string passWord,int serverId,string mobileId,byte auto)
	{
		if(SendLoginFlag)
			return;

		SendLoginFlag = true;
		
		Debug.Log("---------userid(playerName)---------:"+strLogin);
		// The account name is saved, and the stored password is overwritten with an empty string.
		PlayerPrefs.SetString("playerName", strLogin);
		PlayerPrefs.SetString("passWord", string.Empty);
		
		ConstantConfig.STR_PLAYER_NAME = strLogin;
		ConstantConfig.STR_PLAYER_PASSWORD = passWord;

		RequestCommand request = new RequestCommand();
		// Fields in order: command id, account, password, server id, device id, auto flag,
		// platform index, device info, timestamp. int.Parse throws if the platform index is not
		// numeric.
		request.add(114);
		request.add(strLogin);
		request.add(passWord);
		request.add(serverId);
		request.add(mobileId);
		request.add(auto);
		request.add(int.Parse(PlatformManager.instance.GetPlatformIndex()));
		request.add(GetInfo());
		request.add(ConstantConfig.STR_TIMESTAMP);
		Net.VSendMessage (request);
	}
	/// <summary>
	/// Builds the same 114 layout as SendLoginMsg but reads the credentials from ConstantConfig. It
	/// saves STR_PLAYER_ID as playerName and, when auto is 1, sends STR_PLAYER_CODE in place of the
	/// password.
	/// </summary>
	private void login(byte auto=0){
		if(SendLoginFlag)
			return;
		
		SendLoginFlag = true;

		string l = ConstantConfig.STR_PLAYER_NAME;
		string p = ConstantConfig.STR_PLAYER_PASSWORD;
		string time = ConstantConfig.STR_TIMESTAMP;
		PlayerPrefs.SetString("playerName", ConstantConfig.STR_PLAYER_ID);
		PlayerPrefs.SetString("passWord",string.Empty);

		RequestCommand request = new RequestCommand();
		request.add(114);
		request.add(l);
		if(auto == 1)
			request.add(ConstantConfig.STR_PLAYER_CODE);
		else
			request.add(p);
		request.add(ConstantConfig.SERVER_ID);
		request.add(SystemInfo.deviceUniqueIdentifier);
		request.add(auto);
		request.add(int.Parse(PlatformManager.instance.GetPlatformIndex()));
		request.add(GetInfo());
		request.add(time);

		Debug.LogError("---------------------->SendLoginMsg  playerName:"+ConstantConfig.STR_PLAYER_NAME + "     newName:"+l+"    time:"+ConstantConfig.STR_TIMESTAMP);
		Net.VSendMessage (request);
	}

	private string GetInfo(){
		// Pipe-separated fields: version, device model, OS, resolution such as 1920x1080, system
		// memory in MB, and network ("wifi" when GetNetWorkType returns 1, otherwise the mobile
		// type), then carrier.
		return FileUnZipManager.GetIns().verNum+"|"+SystemInfo.deviceModel+"|"+SystemInfo.operatingSystem+"|"+Screen.currentResolution.width+"x"+Screen.currentResolution.height+"|"+SystemInfo.systemMemorySize+"|"+((PlatformManager.instance.GetNetWorkType()==1)?"wifi":PlatformManager.instance.GetMobileType())+"|"+PlatformManager.instance.GetCarrierType();
	}
}
