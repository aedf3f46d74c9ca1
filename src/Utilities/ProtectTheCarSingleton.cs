/*
 * Finds the single scene instance of T by searching all objects, and caches it once exactly one is
 * found.
 */
using UnityEngine;

namespace Game.Code.Utilities
{
	public class ProtectTheCarSingleton<T> : MonoBehaviour where T : Component
	{
		private static T mInstance;

		public static T Instance
		{
			get
			{
				if (mInstance != null) return mInstance;

				var objs = FindObjectsOfType (typeof (T)) as T[];

				if (objs != null)
				{
					// When no instance exists, a message is logged and null is returned, so
					// callers must check for null.
					if (objs.Length == 0)
					{
						Debug.Log("Cant find object in scene");
						return null;
					}
					if (objs.Length == 1)
					{
						mInstance = objs[0];
						return mInstance;
					}

					// When there are several instances, an error is logged and the first one is
					// returned. Nothing is cached, so the next access searches again.
					T obj = objs[0];
					Debug.LogError("More than 1 instance of singleton class: " + obj.GetType());
					return obj;
				}
				return null;
			}
		}
	}
}
