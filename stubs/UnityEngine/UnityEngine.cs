// A stand-in for the Unity engine, not Unity: Unity cannot run outside its own player, so this
// holds the members that the game's scripts and the host call, in Unity 4's shapes, and does the
// little work that ../shared/DESIGN.md lists: scenes loaded by name, messages by reflection, the
// frame, touches, moving bodies and trigger overlaps, PlayerPrefs in a file. Nothing is drawn, and
// no sound is played: AudioSource records the clips it was asked to play.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal virtual bool gone { get { return false; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.gone, bNull = (object)b == null || b.gone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component part = original as Component;
			GameObject copy = Engine.Copy(part != null ? part.gameObject : (GameObject)original, position);
			return part != null ? copy.GetComponent(part.GetType()) : copy;
		}

		/// <summary>
		/// Only a GameObject can be destroyed in this stub: a component fails the cast and throws,
		/// whereas Unity removes just that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			GameObject target = (GameObject)obj;
			target.dieAt = Math.Min(target.dieAt, Time.time + t);
		}

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal float dieAt = float.PositiveInfinity;
		internal bool kept, removed;

		internal override bool gone { get { return removed; } }

		public GameObject(string name) : this(name, true) {}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene) Engine.objects.Add(this);
		}

		public Camera camera { get { return GetComponent<Camera>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T part = new T();
			Attach(part);
			return part;
		}

		internal void Attach(Component part)
		{
			part.owner = this;
			components.Add(part);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		internal override bool gone { get { return owner.gone; } }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		// The object has no children here, so the message goes to its own scripts.
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			// The options argument is ignored here, while Unity logs an error under
			// RequireReceiver when no script takes the message.
			Engine.SendAll(owner, methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool woke, started;
	}

	// The frame and the scenes: what Unity's player loop does for these scripts.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quitting;
		internal static string next;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		const BindingFlags Anything = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static void Register(string scene, Action builder) { builders[scene] = builder; }

		// A prefab: an object kept out of the scene, that neither updates nor collides.
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		// The state that a new start of the player begins with.
		public static void Reset()
		{
			Clear(objects.ToList());
			next = null;
			quitting = false;
			Application.loadedLevelName = "";
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			AudioSource.played.Clear();
			Input.held.Clear();
			Input.keys.Clear();
		}

		public static void Frame(float length)
		{
			if (next != null) Load();
			foreach (MonoBehaviour script in Scripts()) Wake(script);
			foreach (MonoBehaviour script in Scripts().Where(s => !s.started && s.enabled))
			{
				script.started = true;
				Send(script, "Start");
			}
			Time.deltaTime = length * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts().Where(s => s.started && s.enabled)) Send(script, "Update");
			// Bodies move once a frame, by the scaled frame time and after Update, whereas Unity
			// steps physics at a fixed rate before Update.
			Move();
			Overlap();
			List<MonoBehaviour> drawing = Scripts().Where(s => s.enabled).ToList();
			for (int pass = 0; pass < 2; pass++)
				foreach (MonoBehaviour script in drawing) Send(script, "OnGUI");
			Clear(objects.Where(o => o.dieAt <= Time.time).ToList());
			Input.Age();
		}

		static void Load()
		{
			Clear(objects.Where(o => !o.kept).ToList());
			touching.Clear();
			// A name with no builder throws here, whereas Unity logs an error and loads nothing.
			string scene = builders.Keys.First(k => string.Equals(k, next, StringComparison.OrdinalIgnoreCase));
			next = null;
			Application.loadedLevelName = scene;
			builders[scene]();
		}

		static void Clear(List<GameObject> leaving)
		{
			foreach (GameObject o in leaving)
			{
				o.removed = true;
				objects.Remove(o);
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Wake(MonoBehaviour script)
		{
			if (script.woke) return;
			script.woke = true;
			Send(script, "Awake");
		}

		// A copy of the object with its tag and every component field by field, woken at once.
		internal static GameObject Copy(GameObject original, Vector3 position)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			foreach (Component part in original.components)
			{
				Component twin = part is Transform ? copy.transform : (Component)Activator.CreateInstance(part.GetType());
				for (Type type = part.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(Anything | BindingFlags.DeclaredOnly))
						field.SetValue(twin, field.GetValue(part));
				if (!(part is Transform)) copy.Attach(twin);
			}
			copy.transform.position = position;
			foreach (MonoBehaviour script in copy.components.OfType<MonoBehaviour>())
			{
				script.woke = script.started = false;
				Wake(script);
			}
			return copy;
		}

		internal static void Send(MonoBehaviour script, string message, params object[] args)
		{
			var key = (script.GetType(), message);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
				methods[key] = method = script.GetType().GetMethod(message, Anything);
			if (method == null) return;
			try
			{
				method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		static void Move()
		{
			foreach (GameObject o in objects)
			{
				Rigidbody2D body = o.GetComponent<Rigidbody2D>();
				if (body != null) o.transform.position = o.transform.position + body.velocity * Time.deltaTime;
			}
		}

		// Circle colliders that start to overlap, one of them with a body, each hear of the other.
		// As in Unity, an object meets others only once its scripts have started.
		static void Overlap()
		{
			var now = new HashSet<(Collider2D, Collider2D)>();
			List<CircleCollider2D> all = objects.Where(o => o.components.OfType<MonoBehaviour>().All(s => s.started))
				.Select(o => o.GetComponent<CircleCollider2D>()).Where(c => c != null).ToList();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					CircleCollider2D a = all[i], b = all[j];
					Vector3 p = a.transform.position, q = b.transform.position;
					float reach = a.radius + b.radius;
					// No isTrigger flag is checked and no exit message is ever sent, whereas Unity
					// sends trigger messages only when a collider is a trigger and also sends
					// OnTriggerExit2D.
					if (a.rigidbody2D == null && b.rigidbody2D == null) continue;
					if ((p.x - q.x) * (p.x - q.x) + (p.y - q.y) * (p.y - q.y) >= reach * reach) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					SendAll(a.gameObject, "OnTriggerEnter2D", b);
					SendAll(b.gameObject, "OnTriggerEnter2D", a);
				}
			touching = now;
		}

		// The message to every script on the object.
		internal static void SendAll(GameObject target, string message, params object[] args)
		{
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
				Send(script, message, args);
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		// The level loads at the start of the next frame.
		public static void LoadLevel(string name) { Engine.next = name; }
		public static void Quit() { Engine.quitting = true; }
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080, sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Began, Stationary = 2 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host holds touches (Began on their first frame) and keys down.
	public static class Input
	{
		public static readonly List<Touch> held = new List<Touch>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount { get { return held.Count; } }
		public static Touch[] touches { get { return held.ToArray(); } }
		public static Touch GetTouch(int index) { return held[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		internal static void Age()
		{
			// A lifted touch is simply removed, with no Ended phase, unlike Unity's.
			for (int i = 0; i < held.Count; i++) held[i] = new Touch { position = held[i].position, phase = TouchPhase.Stationary };
		}
	}

	// Pixels from the bottom left, through the camera's position and orthographic size.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Color backgroundColor;

		public static Camera main
		{
			get
			{
				GameObject tagged = Engine.objects.FirstOrDefault(o => o.tag == "MainCamera");
				return tagged == null ? null : tagged.camera;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - Screen.width / 2f) * unit, centre.y + (position.y - Screen.height / 2f) * unit, centre.z + position.z);
		}
	}

	// A label: its position is in viewport units (0..1), its box is centred there,
	// 24 pixels wide for each character and 50 high.
	public class GUIText : Behaviour
	{
		public string text = "";

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			return Math.Abs(screenPosition.x - p.x * Screen.width) < text.Length * 12 && Math.Abs(screenPosition.y - p.y * Screen.height) < 25;
		}
	}

	public class AudioClip : Object {}

	// Plays nothing: this machine has no sound device. Each clip asked for is recorded.
	public class AudioSource : Behaviour
	{
		public static readonly List<AudioClip> played = new List<AudioClip>();
		public AudioClip clip;

		public void Play() { played.Add(clip); }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
	}

	public class ParticleSystem : Component
	{
		public float startLifetime = 5;
	}

	// Mass 1: a force adds force × 0.02 (Unity's physics step) to the velocity.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		public void AddForce(Vector2 force) { velocity = velocity + force * 0.02f; }
	}

	public class Collider2D : Behaviour {}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		// Degrees, turned about z, then x, then y, as Unity does.
		public static Quaternion Euler(float x, float y, float z)
		{
			double h = Math.PI / 360;
			float cx = (float)Math.Cos(x * h), sx = (float)Math.Sin(x * h), cy = (float)Math.Cos(y * h), sy = (float)Math.Sin(y * h);
			float cz = (float)Math.Cos(z * h), sz = (float)Math.Sin(z * h);
			return new Quaternion { w = cy * cx * cz + sy * sx * sz, x = cy * sx * cz + sy * cx * sz, y = sy * cx * cz - cy * sx * sz, z = cy * cx * sz - sy * sx * cz };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Mathf
	{
		public static float SmoothStep(float from, float to, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		public static int Range(int min, int max) { return source.Next(min, max); }
		/// <summary>
		/// The float range here never returns max, whereas Unity's float Range may.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	// One "key=value" line a key, in the file at path (relative to the working folder).
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Read()
		{
			if (!File.Exists(path)) return new Dictionary<string, string>();
			return File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
		}

		static void Write(string key, string value)
		{
			Dictionary<string, string> all = Read();
			all[key] = value;
			File.WriteAllLines(path, all.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static string GetString(string key)
		{
			string value;
			return Read().TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value) { Write(key, value); }

		public static int GetInt(string key)
		{
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static void SetInt(string key, int value) { Write(key, value.ToString()); }
	}
}
