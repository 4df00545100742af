/*
 * Swaps body parts on a rigged model under parentTrm: part prefabs load from asset bundles and
 * their skinned meshes are rebound to the existing skeleton. Setup must run first. Change records
 * a request, and Update applies it through the currEquipInfoStr setter once the previous load is
 * done. DoChange sorts existing children into kept and deletable parts and loads only the missing
 * ones. OnLoaded and AddSkin count the loads down and queue the avatar-change commands at zero.
 * The second Change overload only toggles existing children, and ResetPoolItem restores defaults
 * for pooled reuse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Engine
{
	/// <summary>
	/// a role skins
	/// </summary>
	public class ChangeExplicit : IResetable
	{
		string requestEquipInfoStr;
		Transform parentTrm;
		string bipName = "Bip001";
		string folderName = "FS";

		int indexId;
		bool isChangePhotoShader = false;

		string[] skinNameList;
		string[] bipNameList;
		int totalLoadCount;

		SkinnedMeshRenderer sm;
		/** 当前正在执行的装备名称 */
		string _currEquipInfoStr = string.Empty;
		/** 上次加载是否完成 */
		bool isDone = true;
		List<string> partUrlList = new List<string>();
		List<string> dellist = new List<string>();
		List<string> needload = new List<string>();
		System.Action OnChangeShaderAction;
		#region Properties

		/// <summary>
		/// The setter ignores null and unchanged values; any other value becomes current and
		/// immediately starts DoChange.
		/// </summary>
		string currEquipInfoStr
		{
			get { return _currEquipInfoStr; }
			set
			{
				if (_currEquipInfoStr != value && value != null)
				{
					_currEquipInfoStr = value;
					this.DoChange();
				}
			}
		}

		#endregion

		#region Public Interfaces

		public ChangeExplicit() { }

		/// <summary>
		/// must call first!
		/// </summary>
		/// <param name="m_IndexId"></param>
		/// <param name="p_folderName"></param>
		/// <param name="p_bipName"></param>
		/// <param name="p_parentTrm"></param>
		public void Setup(int m_IndexId,string p_folderName, string p_bipName, Transform p_parentTrm, bool isChangePhotoShader = false)
		{
			this.indexId = m_IndexId;
			this.folderName = p_folderName;
			this.bipName = p_bipName;
			this.parentTrm = p_parentTrm;
			this.isChangePhotoShader = isChangePhotoShader;
		}

		/// <summary>
		/// Only armorID is used. The request, for example 'armor_5', is applied by a later Update,
		/// not here.
		/// </summary>
		public void Change(string faceID, string hairID, string armorID, string legID)
		{
			this.requestEquipInfoStr = string.Format("armor_{0}", armorID);
		}

		#endregion

		#region IResetable implementation
		/// <summary>
		/// Unloads every part bundle requested by the last DoChange and empties the part, delete
		/// and load lists.
		/// </summary>
		public void VRelease()
		{
			for (int i = 0; i < partUrlList.Count; ++i)
			{
				ResourceLoad.UnLoadAssetBundle(partUrlList[i], OnLoaded); 
			}
			partUrlList.Clear();
			dellist.Clear();
			needload.Clear();
		}
		#endregion


	
		/// <summary>
		/// Sets request and current to the same empty value without going through the setter, so no
		/// load starts and Update sees nothing to do.
		/// </summary>
		public void ClearSkin()
		{
			this.requestEquipInfoStr = StringHelper.EmptyString;
			this._currEquipInfoStr = StringHelper.EmptyString;
		}

		#region Private Localization

		/// <summary>
		/// Polls once per frame. While a part load is pending (isDone false), newer requests wait,
		/// and only the latest one is applied afterwards.
		/// </summary>
		public void Update(float deltaTime)
		{
			if (isDone)
			{
				if (this.requestEquipInfoStr != this.currEquipInfoStr)
					this.currEquipInfoStr = this.requestEquipInfoStr;
			}
		}

		/// <summary>
		/// Matches a child name against the '|'-separated bone names and treats 'shadow' as a bone
		/// too; such children are never deleted or counted as parts.
		/// </summary>
		private bool isBone(string name)
		{
			for(int i=0;i<bipNameList.Length;++i)
			{
				if (bipNameList[i] == name || string.Equals(name,"shadow")) return true; 
			}
			return false;
		}

		private bool isUsed(string name, string[] val)
		{
			for(int i=0;i<val.Length;++i)
			{
				if (string.Equals(name,val[i])) return true;
			}
			return false;
		}
		/// <summary>
		/// Needs Setup's parentTrm. Without it nothing happens and isDone stays true.
		/// </summary>
		void DoChange()
		{
			if (this.parentTrm == null) return;
			// VRelease empties needload and dellist first, so entries from the previous change
			// don't carry into this one.
			VRelease();
			isDone = false;
		
			bipNameList = bipName.Split(new char[] { '|' });
			partUrlList.Clear();
			this.skinNameList = this.currEquipInfoStr.Split(new char[] { '|' });
			totalLoadCount = 0;
			for (int i = 0; i < skinNameList.Length; ++i){
				needload.Add(skinNameList[i]);
			}
			GetNeedAndDel();//获得需要加载和不需要加载的图片
			totalLoadCount = needload.Count;//只加载需要加载的
			// When every requested part is already a child, the change finishes at once. Only the
			// shader on parentTrm's own SkinnedMeshRenderer is refreshed, and no completion
			// commands are queued.
			if (totalLoadCount == 0) {
				isDone = true;
				SkinnedMeshRenderer tempSm = this.parentTrm.GetComponent<SkinnedMeshRenderer>();
				if (tempSm != null) ChangeShader(tempSm.transform);
			}else
			{
				//load a new part.
				for (int i = 0; i < needload.Count; ++i)
				{
					// With folderName 'FS' and part 'armor_5' this gives
					// 'ArtRes/SkeletonMesh/Public/Prefab/FS/FS_armor_5'.
					string url = string.Format("ArtRes/SkeletonMesh/Public/Prefab/{0}/{1}_{2}",folderName,folderName,needload[i]);
					this.partUrlList.Add(url);
					int loadLayer = Int32.MaxValue;
					// The local player's own pawn loads with layer argument 2 instead of
					// Int32.MaxValue.
					if (ActorsManager.Instance.SelfPawn != null && ActorsManager.Instance.SelfPawn.ActorId == indexId)
						loadLayer = 2;
					ResourceLoad.Load(url, OnLoaded,null,null,ResourceLoad.LoadResEnum.ASSETBUNDLE, false, loadLayer, true); 
				}
			}
		}

		/// <summary>
		/// Each callback lowers totalLoadCount by one, directly on a failed instantiate and through
		/// AddSkin otherwise. The callback that reaches zero marks the change done and queues
		/// StartChangeAvatar, then ChangeAvaterOK, for this indexId.
		/// </summary>
		void OnLoaded(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
		{		
			if (this == null) return;
			if (this.parentTrm == null)
				return;

			GameObject tempObj = obj == null ? null : GameObject.Instantiate(obj) as GameObject;
			
			if (tempObj != null)
			{
				AddSkin(tempObj,path);
			}
			else
			{
				totalLoadCount--;
			}

			if (totalLoadCount == 0)
			{
				isDone = true;
				Game.OnStartChangeAvatar cmd2 = TEngineFactory.CreateCommand(CommandType.eCmdType_StartChangeAvatar) as Game.OnStartChangeAvatar;
				cmd2.indexId = indexId;
				CommandManager.GetIns().VQueueCommand(cmd2);

				Game.OnChangeAvaterOK cmd3 = TEngineFactory.CreateCommand(CommandType.eCmdType_ChangeAvaterOK) as Game.OnChangeAvaterOK;
				cmd3.indexId = indexId;
				CommandManager.GetIns().VQueueCommand(cmd3);
			}
		}

		/// <summary>
		/// 获得需要加载和不需要加载的图片
		/// </summary>
		void GetNeedAndDel()
		{
			// Bone children stay. Other children not named in skinNameList go to dellist for
			// RemoveSkin, and a name that is present drops out of needload so it is not loaded
			// again.
			for (int i = 0; i < this.parentTrm.childCount; ++i)
			{
				Transform tempTrm = parentTrm.GetChild(i);

				if (!isBone(tempTrm.name)){	
					if (!isUsed(tempTrm.name, skinNameList)){
						dellist.Add(tempTrm.name);
					}else{
						needload.Remove(tempTrm.name);
					}
				}
			}
		}

		/// <summary>
		/// 移除皮肤方法.
		/// </summary>
		void RemoveSkin()
		{
			// Also keeps in the sm field the SkinnedMeshRenderer of the first deleted part, so
			// AddSkin can reuse that old part's bone array.
			if (parentTrm == null ) return;
			sm = null;
			for (int i = 0; i < dellist.Count; ++i){
				Transform delTrm = TTools.GetChildByName(this.parentTrm, dellist[i]);
				if (delTrm != null)
				{
					if(sm == null)
						sm = delTrm.GetComponent<SkinnedMeshRenderer>();
					DestroyImmediate(delTrm.gameObject);
				}
			}
		}

		public void RemoveSkinByHide()
		{
			if(this.parentTrm == null || this.skinNameList == null)
				return;
			for(int i = 0;i<this.skinNameList.Length;++i)
			{
				Transform delTrm = TTools.GetChildByName(this.parentTrm, string.Format("{0}_{1}", this.folderName, this.skinNameList[i]));
				if (delTrm != null)
				{
					DestroyImmediate(delTrm.gameObject);
				}
			}
			this.skinNameList.Initialize();
		}

		/// <summary>
		/// 添加皮肤方法.
		/// </summary>
		/// <param name="srcobject"></param>
		void AddSkin(GameObject srcobject,string path)
		{
			// Takes the file name after the last slash, for example 'FS_armor_5', and deletes any
			// same-named child. It then looks for the part root, that name cut at its first dot,
			// inside the loaded object.
			if (string.IsNullOrEmpty(path))
				return;
			string p = path.Replace('\\', '/');
			int idx = p.LastIndexOf('/');
			string s = p.Substring(idx + 1, p.Length - idx - 1);
			string itemName = s;
			for (int i = 0; i < this.parentTrm.childCount; ++i)
			{
				Transform trm = this.parentTrm.GetChild(i);
				if (trm.name == itemName)
				{
					DestroyImmediate(trm.gameObject);
				}
			}
			string sinPartRootName = StringHelper.EmptyString;
			if (s.IndexOf(".") > 0)
			{
				sinPartRootName = s.Substring(0, s.IndexOf("."));
			}
			else
			{
				sinPartRootName = s;
			}
			Transform tempTrm = null;
			if (srcobject!=null)
			{
				tempTrm = TTools.GetChildByName(srcobject.transform, sinPartRootName);
			}

			if (tempTrm != null)
			{
				// The part root is moved under parentTrm at local (0, 1.5, 0) on the parent's
				// layer.
				tempTrm.transform.parent = this.parentTrm;
				tempTrm.gameObject.layer = this.parentTrm.gameObject.layer;
				tempTrm.transform.localPosition = new Vector3(0f, 1.5f, 0f);

				// This local sm shadows the field. RemoveSkin fills the field with an old part's
				// renderer; when one is found its bones are copied, otherwise each bone is looked
				// up by name under parentTrm.
				SkinnedMeshRenderer sm = tempTrm.GetComponent<SkinnedMeshRenderer>();
				if(sm != null)
				{
					RemoveSkin();
					if(this.sm != null)
					{
						sm.bones = this.sm.bones;
					}else{
						Transform[] bonetemp = new Transform[sm.bones.Length];
						for (int boneindex = 0; boneindex < sm.bones.Length; ++boneindex)
						{
							Transform find = TTools.GetChildByName(tempTrm.transform.parent, sm.bones[boneindex].name);
							bonetemp[boneindex] = find;
						}
						sm.bones = bonetemp;
					}
					SkinnedCloth sc = sm.GetComponent<SkinnedCloth>();
					if (sc != null) {
						sc.worldAccelerationScale = 0;
					}
					ChangeShader(sm.transform);
				}
			}
			// The rest of the loaded instance is destroyed at end of frame, and the count drops
			// whether or not a part root was found.
			DestroyObject(srcobject.gameObject);
			totalLoadCount--;
		}

		/// <summary>
		/// Acts only with isChangePhotoShader set. The swap is deferred 0.01 s through ZLib.Tick
		/// and checks the transform again when it runs, since it may be destroyed by then.
		/// </summary>
		void ChangeShader(Transform tran)
		{
			if(this.isChangePhotoShader)
			{
				this.OnChangeShaderAction =delegate(){
					if(tran != null)
						tran.renderer.material.shader = LoadRESManager.GetIns().GetShader("melrolix_hero_mobile_photo_SA");
				};
				ZLib.Tick.AddDelayCallback(this.OnChangeShaderAction,0.01f);
			}
		}

		void DestroyObject(GameObject go)
		{
			GameObject.Destroy(go);
		}

		void DestroyImmediate(GameObject go)
		{
			GameObject.DestroyImmediate(go);
		}

		#endregion

		#region IResetable Implements

		/// <summary>
		/// Restores the setup, request and FS-section fields to their defaults and empties the
		/// lists for pooled reuse; no bundles are unloaded here.
		/// </summary>
		public void ResetPoolItem()
		{
			bipName = "Bip001";
			requestEquipInfoStr = StringHelper.EmptyString;
			folderName = "FS";
			parentTrm = null;
			indexId = -1;
			isChangePhotoShader = false;
			_currEquipInfoStr = StringHelper.EmptyString;
			if(this.skinNameList != null)
				this.skinNameList.Initialize();
			if(this.bipNameList != null)
				this.bipNameList.Initialize();
			totalLoadCount = 0;
			isDone = true;
			if(this.partUrlList != null)
				this.partUrlList.Clear();
			if(this.dellist != null)
				this.dellist.Clear();
			if(this.needload != null)
				this.needload.Clear();
			this.sm = null;
			this.OnChangeShaderAction = null;
			m_ZhiYe = "Ds";
			m_ShowName = string.Empty;
			bipname = "Bip01";
			if(this.simpleSkinNameList != null)
				this.simpleSkinNameList.Clear();
			if(this.boneNameList != null)
				this.boneNameList.Clear();
		}

		#endregion

		#region 换装(挂载不同身体组件)--FS
		public string m_ZhiYe = "Ds";
		public string m_ShowName = StringHelper.EmptyString;
		//骨骼挂载名
		public string bipname = "Bip01";
		List<string> simpleSkinNameList = new List<string>();
		List<string> boneNameList =new List<string>();
		/// <summary>
		/// Works only on existing children. Every child is deactivated, then bone names from
		/// p_bipName, 'bone_hud', 'shadow' and names of the form zhiye_part are reactivated; 'Ds'
		/// with 'body|head' keeps 'Ds_body' and 'Ds_head'. An empty zhiye or equip returns without
		/// change, and an empty bone name defaults to 'Bip01'.
		/// </summary>
		public void Change(string p_zhiye, string p_equip, Transform _transfrom, string p_bipName="")
		{
			if (string.IsNullOrEmpty(p_zhiye) || string.IsNullOrEmpty(p_equip))
				return;
			if(string.IsNullOrEmpty(p_bipName))
				p_bipName = "Bip01";
			m_ZhiYe = p_zhiye;
			m_ShowName = p_equip;
			bipname = p_bipName;
			simpleSkinNameList.Clear();
			string[] tempSkinNames = m_ShowName.Split(new char[]{'|'});
			for (int i = 0; i < tempSkinNames.Length; i++)
			{
				simpleSkinNameList.Add(string.Format("{0}_{1}", m_ZhiYe, tempSkinNames[i]));
			}
			boneNameList.Clear();
			string[] tempBoneNames = bipname.Split(new char[]{'|'});
			for (int i = 0; i < tempBoneNames.Length; i++)
			{
				boneNameList.Add(tempBoneNames[i]);
			}

			int childCount = _transfrom.childCount;

			GameObject tempObject;
			for (int i = 0; i < childCount; i++)
			{
				tempObject = _transfrom.GetChild(i).gameObject;
				string tempsub = tempObject.name;
				tempObject.SetActive(false);
				//挂载节点
				if (boneNameList.IndexOf(tempsub) != -1)
				{
					tempObject.SetActive(true);
					continue;
				}
				//判断保留
				if (tempsub == "bone_hud")
				{
					tempObject.SetActive(true);
					continue;
				}
				if (string.Equals(tempsub, "shadow"))
				{
					tempObject.SetActive(true);
					continue;
				}
				//皮肤状态
				if (simpleSkinNameList.IndexOf(tempsub) != -1)
				{
					tempObject.SetActive(true);
				}
			}
		}
		#endregion
	}
}
