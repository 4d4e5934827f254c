// Stand-in for the Unity engine (not rebuilt): objects, components, the player loop and scenes,
// with only the members the game's scripts call. Host is the engine's own side, which Unity's
// player loop and editor do: frames, scenes by build index and prefabs registered for Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool isDestroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null and is false, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.isDestroyed, bNull = b is null || b.isDestroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.isDestroyed; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && isDestroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Host.Instantiate(original); }
		public static void Destroy(Object o) { if (o) Host.pendingDestroy.Add(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			go.transform.root.gameObject.persistent = true;
		}
		public static T FindObjectOfType<T>() where T : Object
		{
			return Host.world.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
		internal Object CloneObject() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted here. Unity throws when a tag not defined in the tag manager is
		/// set or searched for.
		/// </summary>
		public string tag = "Untagged";
		internal bool active = true, inWorld, persistent;
		internal Func<GameObject> builder;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inWorld)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			this.inWorld = inWorld;
			if (inWorld) Host.world.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && inWorld && !isDestroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Host.Refresh(this);
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component
		{
			T c = Activator.CreateInstance<T>();
			c.gameObject = this;
			components.Add(c);
			Host.Refresh(this);
			return c;
		}
		/// <summary>Calls the named method, private ones too, on each behaviour of this object.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				received |= Host.Call(b, methodName);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.world.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, live, started;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; Host.Refresh(gameObject); } }
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		/// <summary>Calls the named method with the value when it takes one parameter, without it when it takes none.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null));
		}
		public void Invoke(string methodName, float time) { Host.Schedule(time, () => Host.Call(this, methodName), this); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
		Vector3 lossyScale { get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform is null ? value : Vector3.Scale(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), Inv(parentTransform.lossyScale)); }
		}
		public Quaternion rotation
		{
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>Keeps the world pose when worldPositionStays, as in Unity.</summary>
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				localScale = p is null ? scale : Vector3.Scale(scale, Inv(p.lossyScale));
			}
			Host.Refresh(gameObject);
		}
		public void LookAt(Transform target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target.position - position, worldUp); }

		static Vector3 Inv(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }
	}

	public static class Resources
	{
		/// <summary>The prefab the host registered under that path, else a blank placeholder.</summary>
		public static Object Load(string path) { return Load<GameObject>(path); }
		public static T Load<T>(string path) where T : Object
		{
			if (Host.assets.TryGetValue(path, out Object asset) && asset is T found) return found;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			// An unknown path gives a new blank object here; Unity's Resources.Load returns null
			// when nothing is at the path.
			T blank = typeof(T) == typeof(GameObject) ? (T)(Object)new GameObject(name, false) : Activator.CreateInstance<T>();
			blank.name = name;
			return blank;
		}
	}

	/// <summary>The engine's side: the player loop, scenes by build index, prefabs for Resources.</summary>
	public static class Host
	{
		/// <summary>
		/// Every frame here lasts exactly 1/60 s; in Unity, deltaTime follows the real frame time.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		public static float time;
		internal static int frame, activeScene = -1;
		internal static int? pendingScene;
		internal static readonly List<GameObject> world = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<(float due, Action action, MonoBehaviour owner)> timers = new List<(float, Action, MonoBehaviour)>();
		class Routine { public MonoBehaviour owner; public IEnumerator it; public int frame; public float resumeAt; }
		static readonly List<Routine> routines = new List<Routine>();

		/// <summary>Clears the world, the prefs, the scenes and the prefabs, as a new start does.</summary>
		public static void Reset()
		{
			foreach (GameObject g in world.ToList()) DestroyNow(g);
			world.Clear(); pendingDestroy.Clear(); assets.Clear(); scenes.Clear(); timers.Clear(); routines.Clear();
			time = 0; frame = 0; activeScene = -1; pendingScene = null;
			PlayerPrefs.Clear();
			Purchasing.Store.Clear();
			Advertisements.Advertisement.Clear();
			IronSource.Clear();
			UFE.Clear();
		}
		/// <summary>The builder that lays out the scene of that build index.</summary>
		public static void AddScene(int buildIndex, Action build) { scenes[buildIndex] = build; }
		/// <summary>A prefab for Resources.Load: each Instantiate builds a new instance.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			assets[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false) { builder = build };
		}

		public static void Run(float seconds) { for (float end = time + seconds - 1e-4f; time < end;) Step(); }
		/// <summary>One frame: Start, Update, due invokes and coroutines, LateUpdate, destroys, scene load.</summary>
		public static void Step()
		{
			frame++;
			time += FrameTime;
			Time.deltaTime = FrameTime;
			foreach (MonoBehaviour b in Live()) if (!b.started && b.live) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in Live()) if (b.started && b.live) Call(b, "Update");
			foreach (var t in timers.Where(t => t.due <= time + 1e-4f).ToList())
			{
				timers.Remove(t);
				if (t.owner is null || !t.owner.isDestroyed) t.action();
			}
			foreach (Routine r in routines.ToList())
				if (r.owner.isDestroyed) routines.Remove(r);
				else if (r.frame < frame && time >= r.resumeAt - 1e-4f) Advance(r);
			foreach (MonoBehaviour b in Live()) if (b.started && b.live) Call(b, "LateUpdate");
			EndOfFrame();
		}
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Live()) Call(b, "OnApplicationPause", paused);
		}

		static List<MonoBehaviour> Live() { return world.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.live).ToList(); }

		static void EndOfFrame()
		{
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				if (o is GameObject g) DestroyNow(g);
				else if (o is Component c && !c.isDestroyed) { c.gameObject.components.Remove(c); Kill(c); }
			}
			if (pendingScene is int index)
			{
				pendingScene = null;
				foreach (GameObject g in world.Where(g => g.transform.parent is null && !g.persistent).ToList()) DestroyNow(g);
				activeScene = index;
				scenes[index]();
			}
		}

		internal static void LoadScene(int index)
		{
			if (scenes.ContainsKey(index)) pendingScene = index;
			else Debug.LogError("Scene with build index " + index + " couldn't be loaded because it is not in the build settings");
		}

		static void DestroyNow(GameObject g)
		{
			if (g.isDestroyed) return;
			foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (Component c in g.components) Kill(c);
			g.isDestroyed = true;
			g.transform.parent?.children.Remove(g.transform);
			world.Remove(g);
		}

		static void Kill(Component c)
		{
			// Only OnDisable runs when a behaviour is destroyed here; Unity also calls OnDestroy
			// on a destroyed behaviour that had woken.
			if (c is Behaviour b && b.live) { b.live = false; Call(b, "OnDisable"); }
			c.isDestroyed = true;
		}

		/// <summary>Awake on first activation, OnEnable and OnDisable as objects and behaviours turn on and off.</summary>
		internal static void Refresh(GameObject root)
		{
			if (!root.inWorld) return;
			foreach (GameObject g in Subtree(root).ToList())
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
				{
					if (b.isDestroyed) continue;
					if (g.activeInHierarchy && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
					bool shouldLive = g.activeInHierarchy && b.enabled;
					if (shouldLive && !b.live) { b.live = true; Call(b, "OnEnable"); }
					else if (!shouldLive && b.live)
					{
						b.live = false;
						Call(b, "OnDisable");
						if (!g.activeInHierarchy) routines.RemoveAll(r => r.owner == b);
					}
				}
		}

		static IEnumerable<GameObject> Subtree(GameObject g)
		{
			return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Subtree(c.gameObject)));
		}

		internal static Object Instantiate(Object original)
		{
			GameObject g = (GameObject)original;
			GameObject made = g.builder != null ? g.builder() : Clone(g, null);
			made.name = g.name + "(Clone)";
			// The copy is always switched on here; Unity's Instantiate keeps the original's active
			// state.
			made.SetActive(true);
			return made;
		}

		static GameObject Clone(GameObject g, Transform parent)
		{
			GameObject copy = new GameObject(g.name) { tag = g.tag };
			copy.active = parent != null && g.active;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localRotation = g.transform.localRotation;
			copy.transform.localScale = g.transform.localScale;
			foreach (Component c in g.components.Where(c => !(c is Transform)))
			{
				// Field values are copied shallowly, so references to the original's own children
				// still point at the original. Unity's Instantiate redirects such references to
				// the matching parts of the copy.
				Component cc = (Component)c.CloneObject();
				cc.gameObject = copy;
				if (cc is Behaviour b) { b.awoken = b.live = b.started = false; }
				copy.components.Add(cc);
			}
			foreach (Transform child in g.transform.children) Clone(child.gameObject, copy.transform);
			return copy;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it)
		{
			Routine r = new Routine { owner = owner, it = it };
			Advance(r);
			return new Coroutine();
		}

		static void Advance(Routine r)
		{
			routines.Remove(r);
			if (!r.it.MoveNext()) return;
			r.frame = frame;
			r.resumeAt = r.it.Current is WaitForSeconds w ? time + w.seconds : 0;
			routines.Add(r);
		}

		internal static void Schedule(float delay, Action action, MonoBehaviour owner)
		{
			if (delay <= 0 && owner is null) action();
			else timers.Add((time + delay, action, owner));
		}

		internal static MethodInfo FindMethod(Type type, string methodName)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == methodName);
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>Calls a message by name, private ones too; false when the behaviour has none.</summary>
		internal static bool Call(Component target, string methodName, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), methodName);
			if (m == null) return false;
			// An exception from the message propagates out of Step here and stops the loop; Unity
			// logs it and goes on with the frame.
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame; objects not kept by DontDestroyOnLoad go.</summary>
		public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(sceneBuildIndex); }
		public static Scene GetActiveScene() { return new Scene { buildIndex = Host.activeScene }; }
	}
}
