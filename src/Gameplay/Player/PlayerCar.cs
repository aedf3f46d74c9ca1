using UnityEngine;

namespace Game.Code.Gameplay.Player
{
	public class PlayerCar : MonoBehaviour
	{
		/// <summary>
		/// While on, the power-up panel neither shows nor slows time.
		/// </summary>
		public static bool GodMode { get; set; }
	}
}
