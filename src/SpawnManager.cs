using System.Collections.Generic;
using UnityEngine;

// Pools the objects the spawners place, one pool for each SpawnType.
public class SpawnManager : MonoBehaviour {
	public static SpawnManager instance;
	// One prefab for each SpawnType, in the order of the enum.
	public GameObject[] prefabs;
	private Dictionary<SpawnType, Stack<GameObject>> pools = new Dictionary<SpawnType, Stack<GameObject>>();
	private Dictionary<GameObject, SpawnType> spawnTypes = new Dictionary<GameObject, SpawnType>();

	void Awake()
	{
		instance = this;
	}

	// Hands out an inactive object of that type, made from its prefab when the pool is empty.
	public GameObject GetSpawnObject(SpawnType type)
	{
		if (pools.ContainsKey(type) && pools[type].Count > 0)
		{
			return pools[type].Pop();
		}
		GameObject obj = Instantiate(prefabs[(int)type]) as GameObject;
		obj.SetActive(false);
		spawnTypes[obj] = type;
		return obj;
	}

	public void PutbackSpawnObject(GameObject obj)
	{
		// A spawner's slot that was never filled is handed back as null.
		if (obj == null)
		{
			return;
		}
		obj.SetActive(false);
		SpawnType type = spawnTypes[obj];
		if (!pools.ContainsKey(type))
		{
			pools[type] = new Stack<GameObject>();
		}
		pools[type].Push(obj);
	}
}
