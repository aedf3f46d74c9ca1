/*
 * Plays gameplay music and one-shot sound effects. Awake starts the music with a fade-in and
 * subscribes to the game pause event. Pausing fades the music to silence and then pauses it, and
 * unpausing fades it back in. The music AudioSource comes from HApi.Gameplay.PlayMusic and is
 * created only once. Sound effects are looked up by SoundType in the sounds list and played
 * through HApi.Gameplay.PlaySfx.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game.Code.Core;
using Game.Code.Utilities;
using HFramework.API;
using UnityEngine;

namespace Game.Code.Sound
{
	public class SoundController : ProtectTheCarSingleton<SoundController>
	{
		[Header("Gameplay Music Settings")]
		[SerializeField] private MusicData gameplayMusicData;

		[Header("Menu Music Settings")]
		[SerializeField] private MusicData menuMusicData;

		[Header("Events Audio Clips")]
		[SerializeField] private List<SoundData> sounds;

		private AudioSource musicSource;

		private void Awake()
		{
			HApi.Gameplay.OnGamePause += OnPause;
			FadeInMusic();
		}

		private void OnPause(bool pauseState)
		{
			if (!pauseState)
			{
				FadeInMusic();
			}
			else
			{
				FadeOutMusic();
			}
		}

		private void PlayMusic(MusicData musicData)
		{
			musicSource = HApi.Gameplay.PlayMusic(musicData.Clip);
			musicSource.volume = musicData.Volume;
			musicSource.pitch = musicData.DefaultPitch;
		}

		private void FadeOutMusic()
		{
			FadeOut(gameplayMusicData, musicSource);
		}

		private void FadeOut(MusicData musicData, AudioSource source)
		{
			// SetUpdate(true) runs the fade on unscaled time, so it still finishes while time is
			// slowed or stopped.
			source.DOFade(0, musicData.FadeTime).OnComplete(source.Pause).SetUpdate(true);
		}

		private void FadeInMusic()
		{
			if (musicSource == null)
			{
				musicSource = HApi.Gameplay.PlayMusic(gameplayMusicData.Clip);
			}
			FadeIn(gameplayMusicData, musicSource);
		}

		private void FadeIn(MusicData musicData, AudioSource source)
		{
			// Kills any running fade-out first, so its OnComplete cannot pause the source after
			// the fade-in has started.
			source.DOKill();
			source.DOFade(musicData.Volume, musicData.FadeTime).OnStart(source.Play).SetUpdate(true);
		}

		public void PlaySoundWithDelay(SoundType type, float delay)
		{
			// The final true makes the delay ignore Time.timeScale.
			DOVirtual.DelayedCall(delay, () => { PlaySound(type); }, true);
		}

		public void PlaySound(SoundType type)
		{
			// Only the first entry with a matching type is used. If no entry matches, the call
			// plays nothing.
			SoundData sound = sounds.Find(x => x.Type == type);

			if (sound == null)
			{
				return;
			}

			AudioSource source = HApi.Gameplay.PlaySfx(sound.GetNextClip());
			source.volume = sound.Volume;
			// A new random pitch is read on each play, so repeats of the same effect sound a
			// little different.
			source.pitch = sound.RandomizedPitch;
		}


	}
}
