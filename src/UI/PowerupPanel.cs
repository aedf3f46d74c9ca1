/*
 * Shows a powerup picker with an overlay and slows time while it is open. Awake spawns one pooled
 * Powerup item per entry in GameConfig.PowerupList, fills it with the matching PowerupData, and
 * keeps it for later. Lifting a touch or unpausing opens the panel, unless God Mode is on, and
 * sets time to a tenth of normal. Pressing a touch or stopping gameplay closes it and restores
 * normal time. Pausing only hides the panel and leaves the time settings alone.
 */
using System.Collections.Generic;
using Game.Code.Core;
using Game.Code.Gameplay.Player;
using Game.Code.Gameplay.PowerUps;
using Game.Code.Pool;
using Game.Code.Utilities;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Game.Code.UI
{
	public class PowerupPanel : MonoBehaviour
	{
		[SerializeField] private Transform powerupContainer;
		[SerializeField] private Powerup powerupItem;
		[SerializeField] private Image overlay;

		private List<Powerup> powerUpList = new List<Powerup>();

		private void Awake()
		{
			ResetTimes();

			powerupContainer.gameObject.SetActive(false);
			overlay.gameObject.SetActive(false);

			TouchController.Instance.OnTouchUp += ShowPowerups;
			TouchController.Instance.OnTouchDown += Hide;

			GameplayCore.Instance.OnGameplayPause += HidePowerups;
			GameplayCore.Instance.OnGameplayUnpause += ShowPowerups;
			GameplayCore.Instance.OnGameplayStop += Hide;
			foreach (PowerupConfig sortedPowerup in GameplayCore.Instance.GameConfig.PowerupList)
			{
				// Find returns the first PowerupData of the matching type, or null if there is
				// none.
				PowerupData data = GameplayCore.Powerups.PowerupList.Find(x => x.Type == sortedPowerup.Type);

				Powerup powerup = ObjectPool.Instance.Spawn<Powerup>(powerupItem.gameObject);

				powerup.SetUp(data);

				// false keeps the item's local layout values instead of keeping its world
				// position.
				powerup.transform.SetParent(powerupContainer, false);

				powerUpList.Add(powerup);
			}
		}

		private void OnDestroy()
		{

			if (GameplayCore.Instance != null && !GameplayCore.Instance.IsQuitting)
			{
				TouchController.Instance.OnTouchUp -= ShowPowerups;
				TouchController.Instance.OnTouchDown -= Hide;

				GameplayCore.Instance.OnGameplayPause -= HidePowerups;
				GameplayCore.Instance.OnGameplayUnpause -= ShowPowerups;
				GameplayCore.Instance.OnGameplayStop -= Hide;
			}
		}

		private void ShowPowerups()
		{
			if (PlayerCar.GodMode)
			{
				return;
			}
			powerupContainer.gameObject.SetActive(true);
			overlay.gameObject.SetActive(true);

			SetupPowerups();
			// Time is set back to normal first, so the scaling below always gives 0.1 even when
			// ShowPowerups runs twice in a row.
			ResetTimes();
			// Both values scale together so physics steps keep pace: 1 becomes 0.1 and 0.02
			// becomes 0.002.
			Time.timeScale *= .1f;
			Time.fixedDeltaTime *= .1f;
		}

		private void SetupPowerups()
		{
			foreach (Powerup powerup in powerUpList)
			{
				powerup.SetState();
			}
		}

		private void Hide()
		{
			HidePowerups();
			ResetTimes();
		}

		private static void ResetTimes()
		{
			Time.timeScale = 1;
			// 0.02 is Unity's default fixed timestep, which is 50 physics steps per second.
			Time.fixedDeltaTime = 0.02f;
		}

		private void HidePowerups()
		{
			powerupContainer.gameObject.SetActive(false);
			overlay.gameObject.SetActive(false);
		}


	}
}
