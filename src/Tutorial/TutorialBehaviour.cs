/*
 * Fades a set of UI graphics in when the object is enabled and out when Hide is called. After the
 * fade-in it plays the object's animation on real time, so a slowed timescale does not affect it.
 * OnEnable sets every graphic's alpha back to full, and then Show sets IsActive and fades in from
 * zero before Play starts the coroutine. Hide clears IsActive, which ends the animation loop, and
 * then fades out. At the end it runs the caller's callback and deactivates the object. PopupText
 * enables this object when gameplay continues, and the OnGameplayStart event hides it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Game.Code.Core;
using Game.Code.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Code.Tutorial
{
	[RequireComponent(typeof(Animation))]
	public class TutorialBehaviour : MonoBehaviour
	{
		[SerializeField] private bool delayed;
		[SerializeField] private Text tutorialText;
		[SerializeField] private List<MaskableGraphic> tutorialComponents;

		private Animation anim;
		private Sequence fadeSequence;

		[SerializeField] private float fadeTime = .5f;
		public bool IsActive { get; private set; }

		private void Awake()
		{
			anim = GetComponent<Animation>();
			if (anim == null)
			{
				gameObject.SetActive(false);
			}
			GameplayCore.Instance.OnGameplayStart += Hide;
		}
		private void OnDestroy()
		{
			if (GameplayCore.Instance != null)
			{
				GameplayCore.Instance.OnGameplayStart -= Hide;
			}
		}

		private void Hide()
		{
			Hide(null);
		}

		private void OnEnable()
		{
			ResetGraphicAlpha();
			Show();
		}

		private void ResetGraphicAlpha()
		{
			foreach (MaskableGraphic graphic in tutorialComponents)
			{
				// Adds one to alpha, so a graphic left at 0 by an earlier fade-out becomes fully
				// opaque again, ready for the fade-in that follows.
				graphic.color += new Color(0, 0, 0, 1);
			}
		}

		private void Show()
		{
			IsActive = true;
			FadeIn();
		}

		public void Hide(Action onHideComplete = null)
		{
			IsActive = false;
			FadeOut(onHideComplete);
		}

		private void FadeIn()
		{
			Fade(true, Play);
		}

		private void FadeOut(Action onHideComplete)
		{
			Fade(false, () =>
			{
				onHideComplete?.Invoke();
				Deactivate();
			});
		}

		private void Fade(bool fadeIn, TweenCallback onComplete = null)
		{
			// Kill(true) finishes the running fade first, so its callback still fires before the
			// new sequence replaces it.
			fadeSequence.Kill(true);

			fadeSequence = DOTween.Sequence().SetUpdate(true);

			foreach (MaskableGraphic graphic in tutorialComponents)
			{
				if (fadeIn)
				{
					// From() animates from alpha 0 up to each graphic's current alpha.
					fadeSequence.Join(graphic.DOFade(0, fadeTime).From());
				}
				else
				{
					fadeSequence.Join(graphic.DOFade(0, fadeTime));
				}
			}

			fadeSequence
				.OnComplete(onComplete)
				.Play();
		}

		private void Deactivate()
		{
			gameObject.SetActive(false);
		}

		private void Play()
		{
			StartCoroutine(PlayAnimationUnscaled());
		}

		private IEnumerator PlayAnimationUnscaled()
		{
			if (delayed)
			{
				// A delayed tutorial waits half the clip length in real time before it starts.
				yield return new WaitForSecondsRealtime(anim.clip.length / 2);
			}
			anim.Play();

			float currentTime = 0;
			float clipLength = anim.clip.length;
			AnimationState animationState = anim[anim.clip.name];

			while (anim.isPlaying && IsActive)
			{
				// The clip is advanced by hand with unscaled delta time. For a 2 s clip and a
				// 0.016 s frame, the normalized time moves by 0.008.
				currentTime = Mathf.Min(clipLength, currentTime + Time.unscaledDeltaTime);
				animationState.normalizedTime = currentTime / clipLength;


				// A looping clip wraps back to 0. Other clips stay at their last frame until the
				// Animation stops or Hide clears IsActive.
				if (currentTime >= clipLength && animationState.wrapMode == WrapMode.Loop)
				{
					currentTime = 0;
				}

				yield return new WaitForEndOfFrame();
			}
			anim.Stop();
		}

		public void ChangeText(string newText)
		{
			tutorialText.text = newText;
		}
	}
}
