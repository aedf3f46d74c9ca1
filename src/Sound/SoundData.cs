/*
 * Holds the audio settings set in the Inspector, plus a small component that pauses its source.
 * AudioData carries volume, pitch and fade time. MusicData adds one clip. SoundData adds an effect
 * type and a clip list, and picks clips in order or at random through a cursor it keeps between
 * calls. SfxController pauses and resumes its AudioSource along with the game pause event.
 */
using System.Collections.Generic;
using Game.Code.Core;
using HFramework.API;
using UnityEngine;
using UnityEngine.Serialization;

namespace Game.Code.Sound
{
	[System.Serializable]
	public class AudioData
	{
		[Header("SFX Properties")]
		[SerializeField] private float volume = .5f;
		[SerializeField] private float defaultPitch = 1f;
		[SerializeField] private float pitchRandomizationValue = .2f;
		[SerializeField] private float fadeTime = .5f;

		public float Volume => volume;
		/// <summary>
		/// Each read draws a new value. With the defaults, 1 ± 0.2 gives a pitch between 0.8 and
		/// 1.2.
		/// </summary>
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

	[System.Serializable]
	public class SoundData : AudioData
	{
		[Header("SFX Clips")]
		[SerializeField] private SoundType type;
		[SerializeField] private PoolType poolType;
		[SerializeField] private List<AudioClip> clips;

		/// <summary>
		/// Starts at -1, so the first ordered pick lands on index 0. The cursor is shared by both
		/// pick modes.
		/// </summary>
		private int currentClipIndex = -1;

		public SoundType Type => type;
		public PoolType PoolType => poolType;

		public AudioClip GetNextClip()
		{
			switch (PoolType)
			{
				case PoolType.Ordered:
					return GetNextOrderedClip();
				// Any pool type other than Ordered falls through to random picking.
				default:
				case PoolType.Random:
					return GetNextRandomClip();
				}
		}

		private AudioClip GetNextRandomClip()
		{
			// An empty clip list returns a null clip.
			if (clips.Count <= 0)
			{
				return null;
			}

			// The integer Random.Range excludes its max, so the step is 1 to Count-1. With 4 clips
			// the step is 1, 2 or 3, so a clip never plays twice in a row.
			currentClipIndex += Random.Range(1, clips.Count);
			currentClipIndex %= clips.Count;

			return clips[currentClipIndex];
		}
		private AudioClip GetNextOrderedClip()
		{
			if (clips.Count <= 0)
			{
				return null;
			}
			// Goes 0, 1, 2 and then back to 0 when there are three clips.
			currentClipIndex++;
			currentClipIndex %= clips.Count;

			return clips[currentClipIndex];
		}
	}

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
			// Unsubscribes only while GameplayCore still exists and the game is not quitting.
			if (GameplayCore.Instance != null && !GameplayCore.Instance.IsQuitting)
			{
				HApi.Gameplay.OnGamePause -= OnPause;
			}
		}

		private void OnPause(bool pauseState)
		{
			if (!pauseState)
			{
				audioSource.UnPause();
			}
			else
			{
				audioSource.Pause();
			}
		}

	}
}
