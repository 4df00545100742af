// Stand-in for the PoolManager library (Path-o-logical Games): SpawnPool, a pool of prefab pools
// under one GameObject, each known by its name. Spawn takes an instance from the named prefab
// pool; Despawn hides it again (at once or after some seconds) for the next Spawn.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool : MonoBehaviour
{
	public string poolName = string.Empty;
	// Called with a prefab pool's name when OnDestroyPrefabPool has destroyed it.
	public Action<string> OnDestroyPool;
	// The prefab pools' settings, as set up for this pool.
	public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

	private readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

	private void Awake()
	{
		if (string.IsNullOrEmpty(poolName))
		{
			poolName = name;
		}
		PoolManager.Pools.Add(this);
	}

	private void OnDestroy()
	{
		PoolManager.Pools.Remove(this);
	}

	// Adds pp (by its name) and makes its preloaded instances.
	public void CreatePrefabPool(PrefabPool pp)
	{
		prefabPools[pp.prefabName] = pp;
		pp.Preload(transform);
	}

	// Destroys the prefab pool named name with all its instances, then calls OnDestroyPool.
	public void OnDestroyPrefabPool(string name)
	{
		PrefabPool pp;
		if (!prefabPools.TryGetValue(name, out pp))
		{
			return;
		}
		prefabPools.Remove(name);
		_perPrefabPoolOptions.Remove(pp);
		pp.DestroyAll();
		if (OnDestroyPool != null)
		{
			OnDestroyPool(name);
		}
	}

	public bool IsHavePrefab(string name)
	{
		return prefabPools.ContainsKey(name);
	}

	// A shown instance of the prefab pool named name, or null.
	public Transform Spawn(string name)
	{
		PrefabPool pp;
		if (!prefabPools.TryGetValue(name, out pp))
		{
			return null;
		}
		return pp.Spawn(transform);
	}

	public bool IsSpawned(Transform inst)
	{
		foreach (PrefabPool pp in prefabPools.Values)
		{
			if (pp.spawned.Contains(inst))
			{
				return true;
			}
		}
		return false;
	}

	// Hides inst under parent for the next Spawn.
	public void Despawn(Transform inst, Transform parent)
	{
		foreach (PrefabPool pp in prefabPools.Values)
		{
			if (pp.Despawn(inst, parent))
			{
				return;
			}
		}
	}

	public void Despawn(Transform inst, float seconds)
	{
		Despawn(inst, seconds, transform);
	}

	public void Despawn(Transform inst, float seconds, Transform parent)
	{
		StartCoroutine(DespawnLater(inst, seconds, parent));
	}

	// Hides every spawned instance under the pool.
	public void DespawnAll()
	{
		foreach (PrefabPool pp in prefabPools.Values)
		{
			foreach (Transform inst in pp.spawned.ToArray())
			{
				pp.Despawn(inst, transform);
			}
		}
	}

	private IEnumerator DespawnLater(Transform inst, float seconds, Transform parent)
	{
		yield return new WaitForSeconds(seconds);
		Despawn(inst, parent);
	}
}
