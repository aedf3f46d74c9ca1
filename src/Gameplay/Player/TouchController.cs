/*
 * Turns the first mouse button's press and release into touch events, checked once each Update,
 * with the press raised before the release.
 */
using System;
using Game.Code.Utilities;
using UnityEngine;

namespace Game.Code.Gameplay.Player
{
	public class TouchController : ProtectTheCarSingleton<TouchController>
	{
		public event Action OnTouchDown;
		public event Action OnTouchUp;

		private void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				OnTouchDown?.Invoke();
			}
			if (Input.GetMouseButtonUp(0))
			{
				OnTouchUp?.Invoke();
			}
		}
	}
}
