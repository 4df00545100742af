/*
 * Wraps the pool registered as "obj" in PoolManager.Pools: it creates one prefab pool per resource
 * name and configures it from a PoolRes chosen by type. It spawns and despawns instances through
 * that pool. GetInst creates the single instance and binds to the pool, so that pool must exist
 * first. m_dPrefabPool keeps a record of the pools made here, and OnDestroyPool drops a pool's
 * entry and unloads its asset bundle when the pool is destroyed. Names are compared after
 * RemoveExtension.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 工程中cache变cache1
    /// cache1---其实可以认为是Root
    /// obj---可以理解为pool
    /// </summary>
    public class ObjectPoolManager
    {
        private static ObjectPoolManager m_iInstance;

        private Transform m_tRootTran; //缓存池root
        private SpawnPool m_cSpawnPool; //缓存池拥有的pool
        /// <summary>
        /// Created on first AddPrefabPool; RemovePrefabPool and RemovePrefabPoolAll check it for
        /// null before use.
        /// </summary>
        private Dictionary<string, PrefabPool> m_dPrefabPool; //缓存池下的多个池子 每个池子下对应的多个缓存的克隆体
        //工程中默认定义的，可以用配表替换
        private Dictionary<int, PoolRes> m_dPoolRes = new Dictionary<int, PoolRes>();

        public static ObjectPoolManager GetInst()
        {
            if (m_iInstance == null)
            {
                m_iInstance = new ObjectPoolManager();
                m_iInstance.Init();
            }
            return m_iInstance;
        }

        private void Init()
        {
            ///初始化缓存池
            //"obj" 工程中是cache1
            m_cSpawnPool = PoolManager.Pools["obj"];
            m_tRootTran = m_cSpawnPool.gameObject.transform;
            // The spawn pool calls back here when it destroys a prefab pool, so the record and the
            // bundle are released together.
            m_cSpawnPool.OnDestroyPool = OnDestroyPool;
        }

        //缓存池被销毁的时候要做的内容，即where要加载的东西
        private void OnDestroyPool(string name)
        {
            if (string.IsNullOrEmpty(name)) return;
            if (m_dPrefabPool.ContainsKey(name))
            {
                m_dPrefabPool.Remove(name);
            }

            // The pool name is passed as the bundle path, so pools are named by resource path.
            ResourceLoad.UnLoadAssetBundle(name, null, true);
        }

        public void ResetRoot(Transform tran)
        {

            // Without a root the transform is detached to the scene root.
            if (m_tRootTran == null)
            {
                tran.parent = null;
            }
            else
            {
                tran.parent = m_tRootTran;
            }
        }

        //创建预制池
        public void CreatePrefabPool(Transform tran, string name, int type)
        {
            // AddPrefabPool returns null for a name already in use, so a second call is ignored
            // and the existing pool keeps its settings.
            PrefabPool pp = AddPrefabPool(tran, name);
            if (pp != null)
            {
                SetPrefabPoolProperty(pp, type);
            }
        }

        //添加某池预制体
        private PrefabPool AddPrefabPool(Transform tran, string name)
        {
            if (m_dPrefabPool == null)
            {
                m_dPrefabPool = new Dictionary<string, PrefabPool>();
            }

            if (m_dPrefabPool.ContainsKey(name))
            {
                return null;
            }
            PrefabPool pp = new PrefabPool(tran, name);
            m_dPrefabPool.Add(name, pp);

            // The pool is added to the spawn pool's options list here; SetPrefabPoolProperty
            // creates it afterward.
            m_cSpawnPool._perPrefabPoolOptions.Add(pp);
            return pp;
        }

        //设置某种预制体 cpu?
        private void SetPrefabPoolProperty(PrefabPool pp, int type)
        {
            if (pp == null)
            {
                return;
            }
            //根据类型看限制数目设置？
            PoolRes pr = GetPoolResInfo(type);

            // All limit and cull settings are copied before CreatePrefabPool, so the pool starts
            // with the values for its type.
            pp.preloadAmount = pr.preloadAmount;
            pp.limitInstances = pr.limitInstances;
            pp.limitFIFO = pr.limitFIFO;
            pp.limitAmount = pr.limitAmount;
            pp.autoGrowthLimitAmount = pr.autoGrowthLimitAmount;
            pp.autoGrowthLANum = pr.autoGrowthLANum;
            pp.cullDespawned = pr.cullDespawned;
            pp.cullAbove = pr.cullAbove;
            pp.cullDelay = pr.cullDelay;
            pp.cullMaxPerPass = pr.cullMaxPerPass;

            m_cSpawnPool.CreatePrefabPool(pp);
        }

        //移除预制体
        public bool RemovePrefabPool(string name)
        {
            // Only pools created through this class are destroyed; the method returns true then.
            if (m_cSpawnPool != null && m_dPrefabPool != null && m_dPrefabPool.ContainsKey(name))
            {
                m_cSpawnPool.OnDestroyPrefabPool(name);
                return true;
            }

            //当加载完正在加载的时候移除池时
            if (ResourceLoad.GetIns().IsDownLoadPool(name))
            {
                ResourceLoad.GetIns().RemoveDownLoadPool(name);
            }
            return false;
        }

        //移除所有预制
        public bool RemovePrefabPoolAll(bool flag)
        {
            if (m_cSpawnPool != null && m_dPrefabPool != null)
            {
                //池对应的预制体克隆对象！
                List<string> prefabPoolList = new List<string>(m_dPrefabPool.Keys);
                if (flag)
                {
                    for (int i = 0; i < prefabPoolList.Count; i++)
                    {
                        RemovePrefabPool(prefabPoolList[i]);
                    }
                    // Returns true only after removing all pools; the cull-only branch and the
                    // no-pool case return false.
                    return true;
                }
                else
                {
                    for (int i = 0; i < prefabPoolList.Count; i++)
                    {
                        //不销毁不用的
                        m_dPrefabPool[prefabPoolList[i]].PrefabCullDespawned();
                    }
                }
            }
            return false;
        }
        //是否包含预制体
        public bool IsHavePrefab(string name)
        {
            if (m_cSpawnPool != null && !string.IsNullOrEmpty(name))
            {
                // Names are normalized the same way as in GetSpawn, so "Res/A/B.prefab" and "A/B"
                // find the same pool.
                name = RemoveExtension(name);
                return m_cSpawnPool.IsHavePrefab(name);
            }
            return false;
        }

        #region 得到 生成的 取回的 预制体(有优先选择 如果池子不存在 check就加一个吧？就不用new sth 了？)
        //优先尝试不判空new obj 其实不用
        public Transform GetSpawn(string name)
        {
            if (IsHavePrefab(name))
            {
                Transform tran = m_cSpawnPool.Spawn(RemoveExtension(name));
                return tran;
            }
            // Returns null when no pool exists for the name, so callers must load and instantiate
            // the resource themselves.
            return null;
        }

        public bool IsSpawned(Transform tran)
        {
            if (m_cSpawnPool != null)
            {
                return m_cSpawnPool.IsSpawned(tran);
            }
            return false;
        }

        public void Despawn(Transform tran)
        {
            if (m_cSpawnPool != null)
            {
                // Without a parent argument the instance goes back under the pool root.
                m_cSpawnPool.Despawn(tran, m_tRootTran);
            }
        }

        public void Despawn(Transform tran, Transform parent)
        {
            if (m_cSpawnPool != null)
            {
                m_cSpawnPool.Despawn(tran, parent);
            }
        }

        public void Despawn(Transform tran, float seconds)
        {
            if (m_cSpawnPool != null)
            {
                m_cSpawnPool.Despawn(tran, seconds);
            }
        }

        public void Despawn(Transform tran, float seconds, Transform parent)
        {
            if (m_cSpawnPool != null)
            {
                m_cSpawnPool.Despawn(tran, seconds, parent);
            }
        }

        //全部都没用了
        public void DespawnAll()
        {
            if (m_cSpawnPool != null)
            {
                m_cSpawnPool.DespawnAll();
            }
        }
        #endregion

        #region 关联 核心调用的方法 
        //不同类型区别对待？
        private PoolRes GetPoolResInfo(int type)
        {
            // Settings are built once per type and shared, so changing a returned PoolRes affects
            // every later pool of that type.
            if (m_dPoolRes.ContainsKey(type))
            {
                return m_dPoolRes[type];
            }

            PoolRes pr = new PoolRes();
            switch (type)
            {
                // Type 1 sets cullAbove to 1; types 2 and all others use 0; the other fields keep
                // their PoolRes defaults.
                case 1:
                    pr.cullAbove = 1;
                    break;
                case 2:
                default:
                    pr.cullAbove = 0;
                    break;
            }
            m_dPoolRes.Add(type, pr);

            return pr;
        }
        public bool IsNeedPool(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;

            // A resource is pooled only when its normalized path has an entry in the pool table.
            path = RemoveExtension(path);
            return TableManager.GetPoolManager(path) != null;
        }
        public string RemoveExtension(string path)
        {
            if (string.IsNullOrEmpty(path)) return path;
            // Example: "Res/Role\\A.prefab" loses the prefix, then everything from the last dot,
            // then backslashes become slashes, giving "Role/A".
            if (path.StartsWith("Res/"))
            {
                path = path.Remove(0, ("Res/").Length);
            }
            // The last dot is found anywhere in the string, so a path with a dot only in a folder
            // name is cut at that folder.
            if (path.LastIndexOf(".") != -1)
            {
                path = path.Remove(path.LastIndexOf("."));
            }

            path = path.Replace('\\', '/');
            return path;
        }
        public void RemoveDownLoadPool(string path)
        {
            string name = RemoveExtension(path);
            ResourceLoad.GetIns().RemoveDownLoadPool(name);

        }
        #endregion
    }
}
