using Game.Code.Core;
using HFramework.API;
using UnityEngine;

namespace Game.Code.Sound
{
	/// <summary>
	/// Shared playback settings. With the defaults, RandomizedPitch falls between 0.8 and 1.2.
	/// </summary>
	[System.Serializable]
	public class AudioData
	{
		[Header("SFX Properties")]
		[SerializeField] private float volume = .5f;
		[SerializeField] private float defaultPitch = 1f;
		[SerializeField] private float pitchRandomizationValue = .2f;
		[SerializeField] private float fadeTime = .5f;

		public float Volume => volume;
		public float RandomizedPitch => defaultPitch + Random.Range(-pitchRandomizationValue, pitchRandomizationValue);
		public float DefaultPitch => defaultPitch;
		public float FadeTime => fadeTime;
	}

	[System.Serializable]
	public class MusicData : AudioData
	{
		[Header("Music Clip")]
		[SerializeField] private AudioClip clip;

		public AudioClip Clip => clip;
	}

	/// <summary>
	/// Pauses and resumes this object's AudioSource with the game pause event.
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public class SfxController : MonoBehaviour
	{
		private AudioSource audioSource;

		private void Awake()
		{
			audioSource = GetComponent<AudioSource>();
			HApi.Gameplay.OnGamePause += OnPause;
		}
		private void OnDestroy()
		{
			// Unsubscribes only while GameplayCore still exists and the app is not quitting.
			if (GameplayCore.Instance != null && !GameplayCore.Instance.IsQuitting)
			{
				HApi.Gameplay.OnGamePause -= OnPause;
			}
		}

		private void OnPause(bool pauseState)
		{
			if (!pauseState)
			{
				audioSource.Play();
			}
			else
			{
				audioSource.Pause();
			}
		}

	}
}
