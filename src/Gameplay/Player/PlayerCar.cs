/*
 * Holds only a static god-mode flag, false until something sets it.
 */
using UnityEngine;

namespace Game.Code.Gameplay.Player
{
	public class PlayerCar : MonoBehaviour
	{
		public static bool GodMode { get; set; }
	}
}
