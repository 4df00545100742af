/*
 * Keeps the player's owned titles in a static table shared with ChengHaoWindow and applies server
 * title messages to it. Each message updates the open window when there is one, or else updates
 * the shown title on the player's name bar. Opening the window binds its UI components and asks
 * for the player model. Closing it copies curWearChengHaoID into the player's shown-title list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;


namespace MelroLix.ARpg.Game
{
	public class ChengHaoWindowManager:BaseUIWindowManager 
	{
		private ChengHaoWindow m_aChengHaoWindow = null;
		private ChengHaoWindowData data;
		/// <summary>
		/// Owned titles keyed by id, shared with ChengHaoWindow; it stays null until
		/// ClearChengHaoInfo or AchieveChengHaoInfo creates it.
		/// </summary>
		public static Dictionary<int,Table_ChengHaoInfo> achieveChengHaoList;
		/// <summary>
		/// Server's worn-title id; it is set to -1 after a title is turned off.
		/// </summary>
		public int curWearChengHaoID = 0;
		
		/// <summary>
		/// Creates the manager lazily on first use, runs VInit once, and keeps it in UIManager.
		/// </summary>
		public static ChengHaoWindowManager GetInstance(){
			
			if (UIManager.chengHaoWindowManager == null)
			{
				UIManager.chengHaoWindowManager = new ChengHaoWindowManager();
				UIManager.chengHaoWindowManager.VInit();
			}
			return UIManager.chengHaoWindowManager;
		}

		public override void VInit ()
		{
			base.VInit ();
			strWindowName = "UI/ChenghaoWindow";
			nUIdepth = 6;
			FullScreen = true;
			LoadDiKuangWindow = true;
			WindowType = UIWindowType.CHENG_HAO;
		}

		/// <summary>
		/// The data components must be attached to the root and to both row templates before Init,
		/// because Init builds rows from them. The player model is only requested here;
		/// CreatePlayerPhotoOver later hands it to the window.
		/// </summary>
		protected override void LoadResObjOk (string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
		{
			base.LoadResObjOk (path, obj, parameter, isPoolRes);
			if(m_aObj!=null){
				m_aChengHaoWindow = new ChengHaoWindow();
				data =  UIObject.AddAndCreateConnection<ChengHaoWindowData>(m_aObj,null);
				tm = data;
				UIObject.AddAndCreateConnection<ChengHaoProperties>(data.moBanProp,null);
				UIObject.AddAndCreateConnection<ChengHaoTemp>(data.moBanTemp,null);

				m_aObj.transform.localPosition = new Vector3(-160000, -32000, -250);
				m_aChengHaoWindow.Init(data);
				AddWindowToList(m_aChengHaoWindow);
				CreatePlayerPhoto();
				ShortCutArrowWindowManager.GetInstance().ShowOrOpen(ShortCutArrowWindowManager.FromWindow.Chenghao);
			}
		}

		/// <summary>
		/// After tearing down the window and deleting the model actor, it syncs the shown title. A
		/// worn id above 0 is shown. A value of 0 with an empty list stores 0. A value of 0 that
		/// differs from the shown id keeps 0 only if the shown title is still owned and active, and
		/// otherwise empties the list. A value of -1 empties a non-empty list. The name bar is
		/// refreshed in each of these cases. Nothing is synced when there is no health window.
		/// </summary>
		public override void Close ()
		{
			IconManager.UnLoadResources (ResourcesReferenceTypeEnum.ChengHao);
            if (m_aChengHaoWindow != null) {
				RemoveWindowFromList(m_aChengHaoWindow);
			}

			base.Close ();
			ActorsManager.Instance.DelActor ((int)MelroLix.ARpg.Lib.EObjType.MONSTER, 99999,true);
			if(m_aChengHaoWindow!=null){
				m_aChengHaoWindow.Clean();
                m_aChengHaoWindow = null;
			}
			data = null;
			if (HealthWindowManager.GetInst ().GetWindow () == null)
				return;
			
			if (curWearChengHaoID > 0 && PlayerGameInfo.GetInst ().Data != null) {
				PlayerGameInfo.GetInst ().Data.ShowChengHao.Clear();
				PlayerGameInfo.GetInst ().Data.ShowChengHao.Add (curWearChengHaoID);
				HealthWindowManager.GetInst ().GetWindow ().SetPlayerCorpsName (PlayerGameInfo.GetInst ().Data.IndexID, 
				                                                               string.Empty);
			}else if(PlayerGameInfo.GetInst().Data!=null && curWearChengHaoID == 0 && PlayerGameInfo.GetInst().Data.ShowChengHao.Count<=0){
				PlayerGameInfo.GetInst().Data.ShowChengHao.Clear();
				PlayerGameInfo.GetInst().Data.ShowChengHao.Add(curWearChengHaoID);
				HealthWindowManager.GetInst().GetWindow().SetPlayerCorpsName(PlayerGameInfo.GetInst().Data.IndexID, string.Empty);	
			}else if(PlayerGameInfo.GetInst().Data!=null && curWearChengHaoID ==0 && curWearChengHaoID!=PlayerGameInfo.GetInst().Data.ShowChengHao[0]){
				if(achieveChengHaoList == null || !achieveChengHaoList.ContainsKey(PlayerGameInfo.GetInst().Data.ShowChengHao[0]) || !achieveChengHaoList[PlayerGameInfo.GetInst().Data.ShowChengHao[0]].isActivity){
					PlayerGameInfo.GetInst().Data.ShowChengHao.Clear();
				}else{
					PlayerGameInfo.GetInst().Data.ShowChengHao.Clear();
					PlayerGameInfo.GetInst().Data.ShowChengHao.Add(curWearChengHaoID);
				}
				HealthWindowManager.GetInst().GetWindow().SetPlayerCorpsName(PlayerGameInfo.GetInst().Data.IndexID, string.Empty);
			}else if(curWearChengHaoID == -1 && PlayerGameInfo.GetInst().Data!=null && PlayerGameInfo.GetInst().Data.ShowChengHao.Count>0){
				PlayerGameInfo.GetInst().Data.ShowChengHao.Clear();
				HealthWindowManager.GetInst().GetWindow().SetPlayerCorpsName(PlayerGameInfo.GetInst().Data.IndexID, string.Empty);	
			}

		}
		public void ClearChengHaoInfo()
		{
			if(achieveChengHaoList==null){
				achieveChengHaoList = new Dictionary<int, Table_ChengHaoInfo>();
			}else{
				achieveChengHaoList.Clear();
			}
		}


		/// <summary>
		/// ClearChengHaoInfo must run first: the table must exist, and Add throws on an id that is
		/// already present.
		/// </summary>
		public void InitChengHaoInfo(ChengHao_50000 cmdData){
			for(int i = 0 ;i<cmdData.listChengHao.Count;i++){
				achieveChengHaoList.Add(cmdData.listChengHao[i].id,cmdData.listChengHao[i]);
			}

			curWearChengHaoID = cmdData.id;

			if (PlayerGameInfo.GetInst ().Data != null) {
				PlayerGameInfo.GetInst ().Data.ShowChengHao.Clear ();
				PlayerGameInfo.GetInst ().Data.ShowChengHao.Add (cmdData.id);
			}
		}

		/// <summary>
		/// Uses only the first title in the message; it inserts a new entry or replaces an existing
		/// one.
		/// </summary>
		public void AchieveChengHaoInfo(ChengHao_50000 cmdData){
			if (achieveChengHaoList == null) {
				achieveChengHaoList = new Dictionary<int, Table_ChengHaoInfo> ();
			}
			if (achieveChengHaoList.ContainsKey (cmdData.listChengHao [0].id)) {
				achieveChengHaoList [cmdData.listChengHao [0].id] = cmdData.listChengHao [0];
			} else {
				achieveChengHaoList.Add (cmdData.listChengHao [0].id, cmdData.listChengHao [0]);
			}
			
		}

		/// <summary>
		/// Only titles that are still owned are handled. With no window open, the name bar is
		/// cleared when the removed title is the one shown first.
		/// </summary>
		public void RemoveChengHao(ChengHao_50000 cmdData){
			if(achieveChengHaoList == null)
				return;
			if(achieveChengHaoList.ContainsKey(cmdData.listChengHao[0].id)){
				achieveChengHaoList.Remove(cmdData.listChengHao[0].id);
				if(m_aChengHaoWindow!=null){
					m_aChengHaoWindow.RemoveChengHao(cmdData.listChengHao[0].id);
				}else{
					if(m_aChengHaoWindow == null && PlayerGameInfo.GetInst().Data!=null && 
					   PlayerGameInfo.GetInst().Data.ShowChengHao.Count>0){
						if(cmdData.listChengHao[0].id == PlayerGameInfo.GetInst().Data.ShowChengHao[0]){
							PlayerGameInfo.GetInst().Data.ShowChengHao.Clear();
						}
						if(HealthWindowManager.GetInst().GetWindow()!=null){
							HealthWindowManager.GetInst().GetWindow().SetPlayerCorpsName(PlayerGameInfo.GetInst().Data.IndexID, string.Empty);
						}
					}

				}
			}

		}

		/// <summary>
		/// Ignored for titles not owned. It records the new active flag, then either hands the
		/// change to the open window or, when the title was enabled, shows cmdData.id on the name
		/// bar.
		/// </summary>
		public void OpenOrCloseChenghao(ChengHao_50000 cmdData){//穿的消息
			if(achieveChengHaoList!=null &&
			   achieveChengHaoList.ContainsKey(cmdData.listChengHao[0].id)){
				achieveChengHaoList[cmdData.listChengHao[0].id].isActivity = cmdData.listChengHao[0].isActivity;
				if(cmdData.listChengHao[0].isActivity){
					curWearChengHaoID = cmdData.listChengHao[0].id;
				}else{
					curWearChengHaoID = -1;
				}

				if(m_aChengHaoWindow!=null){
					m_aChengHaoWindow.ReplaceChengHao(cmdData.listChengHao[0].id, 
					                                  cmdData.listChengHao[0].isActivity);
				}else{
					if(cmdData.listChengHao[0].isActivity){
						SpiritInfo sp = PlayerGameInfo.GetInst().Data;
						if(sp == null){
							return;
						}else{
							sp.ShowChengHao.Clear();
							sp.ShowChengHao.Add(cmdData.id);
							if(HealthWindowManager.GetInst().GetWindow()!=null){
								HealthWindowManager.GetInst().GetWindow().SetPlayerCorpsName(sp.IndexID, string.Empty);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// openOrClose is 1 to enable and 0 to hide; the reply comes back through
		/// OpenOrCloseChenghao.
		/// </summary>
		public void SendOpenOrCloseChengHao(int id, byte openOrClose){
			RequestCommand cmd = new RequestCommand();
			cmd.add (50002);//消息ID
			cmd.add (id);
			cmd.add (openOrClose);
			this.Net.VSendMessage(cmd);
		}

		private void CreatePlayerPhoto()
		{
			AddSelfPhotoCommand cmd = (AddSelfPhotoCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_AddSelfPhoto);
			CommandManager.GetIns().VQueueCommand(cmd);
		}

		public void CreatePlayerPhotoOver(){
			if(m_aChengHaoWindow!=null){
				m_aChengHaoWindow.CreatePlayerPhoto();
			}
		}

		/// <summary>
		/// A title with an icon and a given sprite shows the icon, hides the text object, and
		/// returns empty. Otherwise it hides the sprite and returns the name with an NGUI colour
		/// tag by quality: quality 1 and name X give [4096ff]X. Any other quality gives an empty
		/// string.
		/// </summary>
		public static string GetChengHaoColor (Table_ChengHaoInfo chInfo, GameObject go, UISprite sprite = null, ResourcesReferenceTypeEnum type = ResourcesReferenceTypeEnum.ChengHao)
		{
			if (chInfo == null)
				return string.Empty;
			if (chInfo.icon_id > 0 && sprite != null) {
				go.SetActive (false);
				sprite.gameObject.SetActive (true);
				IconManager.SetIcon (type, sprite, chInfo.icon_id, true);
				return string.Empty;
			} else {
				if (sprite != null) {
					sprite.gameObject.SetActive (false);
				} 
				go.SetActive (true);
				switch (chInfo.quality) {
				case 0:
					return String.Format ("{0}{1}", "[6cd950]", chInfo.name);
				case 1:
					return String.Format ("{0}{1}", "[4096ff]", chInfo.name);
				case 2:
					return String.Format ("{0}{1}", "[ac59ff]", chInfo.name);
				case 3:
					return String.Format ("{0}{1}", "[ff824c]", chInfo.name);
				}
			}
			return string.Empty;
		}
		public void PlaySoundGet(){
			SoundManager.Play(1512,WindowSoundSource.MainWindow,true);
		}
	}
}
