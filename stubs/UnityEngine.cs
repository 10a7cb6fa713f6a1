// Stand-in for the Unity engine (UnityEngine): not a rebuild, only the members the scripts in src/ call
// and the few the host needs (Engine.Frame, Input.Press, Application.builder). It runs the scripts the
// way the engine does: Start, Update, coroutines, agents, bodies and Destroy, frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		// A GameObject goes with its children at the end of the frame, or once t seconds of game time
		// have passed; outside a frame (a click, a hit) it goes at once.
		public static void Destroy(Object obj, float t = 0f)
		{
			// Only a GameObject can be passed here. A component throws an invalid cast, whereas
			// Unity destroys just that component, and Unity always waits at least until the
			// current frame ends.
			var go = (GameObject)obj;
			if (t <= 0f && !Engine.inframe)
				Engine.remove(go);
			else
				Engine.doomed.Add(new KeyValuePair<GameObject, float>(go, Time.time + t));
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Engine.copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			// The clone is always made active, whereas Unity gives it the same active state as the
			// original, so an inactive prefab would give an inactive clone.
			copy.SetActive(true);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static T[] FindObjectsOfType<T>()
		{
			return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			// The Transform is kept outside the components list, so GetComponent<Transform>()
			// gives null here, while in Unity it returns the transform.
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unity calls Awake on an active object as soon as a component is added; this stub
			// never calls Awake.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Engine.Routine { owner = this, steps = routine };
			Engine.routines.Add(r);
			Engine.advance(r);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// The place is kept relative to the parent, so children move with it.
	public class Transform : Component
	{
		internal Vector3 local;
		internal Quaternion localrot = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform above;

		public Vector3 position
		{
			get { return above == null ? local : above.position + above.rotation * local; }
			set { local = above == null ? value : Quaternion.Inverse(above.rotation) * (value - above.position); }
		}

		public Quaternion rotation
		{
			get { return above == null ? localrot : above.rotation * localrot; }
			set { localrot = above == null ? value : Quaternion.Inverse(above.rotation) * value; }
		}

		public Transform parent
		{
			get { return above; }
			set
			{
				var p = position;
				var r = rotation;
				if (above != null)
					above.children.Remove(this);
				above = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 localEulerAngles
		{
			set { localrot = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public void Rotate(float x, float y, float z)
		{
			localrot = localrot * Quaternion.Euler(x, y, z);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = new Quaternion { q = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * Mathf.Deg2Rad) };
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return (N.Vector3)a + (N.Vector3)b; }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return (N.Vector3)a - (N.Vector3)b; }
		public static Vector3 operator *(Vector3 a, float d) { return (N.Vector3)a * d; }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return N.Vector3.Distance(a, b);
		}
	}

	// Hands the arithmetic to System.Numerics, whose yaw-pitch-roll order is Unity's Z, X, Y.
	public struct Quaternion
	{
		internal N.Quaternion q;

		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }
		public static Vector3 operator *(Quaternion a, Vector3 v) { return N.Vector3.Transform(v, a.q); }

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			var flat = MathF.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(forward.x, forward.z), -MathF.Atan2(forward.y, flat), 0) };
		}

		public static Quaternion Inverse(Quaternion a)
		{
			return new Quaternion { q = N.Quaternion.Inverse(a.q) };
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)) };
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			var angle = MathF.Acos(Math.Min(Math.Abs(N.Quaternion.Dot(from.q, to.q)), 1f)) * 2f / Mathf.Deg2Rad;
			return angle == 0f ? to : Slerp(from, to, maxDegreesDelta / angle);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Random
	{
		static System.Random numbers = new System.Random();

		public static int Range(int min, int max)
		{
			return numbers.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// The result can never equal max, whereas Unity's float Range can return max.
			return min + (float)numbers.NextDouble() * (max - min);
		}
	}

	public enum KeyCode { Escape }

	// Keys are fed by the host: Press holds a key for the next frame.
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static void Press(KeyCode key)
		{
			held.Add(key);
		}

		internal static void Release()
		{
			held.Clear();
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return held.Contains(key);
		}
	}

	// Kept in memory for the run, across level loads.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool isPlaying = true;
		// Set by the host: builds scene n in code when a level loads.
		public static Action<int> builder;

		public static void LoadLevel(int index)
		{
			// The scene is cleared and rebuilt within the same call, whereas Unity finishes a
			// level load later, after the current frame.
			foreach (var go in Engine.scene.ToArray())
				Engine.remove(go);
			loadedLevel = index;
			builder(index);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			isPlaying = false;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Application.OpenURL " + url);
		}
	}

	// The engine's log goes to standard error, apart from what the game shows.
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		internal Vector3? destination;

		public void SetDestination(Vector3 target)
		{
			// Frame moves the agent in a straight line toward the target, whereas Unity plans a
			// path on the navigation mesh.
			destination = target;
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 center, size;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Camera : Behaviour
	{
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1);
	}

	public class MeshRenderer : Component
	{
		public Material[] materials = { new Material() };

		internal override Component copy()
		{
			var c = (MeshRenderer)base.copy();
			c.materials = materials.Select(m => new Material { color = m.color }).ToArray();
			return c;
		}
	}

	// A push becomes velocity (one physics step of 0.02 s on a mass of 1) that moves the object.
	public class Rigidbody : Component
	{
		/// <summary>
		/// No gravity is ever applied, so a body keeps the same velocity until it is pushed again;
		/// Unity's bodies fall by default.
		/// </summary>
		public Vector3 velocity;

		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * 0.02f;
		}

		public void AddExplosionForce(float force, Vector3 position, float radius)
		{
			var away = transform.position - position;
			var distance = Vector3.Distance(transform.position, position);
			if (distance <= radius)
				velocity = velocity + (distance > 0f ? away * (1f / distance) : Vector3.up) * (force * (1f - distance / radius) * 0.02f);
		}
	}

	public class Animation : Behaviour
	{
		string clip;

		public void Play(string name)
		{
			clip = name;
		}

		public bool IsPlaying(string name)
		{
			// Once a clip has been played, this stays true forever, whereas in Unity it turns
			// false when the clip ends.
			return clip == name;
		}
	}

	// The host's side of the engine: one frame is Start then Update on every enabled script of an
	// active object, the coroutines whose wait is over, agent and body moves, then due Destroys.
	public static class Engine
	{
		public const float step = 0.02f;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<KeyValuePair<GameObject, float>> doomed = new List<KeyValuePair<GameObject, float>>();
		internal static bool inframe;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float at;
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / step); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			inframe = true;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			var scripts = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (var b in scripts)
				if (running(b) && !b.started)
				{
					b.started = true;
					send(b, "Start");
				}
			foreach (var b in scripts)
				if (running(b) && b.started)
					send(b, "Update");
			foreach (var r in routines.ToArray())
				if (!running(r.owner))
					routines.Remove(r);
				else if (Time.time >= r.at)
					advance(r);
			foreach (var agent in Object.FindObjectsOfType<NavMeshAgent>())
				if (agent.enabled && agent.destination.HasValue)
				{
					var way = agent.destination.Value - agent.transform.position;
					var length = Vector3.Distance(agent.destination.Value, agent.transform.position);
					var move = agent.speed * Time.deltaTime;
					agent.transform.position = length <= move ? agent.destination.Value : agent.transform.position + way * (move / length);
				}
			foreach (var body in Object.FindObjectsOfType<Rigidbody>())
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			foreach (var due in doomed.ToArray())
				if (due.Value <= Time.time)
				{
					doomed.Remove(due);
					remove(due.Key);
				}
			Input.Release();
			inframe = false;
		}

		static bool running(MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void advance(Routine r)
		{
			if (!r.steps.MoveNext())
				routines.Remove(r);
			else
				r.at = Time.time + (r.steps.Current is WaitForSeconds ? ((WaitForSeconds)r.steps.Current).seconds : 0f);
		}

		// Calls the method by name, private or public, as the engine does.
		internal static void send(MonoBehaviour b, string method, params object[] args)
		{
			var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(b, args);
		}

		internal static void send(GameObject go, string method, params object[] args)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
				send(b, method, args);
		}

		internal static void remove(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (var child in go.transform.children.ToArray())
				remove(child.gameObject);
			go.destroyed = true;
			foreach (var c in go.components)
				c.destroyed = true;
			go.transform.parent = null;
			scene.Remove(go);
		}

		internal static GameObject copy(GameObject original, Transform parent)
		{
			var go = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			go.transform.parent = parent;
			go.transform.local = original.transform.local;
			go.transform.localrot = original.transform.localrot;
			foreach (var c in original.components)
			{
				var clone = c.copy();
				clone.gameObject = go;
				if (clone is MonoBehaviour)
					((MonoBehaviour)clone).started = false;
				go.components.Add(clone);
			}
			foreach (var child in original.transform.children)
				copy(child.gameObject, go.transform);
			return go;
		}
	}
}
