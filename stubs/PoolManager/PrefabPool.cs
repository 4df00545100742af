// Stand-in for the PoolManager library (Path-o-logical Games): PrefabPool, the instances of one
// prefab in a spawn pool. Despawned instances are hidden and spawned again before new ones are
// made. With limitInstances at most limitAmount exist: past it the limit grows by autoGrowthLANum
// (autoGrowthLimitAmount), or the oldest spawned instance is taken back (limitFIFO), or nothing
// is spawned.
using System.Collections.Generic;
using UnityEngine;

public class PrefabPool
{
	public Transform prefab;
	public string prefabName;

	// Instances made when the pool is created.
	public int preloadAmount = 1;
	public bool limitInstances = true;
	public int limitAmount = 1;
	public bool limitFIFO;
	public bool autoGrowthLimitAmount = true;
	public int autoGrowthLANum = 1;
	// Culling of despawned instances down to cullAbove (see PrefabCullDespawned).
	public bool cullDespawned = true;
	public int cullAbove;
	public int cullDelay = 30;
	public int cullMaxPerPass = 5;

	internal readonly List<Transform> spawned = new List<Transform>();
	internal readonly List<Transform> despawned = new List<Transform>();

	public PrefabPool(Transform prefab, string name)
	{
		this.prefab = prefab;
		prefabName = name;
	}

	private int Total
	{
		get { return spawned.Count + despawned.Count; }
	}

	// Destroys despawned instances until no more than cullAbove instances are left.
	public void PrefabCullDespawned()
	{
		while (despawned.Count > 0 && Total > cullAbove)
		{
			Transform inst = despawned[0];
			despawned.RemoveAt(0);
			if (inst != null)
			{
				Object.Destroy(inst.gameObject);
			}
		}
	}

	internal void Preload(Transform root)
	{
		while (Total < preloadAmount && (!limitInstances || Total < limitAmount))
		{
			Transform inst = Make(root);
			inst.gameObject.SetActive(false);
			despawned.Add(inst);
		}
	}

	// A shown instance under root, or null when the limit allows none.
	internal Transform Spawn(Transform root)
	{
		Transform inst;
		if (despawned.Count > 0)
		{
			inst = despawned[0];
			despawned.RemoveAt(0);
		}
		else if (!limitInstances || Total < limitAmount)
		{
			inst = Make(root);
		}
		else if (autoGrowthLimitAmount)
		{
			limitAmount += Mathf.Max(1, autoGrowthLANum);
			inst = Make(root);
		}
		else if (limitFIFO && spawned.Count > 0)
		{
			inst = spawned[0];
			spawned.RemoveAt(0);
		}
		else
		{
			return null;
		}
		inst.parent = root;
		inst.gameObject.SetActive(true);
		spawned.Add(inst);
		return inst;
	}

	internal bool Despawn(Transform inst, Transform parent)
	{
		if (!spawned.Remove(inst))
		{
			return false;
		}
		inst.gameObject.SetActive(false);
		inst.parent = parent;
		despawned.Add(inst);
		return true;
	}

	internal void DestroyAll()
	{
		foreach (Transform inst in spawned)
		{
			if (inst != null)
			{
				Object.Destroy(inst.gameObject);
			}
		}
		foreach (Transform inst in despawned)
		{
			if (inst != null)
			{
				Object.Destroy(inst.gameObject);
			}
		}
		spawned.Clear();
		despawned.Clear();
	}

	private Transform Make(Transform root)
	{
		GameObject go = Object.Instantiate(prefab.gameObject) as GameObject;
		go.name = prefab.name;
		go.transform.parent = root;
		return go.transform;
	}
}
