// The start: builds the scene, then runs one command a line from standard input and prints what a
// player would see and hear.
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Code.Core;
using Game.Code.Gameplay.Player;
using Game.Code.Gameplay.PowerUps;
using Game.Code.Pool;
using Game.Code.Sound;
using Game.Code.Tutorial;
using Game.Code.UI;
using Game.Code.Utilities;
using Game.Prefabs.Popup;
using HFramework.API;
using UnityEngine;
using UnityEngine.UI;
using static System.FormattableString;

// Builds the scene, then reads standard input one line at a time. A line either triggers a button,
// runs 1/60-second frames or calls a named dev action, and each command that ran prints one line
// of state. Buttons must match the whole trimmed line, while wait and dev take everything after
// the first space as their argument. Only frames move time, touch, scripts and coroutines. End of
// input or quit stops the loop, and Application.Quit then sends OnApplicationQuit and destroys
// every root object.
var scene = new Scene();
var buttons = new Dictionary<string, Action>
{
	["down"] = () => Engine.Frame(1 / 60f, true),
	["up"] = () => Engine.Frame(1 / 60f, false),
	["start"] = scene.Core.StartGameplay,
	["pause"] = scene.Core.PauseGameplay,
	["unpause"] = scene.Core.UnpauseGameplay,
	["continue"] = scene.Core.ContinueGameplay,
	["stop"] = scene.Core.StopGameplay,
	["game-pause"] = () => HApi.Gameplay.OnGamePause?.Invoke(true),
	["game-resume"] = () => HApi.Gameplay.OnGamePause?.Invoke(false),
};
for (string line; (line = Console.ReadLine()?.Trim()) != null && line != "quit";)
{
	string[] words = line.Split(' ', 2);
	string value = words.ElementAtOrDefault(1);
	if (buttons.TryGetValue(line, out Action button))
	{
		button();
	}
	else if (words[0] == "wait" && float.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
	{
		// Runs round(seconds × 60) frames: wait 0.5 gives 30, and wait 0.001 gives none yet still
		// prints the state.
		for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
		{
			Engine.Frame(1 / 60f);
		}
	}
	else if (words[0] == "dev" && HApi.Development.CustomDevActions.FirstOrDefault(a => a.Name == value).Action is Action devAction)
	{
		devAction();
	}
	else
	{
		// Reached for an unmatched line, for a wait without a parsable number (value is null when
		// there is no space), or for a dev name with no action, since its default tuple carries a
		// null Action; no state is printed.
		Console.WriteLine(words[0] == "wait" ? "wait needs a number of seconds" : "unknown command: " + line);
		continue;
	}
	Console.WriteLine(scene.State());
}
Application.Quit();

// The scene as a scene file holds it: built inactive under one root, its objects wake in the order
// they are made when the root is activated.
public class Scene
{
	public readonly AudioClip Music = new AudioClip { name = "Gameplay Music" };
	public readonly GameplayCore Core;
	public readonly SoundController Sound;
	public readonly AudioSource Sfx;
	public readonly TutorialBehaviour Tutorial;
	public readonly Text TutorialText;
	public readonly PopupText Popup;
	public readonly GameObject Container;
	private readonly Transform root = new GameObject("Scene").transform;

	public Scene()
	{
		// No component wakes while the root is inactive, so every Awake, run when the constructor
		// ends by activating the root, already sees the fields set here.
		root.gameObject.SetActive(false);
		// With orthographic size 5 and aspect 1080/1920 the view spans 5.625 by 10 world units
		// around the camera, inside the 10 by 100 road, so a ray from any on-screen point falls
		// within the road and meets its top 9.5 units down, at y 0.5.
		Screen.width = 1080;
		Screen.height = 1920;
		Add<Camera>("Main Camera").transform.position = new Vector3(0, 10, 0);
		BoxCollider road = Add<BoxCollider>("Road");
		road.gameObject.layer = LayerConverter.GetLayerId(LayerType.Road);
		road.transform.localScale = new Vector3(10, 1, 100);

		Core = Add<GameplayCore>("Gameplay Core");
		Engine.Set(Core, "gameConfig", Engine.Set(new GameConfig(), "powerupList", new List<PowerupConfig> { Typed<PowerupConfig>(PowerupType.Boost), Typed<PowerupConfig>(PowerupType.Shield), Typed<PowerupConfig>(PowerupType.Magnet) }));
		// The data list leaves out Magnet, which the config lists.
		Engine.Set(Core, "powerups", Engine.Set(new PowerupsData(), "powerupList", new List<PowerupData> { Typed<PowerupData>(PowerupType.Shield), Typed<PowerupData>(PowerupType.Boost) }));
		Add<TouchController>("Touch Controller");
		Add<ObjectPool>("Object Pool");

		Sound = Add<SoundController>("Sound Controller");
		Engine.Set(Sound, "gameplayMusicData", Engine.Set(new MusicData(), "clip", Music));
		Engine.Set(Sound, "sounds", new List<SoundData> { Entry(SoundType.Crash, PoolType.Random, "Crash 1", "Crash 2", "Crash 3"), Entry(SoundType.Click, PoolType.Ordered, "Click") });
		Sfx = Add<AudioSource>("Sfx");
		Sfx.gameObject.AddComponent<SfxController>();

		Tutorial = Add<TutorialBehaviour>("Tutorial");
		Tutorial.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "Tap", length = 1, wrapMode = WrapMode.Loop };
		TutorialText = Add<Text>("Tutorial Text", Tutorial.transform);
		Image hand = Add<Image>("Tutorial Hand", Tutorial.transform);
		// Transparent until the tutorial's first fade-in.
		TutorialText.color = hand.color = new Color(1, 1, 1, 0);
		Engine.Set(Tutorial, "tutorialText", TutorialText);
		Engine.Set(Tutorial, "tutorialComponents", new List<MaskableGraphic> { TutorialText, hand });

		Popup = Add<PopupText>("Popup Text");
		Text label = Add<Text>("Label", Popup.transform);
		label.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "Pop", length = 1 };
		label.gameObject.SetActive(false);
		Engine.Set(Engine.Set(Engine.Set(Popup, "tutorial", Tutorial), "textLabel", label), "defaultFontSize", 100);

		PowerupPanel panel = Add<PowerupPanel>("Powerup Panel");
		Container = Add<Image>("Container", panel.transform).gameObject;
		Powerup item = Add<Powerup>("Powerup");
		// Inactive and outside the container, the item never wakes and State does not list it.
		item.gameObject.SetActive(false);
		Engine.Set(item, "typeText", item.gameObject.AddComponent<Text>());
		Engine.Set(Engine.Set(Engine.Set(panel, "powerupContainer", Container.transform), "powerupItem", item), "overlay", Add<Image>("Overlay", panel.transform));

		Add<ConsoleManager>("Console");
		root.gameObject.SetActive(true);
	}

	/// <summary>
	/// First throws when no active AudioSource holds Music, so State needs such a source to exist.
	/// </summary>
	public AudioSource MusicSource => UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().First(s => s.clip == Music);

	public string State()
	{
		string items = string.Join(" ", Container.GetComponentsInChildren<Powerup>().Select(p => p.GetComponent<Text>().text));
		AudioSource music = MusicSource;
		// For example: time 0.5 | panel: hidden | tutorial: alpha 0.33 | music: paused, volume 0.8
		// | god mode: off.
		return Invariant($"time {Time.timeScale:0.###} | panel: {(Container.activeSelf ? items : "hidden")} | tutorial: {(Tutorial.gameObject.activeSelf ? Invariant($"alpha {TutorialText.color.a:0.##}") : "hidden")} | music: {(music.isPlaying ? "playing" : "paused")}, volume {music.volume:0.##} | god mode: {(PlayerCar.GodMode ? "on" : "off")}");
	}

	private T Add<T>(string name, Transform parent = null) where T : Component
	{
		var o = new GameObject(name, typeof(RectTransform));
		o.transform.parent = parent ?? root;
		return o.AddComponent<T>();
	}

	/// <summary>
	/// Serves both PowerupConfig and PowerupData, since each declares a private field named type.
	/// </summary>
	private static T Typed<T>(PowerupType type) where T : new() => Engine.Set(new T(), "type", type);

	public static SoundData Entry(SoundType type, PoolType poolType, params string[] clips)
	{
		return Engine.Set(Engine.Set(Engine.Set(new SoundData(), "type", type), "poolType", poolType), "clips", clips.Select(clip => new AudioClip { name = clip }).ToList());
	}
}
