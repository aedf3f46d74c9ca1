/*
 * Drives a fresh Scene through engine frames of a quarter real second each and checks its gameplay
 * jobs: the popup, the tutorial, music, sound effects, the powerup panel, the dev console,
 * gameplay and touch events, and the text host. Most tests set Time.timeScale low or to zero
 * first. A result that arrives after a counted number of frames then shows the job runs on real
 * time rather than scaled time. In Frames, a touch of true is a press, false is a release, and
 * null raises no touch event.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game.Code.Core;
using Game.Code.Gameplay.Player;
using Game.Code.Sound;
using HFramework.API;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : EngineTest
{
	private readonly Scene scene;

	/// <summary>
	/// The constructor body runs after the base constructor has reset the engine's static state, so
	/// each test builds its own Scene on clean state.
	/// </summary>
	public JobTests() => scene = new Scene();

	[Fact]
	public void PopupShowsAPooledLabelForItsClipsLengthInRealSeconds()
	{
		// At a tenth of normal speed, four quarter-second frames are one real second but only a
		// tenth of a scaled second. The label hides after the fourth frame and not the third, so
		// its life is between 0.75 and 1 real second.
		Time.timeScale = .1f;
		scene.Popup.ShowText("Combo", new Vector3(10, 20, 0));
		Text label = scene.Popup.gameObject.GetComponentsInChildren<Text>().Single();
		// A shown point becomes the label's anchored position, at half scale.
		Assert.Equal(("Combo", Vector3.one / 2, new Vector2(10, 20)), (label.text, label.transform.localScale, label.rectTransform.anchoredPosition));
		Frames(3);
		Assert.True(label.gameObject.activeSelf);
		Frames(1);
		Assert.False(label.gameObject.activeSelf);

		// The numeric overload reuses the same pooled label, here at quarter scale and at the
		// origin.
		scene.Popup.ShowText("Again", 50);
		Assert.Equal((Vector3.one / 4, Vector2.zero), (label.transform.localScale, label.rectTransform.anchoredPosition));

		// Continuing after a start brings the tutorial back.
		scene.Core.StartGameplay();
		Frames(2);
		scene.Core.ContinueGameplay();
		Assert.True(scene.Tutorial.gameObject.activeSelf);
	}

	[Fact]
	public void TutorialFadesInPlaysUnscaledAndHides()
	{
		Animation animation = scene.Tutorial.GetComponent<Animation>();
		// With time stopped, both the fade and the Tap clip still advance, so both run on unscaled
		// time.
		Time.timeScale = 0;
		Assert.Equal(0, scene.TutorialText.color.a);
		Frames(1);
		// One quarter-second frame takes alpha from 0 to 0.5.
		Assert.Equal(.5f, scene.TutorialText.color.a);
		Frames(2);
		Assert.Equal(.5f, animation["Tap"].normalizedTime);
		Frames(2);
		Assert.Equal(1, animation["Tap"].normalizedTime);
		Frames(1);
		// Past 1 the normalized time wraps, from 1 to 0.25 after one more frame, so the clip
		// loops.
		Assert.Equal(.25f, animation["Tap"].normalizedTime);

		scene.Core.StartGameplay();
		Frames(2);
		// Starting gameplay hides the tutorial and stops its animation within half a real second.
		Assert.Equal((false, false), (scene.Tutorial.gameObject.activeSelf, animation.isPlaying));
		// Delayed, the animation starts half its clip after the fade-in.
		Engine.Set(scene.Tutorial, "delayed", true);
		scene.Tutorial.gameObject.SetActive(true);
		Frames(3);
		// Three frames (0.75 s) are too soon; the fourth, at one real second, starts the clip.
		Assert.False(animation.isPlaying);
		Frames(1);
		Assert.True(animation.isPlaying);
		bool hidden = false;
		// Hide both runs its callback and deactivates the object, and both are done after two
		// frames.
		scene.Tutorial.Hide(() => hidden = true);
		Frames(2);
		Assert.Equal((true, false), (hidden, scene.Tutorial.gameObject.activeSelf));

		var withoutAnimation = new GameObject("Tutorial");
		withoutAnimation.SetActive(false);
		withoutAnimation.AddComponent<Game.Code.Tutorial.TutorialBehaviour>();
		withoutAnimation.SetActive(true);
		// A TutorialBehaviour with no Animation on its object turns the object off as soon as it
		// is enabled.
		Assert.False(withoutAnimation.activeSelf);
	}

	[Fact]
	public void MusicFadesInAndFollowsTheFrameworksPause()
	{
		AudioSource music = scene.MusicSource;
		// Time is stopped, so the fade-in must use real time: half a second brings the volume to
		// 0.5.
		Time.timeScale = 0;
		Frames(2);
		Assert.Equal((true, .5f), (music.isPlaying, music.volume));
		// The pause handler is called directly, so the scene must have hooked it after the base
		// constructor cleared it. Pausing stops the music and zeroes its volume; unpausing
		// restores both.
		HApi.Gameplay.OnGamePause(true);
		Frames(2);
		Assert.Equal((false, 0f), (music.isPlaying, music.volume));
		HApi.Gameplay.OnGamePause(false);
		Frames(2);
		Assert.Equal((true, .5f), (music.isPlaying, music.volume));
	}

	[Fact]
	public void SoundEffectsPlayTheirEntrysClipNowOrAfterRealSeconds()
	{
		scene.Sound.PlaySound(SoundType.Click);
		AudioSource click = LastSource();
		// The newest source holds the Click clip at volume 0.5, with its pitch varied within 0.2
		// of 1.
		Assert.Equal(("Click", .5f), (click.clip.name, click.volume));
		Assert.InRange(click.pitch, .8f, 1.2f);
		scene.Sound.PlaySound(SoundType.Pickup);
		// Pickup leaves no newer source behind.
		Assert.Same(click, LastSource());

		Time.timeScale = .1f;
		// At a tenth of normal speed, a one-second delay would be ten scaled seconds. Crash starts
		// after the fourth quarter-second frame, so the delay counts real seconds.
		scene.Sound.PlaySoundWithDelay(SoundType.Crash, 1);
		Frames(3);
		Assert.Same(click, LastSource());
		Frames(1);
		Assert.StartsWith("Crash", LastSource().clip.name);
	}

	[Fact]
	public void SoundEntriesPickTheirClipsInOrderOrAtRandom()
	{
		SoundData ordered = Scene.Entry(SoundType.Click, PoolType.Ordered, "0", "1", "2");
		// An ordered entry cycles through its clips and wraps: 0, 1, 2, then 0 again.
		Assert.Equal("0120", string.Concat(Enumerable.Range(0, 4).Select(i => ordered.GetNextClip().name)));

		SoundData random = Scene.Entry(SoundType.Crash, PoolType.Random, "0", "1", "2");
		int[] picks = Enumerable.Range(0, 40).Select(i => int.Parse(random.GetNextClip().name)).ToArray();
		// Adding 3 keeps each step non-negative; for example, going from clip 2 to clip 0 gives (0
		// - 2 + 3) % 3 = 1. Steps of only 1 or 2, never 0, mean no clip repeats back to back, and
		// both steps show up across 40 picks.
		Assert.Equal(new[] { 1, 2 }, picks.Skip(1).Zip(picks, (next, last) => (next - last + 3) % 3).Distinct().OrderBy(step => step));

		// Entries with no clips return null in both modes.
		Assert.Null(Scene.Entry(SoundType.Crash, PoolType.Random).GetNextClip());
		Assert.Null(Scene.Entry(SoundType.Click, PoolType.Ordered).GetNextClip());
	}

	[Fact]
	public void SfxControllerFollowsTheFrameworksPauseUntilDestroyed()
	{
		HApi.Gameplay.OnGamePause(false);
		// Resuming a source that was never played leaves it stopped.
		Assert.False(scene.Sfx.isPlaying);
		scene.Sfx.Play();
		HApi.Gameplay.OnGamePause(true);
		Assert.False(scene.Sfx.isPlaying);
		HApi.Gameplay.OnGamePause(false);
		Assert.True(scene.Sfx.isPlaying);

		Object.Destroy(scene.Sfx.gameObject);
		// Once the controller is destroyed, pausing no longer stops the source. The ?. guards
		// against the event having been emptied.
		HApi.Gameplay.OnGamePause?.Invoke(true);
		Assert.True(scene.Sfx.isPlaying);
	}

	[Fact]
	public void PowerupPanelShowsOnReleaseAndHidesOnPress()
	{
		Assert.Equal("time 1 | panel: hidden", State());
		Frames(1, false);
		// A release slows time to 0.1 and scales the physics step with it, 0.02 × 0.1 = 0.002,
		// while the panel lists Boost and Shield; a press restores 1 and 0.02.
		Assert.Equal(("time 0.1 | panel: Boost Shield", .002f), (State(), Time.fixedDeltaTime));
		Frames(1, true);
		Assert.Equal(("time 1 | panel: hidden", .02f), (State(), Time.fixedDeltaTime));

		Frames(1, false);
		// Pausing hides the panel but keeps time slowed; unpausing shows it again, and stopping
		// resets both.
		scene.Core.PauseGameplay();
		Assert.Equal("time 0.1 | panel: hidden", State());
		scene.Core.UnpauseGameplay();
		Assert.Equal(("time 0.1 | panel: Boost Shield", .002f), (State(), Time.fixedDeltaTime));
		scene.Core.StopGameplay();
		Assert.Equal("time 1 | panel: hidden", State());

		PlayerCar.GodMode = true;
		// In god mode a release neither slows time nor shows the panel.
		Frames(1, false);
		Assert.Equal("time 1 | panel: hidden", State());
	}

	[Fact]
	public void DevConsoleFlipsGodMode()
	{
		// Single also proves the scene registered exactly one custom action after the base
		// constructor cleared the list.
		var (name, action) = HApi.Development.CustomDevActions.Single();
		Assert.Equal("God Mode", name);
		action();
		Assert.True(PlayerCar.GodMode);
		action();
		Assert.False(PlayerCar.GodMode);
	}

	[Fact]
	public void ButtonsAndTouchesRaiseTheirEvents()
	{
		var raised = new List<string>();
		// Each handler appends its name, so the list records the order in which events fire.
		System.Action Raise(string name) => () => raised.Add(name);
		GameplayCore core = scene.Core;
		core.OnGameplayStart += Raise("start");
		core.OnGameplayPause += Raise("pause");
		core.OnGameplayUnpause += Raise("unpause");
		core.OnGameplayContinue += Raise("continue");
		core.OnGameplayStop += Raise("stop");
		TouchController.Instance.OnTouchDown += Raise("down");
		TouchController.Instance.OnTouchUp += Raise("up");
		core.StartGameplay();
		core.PauseGameplay();
		core.UnpauseGameplay();
		core.ContinueGameplay();
		core.StopGameplay();
		Frames(1, true);
		// A frame with no touch argument raises nothing between the press and the release.
		Frames(1);
		Frames(1, false);
		Assert.Equal(new[] { "start", "pause", "unpause", "continue", "stop", "down", "up" }, raised);

		Application.Quit();
		Assert.True(core.IsQuitting);
	}

	[Fact]
	public void HostRunsTypedCommands()
	{
		Application.Quit();
		var output = new StringWriter();
		System.Console.SetOut(output);
		// Scripted host input: a timed wait, a release, an unknown command and a wait with no
		// seconds.
		System.Console.SetIn(new StringReader("wait 1\nup\nfrobnicate\nwait\n"));
		// Runs the game assembly's entry point, which reads the redirected standard input and
		// writes to the redirected output.
		typeof(Scene).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
		string[] lines = output.ToString().Split(System.Environment.NewLine);
		// The state line shows the release's slowed time and shown panel, alongside the tutorial,
		// music and god mode.
		Assert.Equal("time 0.1 | panel: Boost Shield | tutorial: alpha 1 | music: playing, volume 0.5 | god mode: off", lines[1]);
		// The two bad commands each answer with a message, in command order, on the next two
		// lines.
		Assert.Equal(new[] { "unknown command: frobnicate", "wait needs a number of seconds" }, lines[2..4]);
	}

	/// <summary>
	/// Keeps only the first two fields of the scene's state line: time and panel.
	/// </summary>
	private string State() => string.Join(" | ", scene.State().Split(" | ").Take(2));

	/// <summary>
	/// The tests treat the last source that FindObjectsOfType returns as the one played most
	/// recently.
	/// </summary>
	private static AudioSource LastSource() => (AudioSource)Object.FindObjectsOfType(typeof(AudioSource)).Last();
}
