// Stand-in for the publisher's framework (HFramework.API): music and sound effects each play on an
// AudioSource of a new object, the host raises the game pause, and the dev menu is a list that the
// host shows and runs by name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HFramework.API
{
	public static class HApi
	{
		public static class Gameplay
		{
			/// <summary>
			/// True when the framework pauses the game, false when it resumes it.
			/// </summary>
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
