/*
 * Reuses GameObjects so they are not created again each time. Spawn takes a parked object from the
 * queue keyed by the prefab's clone name, or creates one under the pool. It then activates the
 * object, refreshes its IPoolObject parts and returns the wanted component. Despawn parks an
 * object in the queue named after it and deactivates it.
 */
using System.Collections.Generic;
using Game.Code.Utilities;
using UnityEngine;

namespace Game.Code.Pool
{
	public class ObjectPool : ProtectTheCarSingleton<ObjectPool>
	{
		/// <summary>
		/// Unity names a copy made by Instantiate "&lt;prefab&gt;(Clone)", so this key matches the
		/// name that Despawn reads.
		/// </summary>
		private const string PREFABS_NAME_PATTERN = "{0}(Clone)";
		private readonly Dictionary<string, Queue<GameObject>> despawnedObjects = new Dictionary<string, Queue<GameObject>>();

		public T Spawn<T>(GameObject prefab) where T : Object
		{
			GameObject target;
			string key = GetPrefabKey(prefab);

			if (despawnedObjects.ContainsKey(key) && despawnedObjects[key].Count > 0)
			{
				target = despawnedObjects[key].Dequeue();
			}
			else
			{
				target = Instantiate(prefab, transform);
			}

			target.SetActive(true);

			// Every pooled object is refreshed on each spawn, whether it is new or reused,
			// including IPoolObject parts on children.
			var refreshables = target.GetComponentsInChildren<IPoolObject>();

			foreach (var refreshable in refreshables)
			{
				refreshable.Refresh();
			}

			if (typeof(T) == typeof(GameObject))
			{
				return target as T;
			}

			T component = target.GetComponent<T>();

			// A missing component is logged, and the object stays active with nothing returned for
			// it.
			if (component == null)
			{
				Debug.LogError("Can't find component in target object!");
			}

			return component;
		}

		public void Despawn(GameObject target)
		{
			// Uses the object's current name, so a renamed object goes to a queue that Spawn never
			// reads.
			string targetName = target.name;

			if (!despawnedObjects.ContainsKey(targetName))
			{
				despawnedObjects.Add(targetName, new Queue<GameObject>());
			}

			despawnedObjects[targetName].Enqueue(target);
			target.SetActive(false);
		}

		private string GetPrefabKey(GameObject prefab)
		{
			return string.Format(PREFABS_NAME_PATTERN, prefab.name);
		}
	}
}
