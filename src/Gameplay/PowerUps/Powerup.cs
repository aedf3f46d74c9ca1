using Game.Code.Pool;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Code.Gameplay.PowerUps
{
	/// <summary>
	/// An item of the power-up panel, spawned from the pool.
	/// </summary>
	public class Powerup : MonoBehaviour, IPoolObject
	{
		[SerializeField] private Text typeText;

		private PowerupData data;

		/// <summary>
		/// Data is null when the game has none of this type.
		/// </summary>
		public void SetUp(PowerupData powerupData)
		{
			data = powerupData;
			typeText.text = data?.Type.ToString();
		}

		public void SetState()
		{
			gameObject.SetActive(data != null);
		}

		public void Refresh()
		{
			data = null;
			typeText.text = string.Empty;
		}
	}
}
