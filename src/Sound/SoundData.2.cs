using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Game.Code.Sound
{
	[System.Serializable]
	public class SoundData : AudioData
	{
		[Header("SFX Clips")]
		[SerializeField] private SoundType type;
		[SerializeField] private PoolType poolType;
		[SerializeField] private List<AudioClip> clips;

		/// <summary>
		/// Starting at -1 makes the first ordered pick clips[0].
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
				// Any unlisted pool type falls back to random.
				default:
				case PoolType.Random:
					return GetNextRandomClip();
				}
		}

		private AudioClip GetNextRandomClip()
		{
			if ((clips.Count <= 0))
			{
				return null;
			}

			// The integer Random.Range excludes its max, so the step is 1 to Count-2. With 4 clips
			// the step is 1 or 2, so a clip never plays twice in a row.
			currentClipIndex += Random.Range(1, clips.Count - 1);
			currentClipIndex %= clips.Count;

			return clips[currentClipIndex];
		}
		private AudioClip GetNextOrderedClip()
		{
			if ((clips.Count <= 0))
			{
				return null;
			}
			currentClipIndex++;
			currentClipIndex %= clips.Count;

			return clips[currentClipIndex];
		}
	}
}
