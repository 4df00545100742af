// Stand-in for the PoolManager library (Path-o-logical Games): PoolManager, the list of spawn
// pools by name. A pool registers itself when it wakes; asking for a pool that no scene object
// holds creates it (a GameObject of that name with a SpawnPool).
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public class SpawnPoolsDict
	{
		private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool pool;
				if (!pools.TryGetValue(poolName, out pool) || pool == null)
				{
					GameObject go = new GameObject(poolName);
					Object.DontDestroyOnLoad(go);
					pool = go.AddComponent<SpawnPool>();
					pool.poolName = poolName;
					pools[poolName] = pool;
				}
				return pool;
			}
		}

		internal void Add(SpawnPool pool)
		{
			pools[pool.poolName] = pool;
		}

		internal void Remove(SpawnPool pool)
		{
			SpawnPool registered;
			if (pools.TryGetValue(pool.poolName, out registered) && registered == pool)
			{
				pools.Remove(pool.poolName);
			}
		}
	}

	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}
