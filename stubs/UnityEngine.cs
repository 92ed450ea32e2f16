// Stand-in for the Unity engine, not Unity itself: only what the scripts call, a player loop that
// Engine runs, boxes for the raycasts, and no renderer or sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Removes the component at once and sends OnDestroy there and then, while Unity defers
		/// destruction to the end of the frame; a GameObject passed here is left alone, though
		/// Unity would destroy it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Component c && c.gameObject.components.Remove(c)) Engine.Send(c, "OnDestroy");
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { name = name, gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			activeSelf = value;
			if (!Engine.loaded) return;
			// Deactivating sends no OnDisable, unlike Unity, which sends it to each enabled
			// behaviour; only the coroutines of objects that are now inactive are dropped.
			if (value) Engine.Wake(this);
			else Engine.coroutines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { name = name, gameObject = this };
			components.Add(component);
			// Before Engine.Load an added component gets no Awake or OnEnable, while Unity runs
			// Awake inside AddComponent on an active object.
			if (Engine.loaded && activeInHierarchy) Engine.Wake(component);
			return component;
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray()) Engine.Send(c, methodName);
		}
	}

	public class Component : Object
	{
		internal bool awake, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { owner = this, body = routine };
			Engine.coroutines.Add(r);
			r.Step();
		}
	}

	class Routine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal float until;
		internal int frame;

		internal void Step()
		{
			frame = Engine.frames;
			if (!body.MoveNext()) Engine.coroutines.Remove(this);
			else until = body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}
	}

	/// <summary>
	/// The stand-in's own driver, doing what Unity's player loop does for the scene that was built.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> coroutines = new List<Routine>();
		internal static bool loaded;
		internal static int frames;

		/// <summary>The scene is set up: Awake and OnEnable go to each active component.</summary>
		public static void Load()
		{
			loaded = true;
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Wake(g);
		}

		public static void Frame()
		{
			Each(b => !b.started, b => { b.started = true; Send(b, "Start"); });
			Each(b => b.started, b => Send(b, "Update"));
			foreach (Routine r in coroutines.ToArray())
				if (coroutines.Contains(r) && r.frame < frames && Time.time >= r.until) r.Step();
			frames++;
			Time.time += Time.deltaTime;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Frame();
		}

		/// <summary>Unloads the scene: OnDestroy goes to every component.</summary>
		public static void Unload()
		{
			foreach (Component c in objects.SelectMany(g => g.components).ToArray()) Send(c, "OnDestroy");
			objects.Clear();
			coroutines.Clear();
			loaded = false;
			Time.time = 0;
		}

		static void Each(Func<Behaviour, bool> due, Action<Behaviour> act)
		{
			foreach (Behaviour b in objects.SelectMany(g => g.GetComponents<Behaviour>()).ToArray())
				if (due(b) && b.enabled && b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b)) act(b);
		}

		internal static void Wake(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) Wake(c);
			foreach (Transform child in g.transform.children.ToArray()) Wake(child.gameObject);
		}

		internal static void Wake(Component c)
		{
			if (!c.awake) { c.awake = true; Send(c, "Awake"); }
			if (!(c is Behaviour b) || b.enabled) Send(c, "OnEnable");
		}

		internal static void Send(Component c, string message)
		{
			c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(c, null);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;
		/// <summary>
		/// Stored as given, unwrapped and not combined with the parents, while Unity's eulerAngles
		/// is the world rotation with angles read back in 0 to 360.
		/// </summary>
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		/// <summary>
		/// Only the parents' positions add up here: parent rotation and scale are ignored, unlike
		/// Unity.
		/// </summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		/// <summary>
		/// Any index other than 0 or 1 gives z, while Unity throws for an index outside 0 to 2.
		/// </summary>
		public float this[int index] => index == 0 ? x : index == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
		public static Color white => new Color(1, 1, 1);
	}

	public static class Time
	{
		/// <summary>
		/// A fixed 0.02 seconds per frame, where Unity measures each frame's real length.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float time { get; internal set; }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		/// <summary>There is no renderer: nothing is drawn.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Sprite : Object { }
	public class Material : Object { }
	public class TextAsset : Object { public string text; }
	public class AudioClip : Object { }
	public class AnimationClip : Object { public float length; }
	public class MeshRenderer : Component { public Material material; }
	public class BoxCollider : Component { public Vector3 center, size; }

	/// <summary>There is no sound device: a clip that would play is logged.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Debug.Log("PlayOneShot " + clip.name);
	}

	public static class Resources
	{
		/// <summary>Loads a TextAsset from the Resources folder beside the program; the path leaves out the file's extension.</summary>
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == path) : null;
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	public static class Application
	{
		/// <summary>There is no browser here: the address is logged.</summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public class AnimationState
	{
		public float speed = 1f, time, length;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] => states[name];

		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };

		public bool Play(string animation)
		{
			Stop();
			states[animation].playing = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values) s.playing = false;
		}

		void Update()
		{
			foreach (AnimationState s in states.Values.Where(s => s.playing))
			{
				s.time += s.speed * Time.deltaTime;
				if (s.time <= 0 || s.time >= s.length) { s.time = Math.Clamp(s.time, 0, s.length); s.playing = false; }
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
	}

	public static class LayerMask
	{
		private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Platform" };
		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
	}

	public static class Physics
	{
		/// <summary>The ray meets the nearest BoxCollider of an active object on the mask's layers.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			// Boxes stay axis-aligned, ignoring rotation and scale, and a ray that starts inside a
			// box hits it at distance 0, while Unity reports no hit for a collider the ray starts
			// in.
			hitInfo = new RaycastHit { distance = maxDistance };
			bool found = false;
			foreach (BoxCollider box in Engine.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.GetComponents<BoxCollider>()))
			{
				Vector3 centre = box.transform.position + box.center;
				float near = 0, far = maxDistance;
				for (int axis = 0; axis < 3; axis++)
				{
					float low = centre[axis] - box.size[axis] / 2, high = centre[axis] + box.size[axis] / 2;
					if (direction[axis] == 0)
					{
						if (origin[axis] < low || origin[axis] > high) far = -1;
						continue;
					}
					float t1 = (low - origin[axis]) / direction[axis], t2 = (high - origin[axis]) / direction[axis];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hitInfo.distance)
				{
					hitInfo = new RaycastHit { distance = near, point = origin + direction * near };
					found = true;
				}
			}
			return found;
		}
	}
}

namespace UnityEngine.SceneManagement { }

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Sprite sprite; }

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor;
	}

	public class Button : Behaviour, EventSystems.ISubmitHandler
	{
		public ColorBlock colors;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>
		/// Presses the button whether or not it is enabled or active; Unity's Button ignores submit
		/// unless it is active and interactable.
		/// </summary>
		public void OnSubmit(EventSystems.BaseEventData eventData) => onClick.Invoke();

		public class ButtonClickedEvent
		{
			private readonly List<Action> calls = new List<Action>();
			public void AddListener(Action call) => calls.Add(call);
			public void Invoke() { foreach (Action call in calls.ToArray()) call(); }
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { public static EventSystem current; }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public interface ISubmitHandler { void OnSubmit(BaseEventData eventData); }

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T>(T handler, BaseEventData eventData);

		public static EventFunction<ISubmitHandler> submitHandler => (handler, eventData) => handler.OnSubmit(eventData);

		/// <summary>Sends the event to each handler on the object; a Button's submit presses it.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
		{
			T[] handlers = target.GetComponents<T>();
			foreach (T handler in handlers) functor(handler, eventData);
			return handlers.Length > 0;
		}
	}
}
