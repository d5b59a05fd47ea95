// Stand-in for the Unity engine (UnityEngine): objects, components, the scene lifecycle, resources,
// the application and WWW. It is not the engine: it holds only the members that the game, the
// scenes and the player call, behaving as Unity does where the game depends on it. Host is the
// small hosting surface that the example player and the tests use in place of the engine's loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		public static void Destroy(Object obj) {
			Host.destroyLater.Add(obj is Component c ? c.gameObject : (GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			(target is Component c ? c.gameObject : (GameObject)target).keep = true;
		}

		public static T FindObjectOfType<T>() {
			foreach (Component c in Host.components) {
				if (c is T t && c.gameObject.activeInHierarchy) {
					return t;
				}
			}
			return default(T);
		}
	}

	public class Sprite : Object {
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		internal bool destroyed;
		private bool active = true;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) {
			this.name = name;
			transform = new Transform(this);
			Host.objects.Add(this);
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) {
				Host.awake(this);
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Host.components.Add(c);
			if (activeInHierarchy) {
				Host.awake(this);
			}
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		// The object itself first, then its children depth-first. Objects that are not active in
		// the hierarchy are skipped unless includeInactive; disabled components are included.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> found = new List<T>();
			collect(found, includeInactive);
			return found.ToArray();
		}

		private void collect<T>(List<T> found, bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) {
				return;
			}
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children) {
				child.gameObject.collect(found, includeInactive);
			}
		}

		public static GameObject Find(string name) => Host.live().FirstOrDefault(o => o.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => Host.live().FirstOrDefault(o => o.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.live().Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public int childCount => children.Count;

		internal Transform(GameObject owner) {
			gameObject = owner;
		}

		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p) {
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public void Invoke(string methodName, float time) {
			Host.invokes.Add((Host.time + time, this, methodName));
		}

		// Runs the coroutine to its end: a yielded WWW is already complete.
		public void StartCoroutine(IEnumerator routine) {
			while (routine.MoveNext()) {
				if (routine.Current is IEnumerator inner) {
					StartCoroutine(inner);
				}
			}
		}

		internal void call(string method) {
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(this, null);
		}
	}

	public static class Resources {
		// Missing art: a blank sprite named after the path's last part.
		public static T Load<T>(string path) where T : Object, new() {
			return new T { name = path.Substring(path.LastIndexOf('/') + 1) };
		}
	}

	public static class Application {
		private static string dataPath;

		public static string persistentDataPath {
			get {
				string p = dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Program");
				Directory.CreateDirectory(p);
				return p;
			}
			set { dataPath = value; }
		}

		public static void Quit() {
			Host.quit = true;
		}
	}

	// A real HTTP GET, complete when the constructor returns. HttpClient honours http_proxy and
	// HttpClient.DefaultProxy.
	public class WWW {
		public string text { get; }
		public string error { get; }

		public WWW(string url) {
			try {
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) }) {
					HttpResponseMessage response = client.GetAsync(url).Result;
					text = response.Content.ReadAsStringAsync().Result;
					if (!response.IsSuccessStatusCode) {
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}

		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f);
		public static Color yellow => new Color(1f, 0.92f, 0.016f);
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	// What the engine's loop does for the game, driven by the example player and the tests.
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<GameObject> destroyLater = new List<GameObject>();
		internal static readonly List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		private static readonly Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();
		internal static string pending;
		internal static float time;
		internal static bool quit;
		private static bool loading;

		public static string Scene { get; private set; }
		public static bool QuitCalled => quit;

		public static void RegisterScene(string sceneName, System.Action build) {
			builders[sceneName] = build;
		}

		// Destroys every object, the kept ones too, and forgets the clock, the timers and Quit.
		public static void Reset() {
			foreach (GameObject o in objects) {
				o.destroyed = true;
			}
			objects.Clear();
			components.Clear();
			destroyLater.Clear();
			invokes.Clear();
			pending = null;
			Scene = null;
			time = 0;
			quit = false;
		}

		internal static IEnumerable<GameObject> live() => objects.Where(o => o.activeInHierarchy).ToList();

		// The root objects of the loaded scene, in creation order (the kept objects are left out).
		public static IEnumerable<GameObject> SceneRoots() => objects.Where(o => !o.keep && !o.destroyed && o.transform.parent == null).ToList();

		// What happens at the end of a frame: pending destroys, then a pending scene load with its
		// Awake and Start calls, then the Start calls of objects activated since.
		public static void RunPending() {
			while (true) {
				destroyNow();
				if (pending == null) {
					break;
				}
				string next = pending;
				pending = null;
				if (!builders.TryGetValue(next, out System.Action build)) {
					throw new InvalidOperationException("No scene named " + next);
				}
				// The scene's roots go with all they hold; the kept roots stay, children included.
				destroyLater.AddRange(objects.Where(o => !o.keep && o.transform.parent == null));
				destroyNow();
				Scene = next;
				loading = true;
				try {
					build();
				} finally {
					loading = false;
				}
				awake(null);
			}
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) {
				if (m.awoken && !m.started && m.enabled && m.gameObject.activeInHierarchy) {
					m.started = true;
					m.call("Start");
				}
			}
			destroyNow();
		}

		// Moves the clock on, calls the timers that fall due, then ends the frame.
		public static void Advance(float seconds) {
			time += seconds;
			while (true) {
				var due = invokes.Where(i => i.at <= time).OrderBy(i => i.at).FirstOrDefault();
				if (due.target == null) {
					break;
				}
				invokes.Remove(due);
				if (!due.target.gameObject.destroyed) {
					due.target.call(due.method);
				}
			}
			RunPending();
		}

		// Awake for the components not yet awoken of active objects (of one object and what it
		// holds, or of all), in the order they were added.
		internal static void awake(GameObject under) {
			if (loading) {
				return;
			}
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) {
				if (!m.awoken && m.gameObject.activeInHierarchy && (under == null || isUnder(m.gameObject, under))) {
					m.awoken = true;
					m.call("Awake");
				}
			}
		}

		private static bool isUnder(GameObject o, GameObject root) {
			for (Transform t = o.transform; t != null; t = t.parent) {
				if (t.gameObject == root) {
					return true;
				}
			}
			return false;
		}

		private static void destroyNow() {
			foreach (GameObject o in destroyLater.ToList()) {
				foreach (GameObject d in objects.Where(x => isUnder(x, o)).ToList()) {
					d.destroyed = true;
					objects.Remove(d);
				}
			}
			destroyLater.Clear();
			components.RemoveAll(c => c.gameObject.destroyed);
			invokes.RemoveAll(i => i.target.gameObject.destroyed);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// The scene is loaded at the end of the current frame (Host.RunPending).
		public static void LoadScene(string sceneName) {
			Host.pending = sceneName;
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			listeners.Add(call);
		}

		public void Invoke() {
			foreach (UnityAction a in listeners.ToList()) {
				a();
			}
		}
	}

	public class UnityEvent<T0> {
		private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) {
			listeners.Add(call);
		}

		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> a in listeners.ToList()) {
				a(arg0);
			}
		}
	}
}
