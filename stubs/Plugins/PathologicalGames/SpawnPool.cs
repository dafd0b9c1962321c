// Stand-in for PathologicalGames PoolManager's SpawnPool: Spawn instantiates a prefab under the pool (or reuses one it despawned), Despawn deactivates the instance for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		private readonly Dictionary<string, Transform> prefabs_ = new Dictionary<string, Transform>();
		private readonly Dictionary<Transform, string> spawned_ = new Dictionary<Transform, string>();
		private readonly List<Transform> despawned_ = new List<Transform>();

		public Transform Spawn(Transform prefab)
		{
			prefabs_[prefab.name] = prefab;
			return Spawn(prefab.name);
		}

		// A prefab this pool has not spawned before is the host's prefab of that name (the pools that
		// the inspector would have set up).
		public Transform Spawn(string prefab_name)
		{
			Transform instance = despawned_.Find(t => t != null && spawned_[t] == prefab_name);
			if (instance != null) {
				despawned_.Remove(instance);
			} else {
				Transform prefab;
				if (!prefabs_.TryGetValue(prefab_name, out prefab) && Resources.Load<GameObject>(prefab_name) is GameObject asset) {
					prefab = prefabs_[prefab_name] = asset.transform;
				}
				if (prefab == null) {
					Debug.LogError("SpawnPool " + name + ": no prefab named " + prefab_name);
					return null;
				}
				instance = ((GameObject)Instantiate(prefab.gameObject)).transform;
				instance.parent = transform;
				spawned_[instance] = prefab_name;
			}
			PoolManagerUtils.SetActive(instance.gameObject, true);
			return instance;
		}

		public void Despawn(Transform instance)
		{
			if (instance == null || !spawned_.ContainsKey(instance) || despawned_.Contains(instance)) {
				return;
			}
			PoolManagerUtils.SetActive(instance.gameObject, false);
			instance.parent = transform;
			despawned_.Add(instance);
		}

		public void DespawnAll()
		{
			foreach (Transform instance in new List<Transform>(spawned_.Keys)) {
				Despawn(instance);
			}
		}
	}

	public class SpawnPoolsDict : Dictionary<string, SpawnPool>
	{
	}
}
