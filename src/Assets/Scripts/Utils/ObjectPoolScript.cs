/*
 * Keeps per-prefab lists of inactive instances, prefilled at Awake with each entry's Count copies,
 * and hands them out by prefab name. Pool is built from Entries at Awake and is paired with it by
 * index. Objects that are handed out get a PooledObjectScript pointing back here, and its Repool
 * returns them through PoolObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolScript : MonoBehaviour
{
	public Transform DefaultParentTransform;
	public List<ObjectPoolEntry> Entries;

	[HideInInspector]
	public List<GameObject>[] Pool;

	protected GameObject _poolContainer;

	public static ObjectPoolScript instance { get; private set; }

	private void Awake()
	{
		// The most recently awakened pool becomes the static instance.
		instance = this;
		_poolContainer = gameObject;

		Pool = new List<GameObject>[Entries.Count];

		for (var i = 0; i < Entries.Count; i++)
		{
			var entry = Entries[i];
			Pool[i] = new List<GameObject>();
			for (var j = 0; j < entry.Count; j++)
			{
				if (entry.Prefab != null)
				{
					GameObject o;
					o = Instantiate(entry.Prefab) as GameObject;
					o.SetActive(false);
					// Matches the prefab name, which PoolObject uses to find the object's list.
					o.name = entry.Prefab.name;
					PoolObject(o);
				}
			}
		}
	}

	public GameObject GetObjectForType(string objectType, bool onlyPooled, Transform container = null)
	{
		for (var i = 0; i < Entries.Count; i++)
		{
			GameObject prefab = Entries[i].Prefab;
			if (prefab == null)
			{
				continue;
			}
			if (prefab.name != objectType)
			{
				continue;
			}
			GameObject obj = null;
			// Takes the oldest pooled object; if there is none and onlyPooled is true, the search
			// goes on to later entries and may return null.
			if (Pool[i].Count > 0)
			{
				obj = Pool[i][0];
				Pool[i].RemoveAt(0);
				obj.SetActive(true);
			}
			else if (!onlyPooled)
			{
				obj = Instantiate(Entries[i].Prefab) as GameObject;
				obj.name = Entries[i].Prefab.name;
			}

			if (obj != null)
			{
				if (container != null)
				{
					obj.transform.parent = container;
				}
				else
				{
					obj.transform.parent = DefaultParentTransform;
				}

				if (obj.GetComponent<PooledObjectScript>() == null)
				{
					// Added only once, so an object taken again keeps its existing component.
					var pooledObj = obj.AddComponent<PooledObjectScript>();
					pooledObj.ObjectPool = this;
				}
				
				return obj;
			}
		}
		
		return null;
	}

	public void PoolObject(GameObject obj)
	{
		for (var i = 0; i < Entries.Count; i++)
		{
			if (Entries[i].Prefab == null)
			{
				continue;
			}
			if (!Entries[i].Prefab.name.Equals(obj.name))
			{
				continue;
			}
			obj.transform.parent = _poolContainer.transform;
			obj.SetActive(false);
			Pool[i].Add(obj);
			return;
		}
		// An object whose name matches no entry is destroyed instead of pooled.
		Destroy(obj);
	}

	[Serializable]
	public class ObjectPoolEntry
	{
		[SerializeField]
		public GameObject Prefab;

		[SerializeField]
		public int Count;
	}
}
