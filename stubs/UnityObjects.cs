// Stand-in for the Unity engine (UnityEngine): objects, components and messages, only what Stupid Zombies calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;
		internal int id = ++Engine.created;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Gives the bare name, unlike Unity, which adds the type in brackets.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy(Object o) { if (o) Engine.doomed.Add(o); }
		public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).kept = true; }

		public static void DestroyImmediate(Object o)
		{
			if (!o || o is Transform)
				return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				Engine.Kill(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToList())
				DestroyImmediate(child.gameObject);
			go.transform.parent = null;
			foreach (Component c in go.components.ToList())
				Engine.Kill(c);
			go.destroyed = true;
			Engine.objects.Remove(go);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = Engine.All<Component>().Where(type.IsInstanceOfType).ToList();
			Array array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				array.SetValue(found[i], i);
			return (Object[])array;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self = true, asset, kept;
		public int layer;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool active
		{
			get { return self; }
			set
			{
				bool woken = value && !self;
				self = value;
				if (woken && Engine.playing && !asset)
					Engine.Wake(this, true);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToList())
				child.gameObject.SetActiveRecursively(state);
		}

		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (Engine.playing && self && !asset)
				Engine.Wake(c, true);
			return c;
		}

		public Component AddComponent(string type) { return AddComponent(Engine.TypeNamed(type)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c && Engine.Bases(c.GetType()).Any(t => t.Name == type));
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> found = components.OfType<T>().Where(c => c).ToList();
			foreach (Transform child in transform.children)
				if (includeInactive || child.gameObject.self)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		/// <summary>
		/// A message no component handles is dropped silently, unlike Unity, whose default logs an
		/// error when nothing receives it.
		/// </summary>
		public void SendMessage(string message, object value = null)
		{
			foreach (Component c in components.ToList())
				if (c)
					Engine.Call(c, message, value == null ? new object[0] : new[] { value });
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.self && g.name == name); }
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool on = true;
		/// <summary>
		/// Turning a behaviour off sends no OnDisable, and neither does clearing active, unlike
		/// Unity, which sends OnDisable in both cases.
		/// </summary>
		public bool enabled
		{
			get { return on; }
			set
			{
				bool woken = value && !on;
				on = value;
				if (woken && awoken && gameObject.self && Engine.playing)
					Engine.Call(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (c.Advance())
				Engine.routines.Add(c);
			return c;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float until = -1;

		internal bool Advance()
		{
			try
			{
				if (!routine.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Engine.Report(e);
				return false;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			until = wait == null ? -1 : Time.time + wait.seconds;
			frame = Engine.frame;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Vector3 at, angles;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return at; }
			set
			{
				Vector3 move = value - at;
				at = value;
				foreach (Transform child in children)
					child.position += move;
			}
		}

		/// <summary>
		/// Setting a rotation leaves children where they are, unlike Unity, where they turn with
		/// their parent; a parent's localScale likewise does not reach its children.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }

		public Quaternion rotation
		{
			get { return Quaternion.Euler(angles.x, angles.y, angles.z); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform parent
		{
			get { return up; }
			set
			{
				up?.children.Remove(this);
				up = value;
				value?.children.Add(this);
			}
		}

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - at;
			if (d.magnitude > 1e-5f)
				eulerAngles = new Vector3(-(float)Math.Asin(d.y / d.magnitude), (float)Math.Atan2(d.x, d.z), 0) * (180f / (float)Math.PI);
		}
	}

	// Unity's part: the scene, the frame loop and the messages. The host drives it.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static bool playing;
		internal static int created, frame;
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static List<T> All<T>() where T : Component
		{
			// Only each object's own active flag is checked, so components under an inactive
			// parent still count, unlike Unity, which skips them.
			return objects.Where(g => g.self).SelectMany(g => g.components).OfType<T>().Where(c => c).ToList();
		}

		internal static IEnumerable<Type> Bases(Type t)
		{
			for (; t != null; t = t.BaseType)
				yield return t;
		}

		internal static Type TypeNamed(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);
		}

		internal static object Call(Component c, string message, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), message, args.Length);
			if (m == null && args.Length == 1)
			{
				m = Method(c.GetType(), message, 0);
				args = new object[0];
			}
			try
			{
				return m?.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		static MethodInfo Method(Type type, string name, int count)
		{
			MethodInfo m;
			if (!methods.TryGetValue((type, name, count), out m))
				methods[(type, name, count)] = m = Bases(type)
					.SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
			return m;
		}

		internal static void Report(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
			Console.WriteLine("  " + e.StackTrace?.Split('\n')[0].Trim());
		}

		internal static void Wake(Component c, bool enable)
		{
			if (!c.awoken)
			{
				c.awoken = enable = true;
				Call(c, "Awake");
			}
			if (enable && c && c.gameObject.self && (c as Behaviour)?.enabled == true)
				Call(c, "OnEnable");
		}

		internal static void Wake(GameObject go, bool enable)
		{
			foreach (Component c in go.components.ToList())
				if (c && go.self)
					Wake(c, enable);
		}

		internal static void Kill(Component c)
		{
			if (c.awoken && !c.destroyed)
				Call(c, "OnDestroy");
			c.destroyed = true;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			Component part = original as Component;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Copy(part ? part.gameObject : (GameObject)original, null, map);
			root.name += "(Clone)";
			if (position.HasValue)
			{
				root.transform.position = position.Value;
				root.transform.rotation = rotation;
			}
			foreach (Component c in map.Values.OfType<Component>())
				foreach (FieldInfo f in Bases(c.GetType()).TakeWhile(t => t != typeof(Component))
					.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
				{
					object value = f.GetValue(c);
					Object target;
					if (value is Object o && map.TryGetValue(o, out target))
						f.SetValue(c, target);
					else if (value is Object[] array && array.Any(x => x != null && map.ContainsKey(x)))
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
							if (array[i] != null && map.TryGetValue(array[i], out target))
								copy.SetValue(target, i);
						f.SetValue(c, copy);
					}
				}
			if (playing)
				foreach (GameObject go in map.Values.OfType<GameObject>().OrderBy(g => g.id).ToList())
					if (go.self)
						Wake(go, true);
			return part ? map[part] : root;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { layer = source.layer, self = source.self };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.position = source.transform.position;
			go.transform.eulerAngles = source.transform.eulerAngles;
			go.transform.localScale = source.transform.localScale;
			go.transform.parent = parent;
			foreach (Component c in source.components.Skip(1))
			{
				// Every field is copied shallowly, so a clone shares lists and other reference
				// fields with its source and keeps private unserialized values, unlike Unity,
				// which copies only serialized fields and gives each clone its own lists.
				Component copy = c.Copy();
				copy.gameObject = go;
				copy.id = ++created;
				copy.awoken = copy.started = false;
				if (copy is Renderer r)
					r.material = new Material { color = r.material.color };
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, go.transform, map);
			return go;
		}

		public static void StartScene()
		{
			playing = true;
			foreach (GameObject go in objects.ToList())
				if (go && go.self)
					Wake(go, false);
		}

		static void Each(string message)
		{
			foreach (Component c in All<Component>())
				if (c && c.awoken && c.gameObject.self && (c as Behaviour)?.enabled != false && (c.started || !(c is MonoBehaviour)))
					Call(c, message);
		}

		public static void Frame()
		{
			frame++;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour c in All<MonoBehaviour>())
				if (c && c.awoken && !c.started && c.enabled && c.gameObject.self)
				{
					c.started = true;
					if (Call(c, "Start") is IEnumerator routine)
						c.StartCoroutine(routine);
				}
			// Physics steps once per frame with deltaTime and no FixedUpdate is ever sent, unlike
			// Unity, which runs physics and FixedUpdate on a fixed timestep.
			Physics.Step();
			Each("Update");
			// Coroutines end only when they finish, throw or lose their owner, unlike Unity, which
			// also stops them when the object is deactivated.
			foreach (Coroutine c in routines.ToList())
				if (!c.owner || (c.until < 0 ? c.frame < frame : Time.time >= c.until) && !c.Advance())
					routines.Remove(c);
			Each("LateUpdate");
			GUI.drawn.Clear();
			Each("OnGUI");
			GUI.clicks.Clear();
			Gizmos.drawn.Clear();
			Each("OnDrawGizmos");
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				Object.DestroyImmediate(o);
			}
			Input.mouseDown = Input.mouseUp = false;
			Input.keysDown.Clear();
			string level = Application.pending;
			if (level != null)
			{
				Application.pending = null;
				foreach (GameObject go in objects.ToList())
					if (!go.kept && go.transform.parent == null)
						Object.DestroyImmediate(go);
				playing = false;
				Application.loader(level);
				StartScene();
			}
		}

		public static void Reset()
		{
			playing = false;
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null)
					Object.DestroyImmediate(go);
			routines.Clear();
			doomed.Clear();
			Physics.touching.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			Time.timeScale = 1;
			Random.seed = 0;
			Input.mouseDown = Input.mouseUp = Input.mouseHeld = false;
			Input.keysDown.Clear();
			GUI.drawn.Clear();
			GUI.clicks.Clear();
			GUI.typed.Clear();
			Gizmos.drawn.Clear();
			Application.openedURLs.Clear();
			Application.pending = null;
		}
	}
}
