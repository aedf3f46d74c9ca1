/*
 * Adds a developer console action named God Mode that flips PlayerCar.GodMode. PowerupPanel reads
 * this flag. The action is registered again each time the component is enabled.
 */
using Game.Code.Gameplay.Player;
using HFramework.API;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Code.Utilities
{
	public class ConsoleManager : MonoBehaviour
	{
		static string info;
		static UnityAction gg;

		private void OnEnable()
		{
			HApi.Development.AddCustomDevAction("God Mode", () => { PlayerCar.GodMode = !PlayerCar.GodMode; });
		}
	}
}
