/*
 * Adds a trigger BoxCollider in Awake and passes every trigger entry to the OnTrigger delegate.
 */
using System;
using UnityEngine;

namespace Game.Code.Utilities
{
	public class CollisionReciever : MonoBehaviour
	{
		public Action<Collider> OnTrigger;

		private Collider coll;

		private void Awake()
		{
			coll = gameObject.AddComponent<BoxCollider>();
			coll.isTrigger = true;
			// The scale is reset to one, so the new box uses its default size.
			transform.localScale = Vector3.one;
		}

		private void OnTriggerEnter(Collider other)
		{
			OnTrigger?.Invoke(other);
		}
	}
}
