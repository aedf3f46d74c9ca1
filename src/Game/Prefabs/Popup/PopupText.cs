/*
 * Shows short-lived popup text labels and turns on the tutorial when gameplay continues. Each
 * ShowText call takes a label copy from ObjectPool, parents it under this object, sets its
 * position, scale and text, and starts a coroutine that returns it to the pool. The copy stays out
 * for as long as the label's animation clip lasts. The three short overloads fill in the default
 * font size, a zero position, or both.
 */
using System.Collections;
using Game.Code.Core;
using Game.Code.Pool;
using Game.Code.Tutorial;
using Game.Code.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Prefabs.Popup
{
	public class PopupText : ProtectTheCarSingleton<PopupText>
	{
		[SerializeField] private TutorialBehaviour tutorial;
		[SerializeField] private Text textLabel;
		[SerializeField] private int defaultFontSize;

		private float despawnDelay;

		private void Awake()
		{
			// The popup lives exactly as long as its animation clip, so Hide returns it to the
			// pool when the clip ends.
			despawnDelay = textLabel.GetComponent<Animation>().clip.length;
			GameplayCore.Instance.OnGameplayContinue += ShowTutorial;
		}

		private void OnDestroy()
		{
			if (GameplayCore.Instance != null)
			{
				GameplayCore.Instance.OnGameplayContinue -= ShowTutorial;
			}
		}

		private void ShowTutorial()
		{
			tutorial.gameObject.SetActive(true);
		}

		public void ShowText(string text, int fontSize, Vector3 position)
		{
			Text instance = ObjectPool.Instance.Spawn<Text>(textLabel.gameObject);
			instance.transform.SetParent(transform);

			instance.rectTransform.anchoredPosition = position;
			// Scale stands in for font size: fontSize 100 gives scale 0.5, and 200 gives scale 1.
			instance.transform.localScale = Vector3.one * fontSize / 200f;
			instance.text = text;
			instance.gameObject.SetActive(true);

			StartCoroutine(Hide(instance.gameObject));
		}

		private IEnumerator Hide(GameObject textObject)
		{
			// Waits in real time, so the popup still leaves on schedule while PowerupPanel has cut
			// Time.timeScale to 0.1.
			yield return new WaitForSecondsRealtime(despawnDelay);
			ObjectPool.Instance.Despawn(textObject);
		}

		public void ShowText(string text)
		{
			ShowText(text, defaultFontSize, Vector3.zero);
		}
		public void ShowText(string text, Vector3 position)
		{
			ShowText(text, defaultFontSize, position);
		}

		public void ShowText(string text, int fontSize)
		{
			ShowText(text, fontSize, Vector3.zero);
		}
	}
}
