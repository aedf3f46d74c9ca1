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
		internal bool unscaled, started, done;
		internal TweenCallback onStart, onComplete;

		internal Tween() => DOTween.Add(this);

		internal void Update(float deltaTime)
		{
			if (!started)
			{
				started = true;
				onStart?.Invoke();
			}
			if (Move(deltaTime))
			{
				Stop(true);
			}
		}

		internal void Stop(bool complete)
		{
			done = true;
			DOTween.tweens.Remove(this);
			if (complete)
			{
				End();
				onComplete?.Invoke();
			}
		}

		// Moves the tween on; true once it has reached its end.
		private protected virtual bool Move(float deltaTime) => true;
		private protected virtual void End() { }
	}

	public class Tweener : Tween
	{
		private readonly Func<float> getter;
		private readonly Action<float> setter;
		private readonly float duration;
		private float from, to, elapsed;
		private bool isFrom;

		internal Tweener(Func<float> getter, Action<float> setter, float endValue, float duration) => (this.getter, this.setter, to, this.duration) = (getter, setter, endValue, duration);

		// Sets the end value at once and goes back to the value that was there.
		public Tweener From()
		{
			(isFrom, from, to) = (true, to, getter());
			setter(from);
			return this;
		}

		private protected override bool Move(float deltaTime)
		{
			from = isFrom || elapsed > 0 ? from : getter();
			elapsed += deltaTime;
			setter(elapsed < duration ? from + (to - from) * elapsed / duration : to);
			return elapsed >= duration;
		}

		private protected override void End() => setter(to);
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

		private protected override void End() => tweens.Where(t => !t.done).ToList().ForEach(t => t.Stop(true));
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

	// The hidden object's script; its tweens go with it when it is destroyed.
	internal class TweenDriver : MonoBehaviour
	{
		private void Update()
		{
			// Skips a tween that an earlier one's callback killed.
			foreach (Tween tween in DOTween.tweens.ToList().Where(t => !t.done))
			{
				tween.Update(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
			}
		}

		private void OnDestroy() => DOTween.tweens.Clear();
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) => new Tweener(() => 0, value => { }, 0, delay).OnComplete(callback).SetUpdate(ignoreTimeScale);
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this AudioSource target, float endValue, float duration) => new Tweener(() => target.volume, value => target.volume = value, endValue, duration) { target = target };
		public static Tweener DOFade(this Graphic target, float endValue, float duration) => new Tweener(() => target.color.a, value => target.color = new Color(target.color.r, target.color.g, target.color.b, value), endValue, duration) { target = target };
		public static void DOKill(this Component target) => DOTween.tweens.Where(t => ReferenceEquals(t.target, target)).ToList().ForEach(t => t.Kill());
	}

	public static class TweenSettingsExtensions
	{
		public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween => Set(tween, () => tween.unscaled = isIndependentUpdate);
		public static T OnStart<T>(this T tween, TweenCallback action) where T : Tween => Set(tween, () => tween.onStart = action);
		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween => Set(tween, () => tween.onComplete = action);
		public static T Play<T>(this T tween) where T : Tween => tween;

		// Safe on null; does nothing to a tween that has finished.
		public static void Kill(this Tween tween, bool complete = false)
		{
			if (tween != null && !tween.done)
			{
				tween.Stop(complete);
			}
		}

		private static T Set<T>(T tween, Action set)
		{
			set();
			return tween;
		}
	}
}
