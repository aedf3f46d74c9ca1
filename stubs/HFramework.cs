// Stand-in for the publisher's framework (HFramework.API): each sound plays on a new AudioSource, the
// host raises the game pause, and the dev menu is a list that the host runs by name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HFramework.API
{
	public static class HApi
	{
		public static class Gameplay
		{
			// True when the framework pauses the game, false when it resumes it.
			public static Action<bool> OnGamePause;

			public static AudioSource PlayMusic(AudioClip clip) => PlaySfx(clip);

			public static AudioSource PlaySfx(AudioClip clip)
			{
				AudioSource source = new GameObject("Audio").AddComponent<AudioSource>();
				source.clip = clip;
				source.Play();
				return source;
			}
		}

		public static class Development
		{
			public static readonly List<(string Name, Action Action)> CustomDevActions = new List<(string Name, Action Action)>();

			public static void AddCustomDevAction(string name, Action action)
			{
				CustomDevActions.Add((name, action));
			}
		}
	}
}
