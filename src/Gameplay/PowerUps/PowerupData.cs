/*
 * Defines the power-up types and serializable config and data records that each carry only a type,
 * plus a list wrapper for the data. Their private fields are filled by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Code.Gameplay.PowerUps
{
	public enum PowerupType
	{
		Shield,
		Magnet,
		Boost
	}

	[System.Serializable]
	public class PowerupConfig
	{
		[SerializeField] private PowerupType type;

		public PowerupType Type => type;
	}

	[System.Serializable]
	public class PowerupData
	{
		[SerializeField] private PowerupType type;

		public PowerupType Type => type;
	}

	[System.Serializable]
	public class PowerupsData
	{
		[SerializeField] private List<PowerupData> powerupList;

		public List<PowerupData> PowerupList => powerupList;
	}
}
