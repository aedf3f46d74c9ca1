/*
 * Turns each gameplay button into an event: every public method only raises its matching event and
 * does nothing when no handler is attached. The scene fills both serialized fields before the
 * object wakes, and the static Powerups reads them through Instance. IsQuitting turns true once
 * the engine sends OnApplicationQuit.
 */
using System;
using Game.Code.Gameplay.PowerUps;
using Game.Code.Utilities;
using UnityEngine;

namespace Game.Code.Core
{
	/// <summary>
	/// Gameplay state events, each raised by the method that the game's buttons call.
	/// </summary>
	public class GameplayCore : ProtectTheCarSingleton<GameplayCore>
	{
		[SerializeField] private GameConfig gameConfig;
		[SerializeField] private PowerupsData powerups;

		public event Action OnGameplayStart;
		public event Action OnGameplayPause;
		public event Action OnGameplayUnpause;
		public event Action OnGameplayContinue;
		public event Action OnGameplayStop;

		public static PowerupsData Powerups => Instance.powerups;
		public GameConfig GameConfig => gameConfig;
		public bool IsQuitting { get; private set; }

		public void StartGameplay()
		{
			OnGameplayStart?.Invoke();
		}

		public void PauseGameplay()
		{
			OnGameplayPause?.Invoke();
		}

		public void UnpauseGameplay()
		{
			OnGameplayUnpause?.Invoke();
		}

		public void ContinueGameplay()
		{
			OnGameplayContinue?.Invoke();
		}

		public void StopGameplay()
		{
			OnGameplayStop?.Invoke();
		}

		private void OnApplicationQuit()
		{
			IsQuitting = true;
		}
	}
}
