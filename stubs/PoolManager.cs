// Stand-in for the PathologicalGames PoolManager object pool, not the library itself: a pool registers
// itself under its name, makes copies of the prefab and keeps them.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames {

	public static class PoolManager {
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour {
		public string poolName;
		public readonly List<Transform> spawned = new List<Transform>();

		void Start() {
			PoolManager.Pools[poolName] = this;
		}

		public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation) {
			Transform copy = (Transform)Instantiate(prefab, position, rotation);
			spawned.Add(copy);
			return copy;
		}
	}
}
