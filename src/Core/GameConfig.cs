using System.Collections.Generic;
using Game.Code.Gameplay.PowerUps;
using UnityEngine;

namespace Game.Code.Core
{
	[System.Serializable]
	public class GameConfig
	{
		/// <summary>
		/// In the order that the power-up panel shows them.
		/// </summary>
		[SerializeField] private List<PowerupConfig> powerupList;

		public List<PowerupConfig> PowerupList => powerupList;
	}
}
