/*
 * Holds the serialized list of power-up configs that the scene fills in by name and GameplayCore
 * exposes.
 */
using System.Collections.Generic;
using Game.Code.Gameplay.PowerUps;
using UnityEngine;

namespace Game.Code.Core
{
	[System.Serializable]
	public class GameConfig
	{
		[SerializeField] private List<PowerupConfig> powerupList;

		public List<PowerupConfig> PowerupList => powerupList;
	}
}
