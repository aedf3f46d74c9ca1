// Stand-in for the Unity engine: the members that the scripts, the game's own classes and the host
// call. Scripts, coroutines, time and touch move only when the host runs a frame (Engine.Frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	/// <summary>
	/// Ignored in this stub: adding a component never adds the required one, whereas Unity adds it.
	/// </summary>
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class Object
	{
		internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		internal bool destroyed;

		public string name { get; set; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		// Copies the object with its components and children; references among the copied parts
		// point at the copies.
		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			var copies = new Dictionary<Object, Object>();
			foreach (GameObject source in original.Tree().ToList())
			{
				// MemberwiseClone copies every field, serialized or not, shares lists with the
				// original and remaps only fields holding an Object directly; Unity copies only
				// serialized data, gives the copy lists of its own and remaps references inside
				// them too.
				var copy = (GameObject)(copies[source] = (Object)source.MemberwiseClone());
				copy.components = source.components.Select(c => (Component)(copies[c] = (Object)c.MemberwiseClone())).ToList();
				copy.components.ForEach(c => c.awoken = false);
				GameObject.all.Add(copy);
			}
			foreach (Object copy in copies.Values)
			{
				for (Type type = copy.GetType(); type != null; type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(Fields))
					{
						if (field.GetValue(copy) is Object value && copies.TryGetValue(value, out Object mapped))
						{
							field.SetValue(copy, mapped);
						}
					}
				}
			}
			var root = (GameObject)copies[original];
			root.name = original.name + "(Clone)";
			root.transform.parentTransform = parent;
			if (root.activeInHierarchy)
			{
				root.Activate();
			}
			return root;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			Component[] found = GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
			var result = (Object[])Array.CreateInstance(type, found.Length);
			found.CopyTo(result, 0);
			return result;
		}

		public static void Destroy(GameObject target)
		{
			// Destruction is immediate here and sends only OnDestroy; Unity delays it to the end
			// of the frame and sends OnDisable first.
			List<GameObject> tree = target.Tree().ToList();
			List<Component> components = tree.SelectMany(o => o.components).ToList();
			components.Where(c => c.awoken).ToList().ForEach(c => c.Send("OnDestroy"));
			tree.Concat<Object>(components).ToList().ForEach(o => o.destroyed = true);
			GameObject.all.RemoveAll(tree.Contains);
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		// A UI object is made with typeof(RectTransform), its transform.
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			all.Add(this);
			AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public int layer { get; set; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			// Deactivating sends nothing here; Unity sends OnDisable to what leaves the hierarchy.
			if (activeSelf != value)
			{
				activeSelf = value;
				Activate();
			}
		}

		// Sends Awake (the first time) and OnEnable to what has just become active in the hierarchy.
		internal void Activate()
		{
			foreach (Component component in components.ToList())
			{
				if (activeInHierarchy)
				{
					component.Wake();
				}
			}
			foreach (GameObject child in Children().Where(o => o.activeSelf).ToList())
			{
				child.Activate();
			}
		}

		internal IEnumerable<GameObject> Children() => all.Where(o => o.transform.parent == transform);
		internal IEnumerable<GameObject> Tree() => Children().ToList().SelectMany(o => o.Tree()).Prepend(this);

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy)
			{
				component.Wake();
			}
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

		/// <summary>
		/// A message that no component handles is silently skipped here; Unity's default logs an
		/// error.
		/// </summary>
		public void SendMessage(string methodName, object value = null) => components.ToList().ForEach(c => c.Send(methodName, value));
	}

	public class Component : Object
	{
		internal bool awoken;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Send("Awake");
			}
			if (gameObject.activeInHierarchy)
			{
				Send("OnEnable");
			}
		}

		// Calls the named method, private or public, as Unity's messages do.
		internal void Send(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(this, routine);
	}

	public sealed class Coroutine
	{
		private static readonly List<Coroutine> running = new List<Coroutine>();
		private readonly MonoBehaviour owner;
		private readonly IEnumerator routine;
		private int frame;
		private float until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			running.Add(this);
			Resume();
		}

		private void Resume()
		{
			if (!routine.MoveNext())
			{
				running.Remove(this);
				return;
			}
			frame = Engine.frameCount;
			// Only WaitForSecondsRealtime waits on time, and every other yield resumes on the next
			// frame, whereas Unity resumes WaitForEndOfFrame late in the same frame and waits for
			// a yielded Coroutine to finish.
			until = routine.Current is WaitForSecondsRealtime wait ? Time.realtimeSinceStartup + wait.seconds : 0;
		}

		// Moves each coroutine on once a frame, after the frame it yielded in and its wait.
		internal static void Step()
		{
			foreach (Coroutine coroutine in running.ToList())
			{
				if (!coroutine.owner.gameObject.activeInHierarchy)
				{
					running.Remove(coroutine);
				}
				else if (coroutine.frame < Engine.frameCount && Time.realtimeSinceStartup >= coroutine.until)
				{
					coroutine.Resume();
				}
			}
		}
	}

	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;

		public WaitForSecondsRealtime(float time) => seconds = time;
	}

	public class WaitForEndOfFrame { }

	public class Transform : Component
	{
		internal Transform parentTransform;

		// Wakes the object when the new parent makes it active in the hierarchy.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				bool wasActive = gameObject.activeInHierarchy;
				parentTransform = value;
				if (!wasActive && gameObject.activeInHierarchy)
				{
					gameObject.Activate();
				}
			}
		}

		/// <summary>
		/// A stored value that is not combined with the parent's, so moving a parent leaves its
		/// children in place, unlike Unity.
		/// </summary>
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// worldPositionStays is ignored; since position is not relative to the parent here, it
		/// stays either way.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays = true) => this.parent = parent;
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
		public static Vector2 zero => new Vector2(0, 0);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
		public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) => (this.center, this.size) = (center, size);
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction);
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	// Orthographic and looking straight down: screen right is world +x, screen up is world +z.
	public class Camera : Behaviour
	{
		/// <summary>
		/// The first active camera, whatever its tag; Unity's is the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => (Camera)FindObjectsOfType(typeof(Camera)).FirstOrDefault();

		public float orthographicSize { get; set; } = 5;
		public float aspect => (float)Screen.width / Screen.height;

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 center = transform.position;
			float height = orthographicSize * 2;
			return new Ray(
				new Vector3(center.x + (position.x / Screen.width - .5f) * height * aspect, center.y, center.z + (position.y / Screen.height - .5f) * height),
				new Vector3(0, -1, 0));
		}
	}

	public static class Physics
	{
		// The nearest active BoxCollider on a layer of the mask, its box being its transform's
		// position and localScale. Rays go straight down, as the stand-in camera casts them.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			bool hit = false;
			foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				Vector3 center = box.transform.position;
				Vector3 size = box.transform.localScale;
				float distance = ray.origin.y - center.y - size.y / 2;
				if ((layerMask & 1 << box.gameObject.layer) != 0 && distance >= 0 && distance <= maxDistance
					&& Math.Abs(ray.origin.x - center.x) <= size.x / 2 && Math.Abs(ray.origin.z - center.z) <= size.z / 2)
				{
					maxDistance = distance;
					hitInfo.point = ray.origin + ray.direction * distance;
					hit = true;
				}
			}
			return hit;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider { }

	public static class LayerMask
	{
		// Line N of ProjectSettings/Layers.txt, beside the program, names layer N.
		public static int NameToLayer(string layerName) => Array.IndexOf(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "Layers.txt")), layerName);
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
	}

	public static class Mathf
	{
		public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
		public static float Min(float a, float b) => Math.Min(a, b);
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = .02f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Input
	{
		internal static bool? touch;

		public static bool GetMouseButtonDown(int button) => button == 0 && touch == true;
		public static bool GetMouseButtonUp(int button) => button == 0 && touch == false;
	}

	public static class Application
	{
		public static void Quit()
		{
			GameObject.all.ToList().ForEach(o => o.SendMessage("OnApplicationQuit"));
			GameObject.all.Where(o => o.transform.parent == null).ToList().ForEach(Object.Destroy);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool isPlaying { get; private set; }
		private bool started;

		/// <summary>
		/// Clips have no length and Play needs no clip, so a played source keeps playing until
		/// paused; Unity stops it at a non-looping clip's end and plays nothing without a clip.
		/// </summary>
		public void Play() => isPlaying = started = true;
		public void Pause() => isPlaying = false;
		public void UnPause() => isPlaying = started;
	}

	public enum WrapMode
	{
		Once,
		Loop
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Nothing advances this from frame to frame, so only code that sets normalizedTime moves
		/// the animation, while Unity advances it each frame during play.
		/// </summary>
		internal float normalizedTime;

		public AnimationClip clip { get; set; }
		public bool isPlaying { get; internal set; }
		public AnimationState this[string name] => name == clip.name ? new AnimationState(this) : null;

		public void Play() => (normalizedTime, isPlaying) = (0, true);
		public void Stop() => isPlaying = false;
	}

	// A clip that does not loop stops playing once normalizedTime reaches 1.
	public class AnimationState
	{
		private readonly Animation animation;

		internal AnimationState(Animation animation) => this.animation = animation;

		public WrapMode wrapMode => animation.clip.wrapMode;

		public float normalizedTime
		{
			get => animation.normalizedTime;
			set
			{
				animation.normalizedTime = value;
				animation.isPlaying &= value < 1 || wrapMode == WrapMode.Loop;
			}
		}
	}

	// The host's side of the engine, not Unity's API: frames, and serialized fields set by name.
	public static class Engine
	{
		internal static int frameCount;

		// Runs one frame of that many real seconds: touch true starts a touch in it, false ends one.
		public static void Frame(float seconds, bool? touch = null)
		{
			frameCount++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.realtimeSinceStartup += seconds;
			Input.touch = touch;
			foreach (GameObject o in GameObject.all.ToList().Where(o => o.activeInHierarchy))
			{
				o.SendMessage("Update");
			}
			Coroutine.Step();
			Input.touch = null;
		}

		public static T Set<T>(T target, string field, object value)
		{
			for (Type type = target.GetType(); ; type = type.BaseType)
			{
				FieldInfo info = type.GetField(field, Object.Fields);
				if (info != null)
				{
					info.SetValue(target, value);
					return target;
				}
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = new Color(1, 1, 1, 1);
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text { get; set; }
	}

	public class Image : MaskableGraphic { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.Serialization
{
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}
