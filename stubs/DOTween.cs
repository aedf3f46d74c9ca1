// Stand-in for DOTween: linear tweens of a float, sequences of joined tweens and delayed calls, moved
// once a frame by an Update on a hidden object, on scaled or (after SetUpdate(true)) unscaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tween
	{
		internal object target;
		internal bool unscaled;
		internal bool done;
		internal TweenCallback onStart;
		internal TweenCallback onComplete;
		private bool started;

		internal Tween()
		{
			DOTween.Add(this);
		}

		internal void Update(float deltaTime)
		{
			if (!started)
			{
				started = true;
				Begin();
				onStart?.Invoke();
			}
			if (Move(deltaTime))
			{
				Complete();
			}
		}

		internal void Complete()
		{
			done = true;
			DOTween.tweens.Remove(this);
			End();
			onComplete?.Invoke();
		}

		private protected virtual void Begin() { }
		/// <summary>
		/// Moves the tween on; true once it has reached its end.
		/// </summary>
		private protected virtual bool Move(float deltaTime) => true;
		private protected virtual void End() { }
	}

	public class Tweener : Tween
	{
		private readonly Func<float> getter;
		private readonly Action<float> setter;
		private readonly float duration;
		private float from;
		private float to;
		private float elapsed;
		private bool isFrom;

		internal Tweener(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			this.getter = getter;
			this.setter = setter;
			to = endValue;
			this.duration = duration;
		}

		/// <summary>
		/// Sets the end value at once and goes back to the value that was there.
		/// </summary>
		public Tweener From()
		{
			isFrom = true;
			from = to;
			to = getter();
			setter(from);
			return this;
		}

		private protected override void Begin()
		{
			if (!isFrom)
			{
				from = getter();
			}
		}

		private protected override bool Move(float deltaTime)
		{
			elapsed += deltaTime;
			if (elapsed < duration)
			{
				setter(from + (to - from) * elapsed / duration);
			}
			return elapsed >= duration;
		}

		private protected override void End()
		{
			setter(to);
		}
	}

	public class Sequence : Tween
	{
		private readonly List<Tween> tweens = new List<Tween>();

		public Sequence Join(Tween tween)
		{
			DOTween.tweens.Remove(tween);
			tweens.Add(tween);
			return this;
		}

		private protected override bool Move(float deltaTime)
		{
			tweens.Where(t => !t.done).ToList().ForEach(t => t.Update(deltaTime));
			return tweens.All(t => t.done);
		}

		private protected override void End()
		{
			tweens.Where(t => !t.done).ToList().ForEach(t => t.Complete());
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		private static TweenDriver driver;

		public static Sequence Sequence() => new Sequence();

		internal static void Add(Tween tween)
		{
			if (driver == null)
			{
				driver = new GameObject("[DOTween]").AddComponent<TweenDriver>();
			}
			tweens.Add(tween);
		}
	}

	/// <summary>
	/// The hidden object's script; its tweens go with it when it is destroyed.
	/// </summary>
	internal class TweenDriver : MonoBehaviour
	{
		private void Update()
		{
			foreach (Tween tween in DOTween.tweens.ToList().Where(t => !t.done))
			{
				tween.Update(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
			}
		}

		private void OnDestroy()
		{
			DOTween.tweens.Clear();
		}
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			return new Tweener(() => 0, value => { }, 0, delay).OnComplete(callback).SetUpdate(ignoreTimeScale);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this AudioSource target, float endValue, float duration)
		{
			return new Tweener(() => target.volume, value => target.volume = value, endValue, duration) { target = target };
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return new Tweener(() => target.color.a, value => target.color = new Color(target.color.r, target.color.g, target.color.b, value), endValue, duration) { target = target };
		}

		/// <summary>
		/// Kills the target's tweens without completing them.
		/// </summary>
		public static void DOKill(this Component target)
		{
			DOTween.tweens.Where(t => ReferenceEquals(t.target, target)).ToList().ForEach(t => t.Kill());
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
		{
			tween.unscaled = isIndependentUpdate;
			return tween;
		}

		public static T OnStart<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween.onStart = action;
			return tween;
		}

		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween.onComplete = action;
			return tween;
		}

		public static T Play<T>(this T tween) where T : Tween => tween;

		/// <summary>
		/// Safe on null; does nothing to a tween that has finished.
		/// </summary>
		public static void Kill(this Tween tween, bool complete = false)
		{
			if (tween == null || tween.done)
			{
				return;
			}
			if (complete)
			{
				tween.Complete();
				return;
			}
			tween.done = true;
			DOTween.tweens.Remove(tween);
		}
	}
}
