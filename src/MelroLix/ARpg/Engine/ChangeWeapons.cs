/*
 * Loads a weapon prefab for a character, attaches it to the GORoot's weapon container and makes
 * parts of it follow named body bones each frame. ChangeWeapon builds the bundle path and starts
 * the load. OnLoadOK then instantiates the weapon, binds its children to bones, queues
 * ChangeWeaponOK and tries the effect bundle. Init must supply the GORoot before a load completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Engine
{
	public class BindWeapon
	{
		public Transform boneTrm;
		public Transform weaponTrm;
		public string boneName;
	}

	/// <summary>
	/// Weapon factory.
	/// </summary>
	public class ChangeWeapons : IResetable
	{
		string currUrl = StringHelper.EmptyString;

		bool _visible = true;
		GORoot goRoot;
		string effUrl;
		List<BindWeapon> bindList = new List<BindWeapon>();
		public bool showEffect = true; //是否显示武器特效

		int indexId = 0;
		public void Init(GORoot goRoot,int indexId)
		{
			this.goRoot = goRoot;
			this.indexId = indexId;
		}

		/// <summary>
		/// Copies world position and rotation from each bound bone to its weapon part; bindings
		/// with a destroyed end are skipped.
		/// </summary>
		public void Update(float deltaTime)
		{
			//同步武器和骨骼
			if (bindList.Count > 0)
			{
				for (int i = 0; i < bindList.Count; ++i)
				{
					if (bindList[i].boneTrm != null && bindList[i].weaponTrm != null)
					{
						bindList[i].weaponTrm.position = bindList[i].boneTrm.position;
						bindList[i].weaponTrm.rotation = bindList[i].boneTrm.rotation;
					}
				}
			}
		}

		/// <summary>
		/// Setting a new value shows or hides the whole weapon container at once.
		/// </summary>
		public bool visible
		{
			get{return _visible;}
			set
			{
				if (value != _visible)
				{
					_visible = value;
					RefreshVisible();
				}
			}
		}
		void RefreshVisible()
		{
			if (goRoot != null && goRoot.weaponContainer != null)
				goRoot.weaponContainer.SetActive(_visible);
		}
		#region IResetable implementation

		public void VRelease()
		{
			this.ClearWeapon(true);
		}

		#endregion
		/// <summary>
		/// 清理武器
		/// </summary>
		public void ClearWeapon(bool unload = false)
		{
			if (unload)
			{
				ResourceLoad.UnLoadAssetBundle(currUrl, OnLoadOK);
				ResourceLoad.UnLoadAssetBundle(effUrl, OnLoadEffectOK);
			}
			bindList.Clear();
			currUrl = StringHelper.EmptyString;

			if(this.goRoot != null)
				goRoot.RemoveWeapon();
		}

		public void ChangeWeapon(int weaponID, int occupation,bool isTransLucence = false)
		{
			// Id 0 means no weapon: the old one is removed without unloading and OK is reported at
			// once.
			if (weaponID == 0)
			{
				ClearWeapon(false);//不需要释放.
				SendChangeWeaponOK();
				return;
			}
			ClearWeapon(true);
			string occ = TTools.GetOccupation(occupation);
			if(isTransLucence)
				weaponID = 99;
			// Weapon 7 gives '.../wuqi/{occ}/07/{occ}_weapon_07', with occ from
			// TTools.GetOccupation. The translucent flag forces id 99.
			string path = string.Format("ArtRes/SkeletonMesh/Public/Prefab/wuqi/{0}/{1}/{2}_weapon_{3}", occ, weaponID.ToString("00"), occ, weaponID.ToString("00"));

			if (string.Equals(currUrl,path))
			{
				//因为切换武器基本上都被清理掉了.这个可能会出问题,切换武器失效.
				return;//一样的武器不需要load.
			}
			this.currUrl = path;
			ResourceLoad.Load(currUrl, OnLoadOK, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, Int32.MaxValue, true);
		}

		void OnLoadOK(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
		{
			// A null asset or a missing root unloads everything instead of attaching.
			if (obj == null || goRoot == null || goRoot.root == null)
			{
				ClearWeapon(true);//可能武器替换了.也可能其它原因.

				return;
			}
			// ClearWeapon(false) empties currUrl, so the loaded URL is saved and restored for
			// later unloading.
			string loadedUrl = currUrl;
			ClearWeapon(false); //重复加载不卸载
			currUrl = loadedUrl;
			GameObject go = GameObject.Instantiate(obj) as GameObject;
           
			goRoot.AddWeapon(go);
			RefreshVisible();
           
			if (go == null || goRoot == null || goRoot.weaponContainer == null)
			{
				ClearWeapon(true);
				return;
            }
			Transform tempWeapon = null;
			// Only the container's first child is treated as the weapon.
			if (goRoot.weaponContainer.transform.childCount > 0)
			{
				tempWeapon = goRoot.weaponContainer.transform.GetChild(0);
			}
			if (tempWeapon == null)
			{
				ClearWeapon(true);
				return;
			}
			for (int i = 0, icnt = tempWeapon.childCount; i < icnt; ++i)
			{
				string tempName = tempWeapon.GetChild(i).name;
				// Only children with exactly four '_'-separated parts bind, and the fourth part
				// names the bone looked up under bodyctrl; 'a_b_c_Bip001' follows 'Bip001'. A
				// child stays unbound when its bone is missing or bodyctrl is null.
				string[] split = tempName.Split(new Char[] { '_' });
				if (split.Length != 4)
					continue;
				BindWeapon bindWeapon = new BindWeapon();
				if (goRoot.bodyctrl != null)
				{
					bindWeapon.boneTrm = TTools.GetChildByName(goRoot.bodyctrl.transform, split[3]);
					if (bindWeapon.boneTrm == null)
						continue;
					bindWeapon.boneName = split[3];
					bindWeapon.weaponTrm = tempWeapon.GetChild(i);
					bindList.Add(bindWeapon);
				}
			}
			SendChangeWeaponOK();

			TTools.SetLayerModel(goRoot.weaponContainer.transform, goRoot.weaponContainer.transform.parent.gameObject.layer);
			LoadEff();
		}

		/// <summary>
		/// With no effect URL or with showEffect off, a further ChangeWeaponOK is queued here after
		/// the one OnLoadOK sent.
		/// </summary>
		void LoadEff()
		{
			if (effUrl != null && effUrl != string.Empty && showEffect)
				ResourceLoad.Load(effUrl, OnLoadEffectOK, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, Int32.MaxValue, true);
			else
				SendChangeWeaponOK();
		}

		void OnLoadEffectOK(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
		{
			if (obj == null) return;
			GameObject eff = GameObject.Instantiate(obj) as GameObject;
			eff.name = "eff";

			Transform ttrans = eff.transform;
			// Walks backward so detaching and destroying 'hero' children keeps the remaining
			// indices valid.
			for (int i = ttrans.childCount - 1; i >= 0; --i)
			{
				Transform child = ttrans.GetChild(i);
				if (child.name == "hero")
				{
					child.parent = null;
					this.Destroy(child.gameObject);
				}
			}

			eff.transform.parent = goRoot.weaponContainer.transform;
			eff.SetActive(true);
            eff.transform.localScale = Vector3.one;
		}

		void SendChangeWeaponOK()
		{
			OnChangeWeaponOK olp = TEngineFactory.CreateCommand(CommandType.eCmdType_ChangeWeaponOK) as OnChangeWeaponOK;
			olp.indexId = indexId;
			CommandManager.GetIns().VQueueCommand(olp);
		}

		void Destroy(GameObject go)
		{
			if (go != null)
				GameObject.Destroy(go);
		}

		#region IResetable Implementation

		/// <summary>
		/// Clears bindings and references for pooled reuse without unloading bundles.
		/// </summary>
		public void ResetPoolItem()
		{
			if(this.bindList != null)this.bindList.Clear();
			this.showEffect = true;
			currUrl = StringHelper.EmptyString;
			effUrl = null;
			goRoot = null;
			_visible = true;
		}
		#endregion
	}
}
