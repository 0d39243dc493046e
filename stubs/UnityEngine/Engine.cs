// Stand-in for the Unity engine's player loop (plain replacement, not the real engine): the host and the
// tests build scenes and prefabs with it and step frames of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Invocation {
			internal MonoBehaviour owner;
			internal string name;
			internal double at;
			internal float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Tuple<Action, double, int>> later = new List<Tuple<Action, double, int>>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<Type, Dictionary<string, Tuple<MethodInfo, ParameterInfo[]>[]>> methods = new Dictionary<Type, Dictionary<string, Tuple<MethodInfo, ParameterInfo[]>[]>>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		internal static int prefabDepth, holdMessages, frame;
		static int buildDepth, created;
		internal static double time, unscaledTime, fixedTime;
		internal static float timeScale = 1, deltaTime, unscaledDeltaTime;
		internal static bool endPass = true;
		internal static string sceneName = "Main", loadName;
		const float FrameTime = 1f / 60;

		// Set by the host: builds the scene (SceneManager.LoadScene calls it inside BuildScene).
		public static Action SceneLoader;
		// Set by Application.Quit().
		public static bool QuitRequested { get; set; }

		// A fresh engine: no objects, time 0, timeScale 1, input cleared, PlayerPrefs reloaded.
		public static void Reset() {
			foreach (GameObject g in objects) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear(); scripts.Clear(); colliders.Clear(); coroutines.Clear(); invokes.Clear();
			later.Clear(); doomed.Clear(); assets.Clear(); touching.Clear();
			prefabDepth = holdMessages = buildDepth = frame = 0;
			time = unscaledTime = fixedTime = 0;
			timeScale = 1;
			deltaTime = unscaledDeltaTime = 0;
			endPass = true;
			sceneName = "Main";
			loadName = null;
			QuitRequested = false;
			Input.Clear();
			PlayerPrefs.Load();
		}

		// Objects made inside build are the scene's: their Awake and OnEnable run once build returns.
		public static void BuildScene(Action build) {
			int first = created;
			buildDepth++;
			try {
				build();
			} finally {
				buildDepth--;
			}
			if (buildDepth > 0) return;
			foreach (GameObject g in objects.Where(g => g.order >= first).ToArray()) Refresh(g, false);
			Flush();
		}

		// Objects made inside build are assets: no messages, not found; Instantiate copies them.
		public static GameObject Prefab(Func<GameObject> build) {
			prefabDepth++;
			try {
				return build();
			} finally {
				prefabDepth--;
			}
		}

		public static void RegisterAsset(string name, Object asset) {
			assets[name] = asset;
		}

		internal static Object Asset(string name) {
			return assets.TryGetValue(name, out Object a) ? a : null;
		}

		// Runs action on a later frame once unscaledDelay seconds of unscaled time have passed.
		public static void Later(Action action, float unscaledDelay = 0) {
			later.Add(Tuple.Create(action, unscaledTime + unscaledDelay, frame));
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Step();
		}

		// One frame: Start, FixedUpdate and triggers, Update, invokes and coroutines, LateUpdate, end of frame.
		public static void Step() {
			Input.NextFrame();
			frame++;
			endPass = false;
			// Every frame lasts exactly 1/60 s of unscaled time here. Unity measures real elapsed
			// time instead, so in this stub deltaTime changes only with timeScale.
			unscaledDeltaTime = FrameTime;
			deltaTime = FrameTime * timeScale;
			time += deltaTime;
			unscaledTime += FrameTime;
			foreach (var l in later.Where(l => l.Item3 < frame && l.Item2 <= unscaledTime + 1e-6).ToArray()) {
				later.Remove(l);
				try { l.Item1(); } catch (Exception e) { LogException(e, null, "Later"); }
			}
			foreach (MonoBehaviour m in scripts.ToArray())
				if (m.on && !m.started && !m.destroyed) {
					m.started = true;
					Call(m, "Start");
				}
			// Fixed steps use the frame length of 1/60 s, whereas Unity's default fixed timestep
			// is 0.02 s. With timeScale 1 this gives exactly one FixedUpdate per frame. With
			// timeScale 0.5, fixedTime grows by 1/120 each frame and reaches 1/60 every second
			// frame. With timeScale 2, it runs twice per frame.
			for (fixedTime += deltaTime; fixedTime >= FrameTime - 1e-6; fixedTime -= FrameTime) {
				Each("FixedUpdate");
				Triggers();
			}
			Each("Update");
			foreach (Invocation i in invokes.Where(i => i.at <= time + 1e-6).ToArray()) {
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				if (!i.owner.destroyed) Call(i.owner, i.name);
			}
			foreach (Coroutine c in coroutines.ToArray()) if (!c.done && c.Ready(false)) c.Resume();
			Each("LateUpdate");
			endPass = true;
			foreach (Coroutine c in coroutines.ToArray()) if (!c.done && c.Ready(true)) c.Resume();
			Flush();
			if (loadName != null) LoadNow();
		}

		public static void ApplicationPause(bool paused) {
			foreach (MonoBehaviour m in Running()) Call(m, "OnApplicationPause", paused);
		}

		public static void ApplicationQuit() {
			foreach (MonoBehaviour m in Running()) Call(m, "OnApplicationQuit");
		}

		static MonoBehaviour[] Running() {
			return scripts.Where(m => m.awoken && !m.destroyed && m.gameObject.activeInHierarchy).ToArray();
		}

		// Active root objects of the scene in creation order.
		public static IEnumerable<GameObject> SceneRoots {
			get { return SceneObjects().Where(g => g.transform.parent == null && g.activeSelf); }
		}

		internal static IEnumerable<GameObject> SceneObjects() {
			return objects.Where(g => !g.isAsset && !g.destroyed).ToArray();
		}

		// Components (or objects) of a type on active scene objects, in creation order.
		internal static IEnumerable<Object> Live(Type type) {
			foreach (GameObject g in SceneObjects())
				if (g.activeInHierarchy) {
					if (type.IsInstanceOfType(g)) yield return g;
					foreach (Component c in g.Live) if (type.IsInstanceOfType(c)) yield return c;
				}
		}

		internal static int Register(GameObject g) {
			objects.Add(g);
			return created++;
		}

		// Brings the scripts of g (and its children) in line with their state: Awake on first activation,
		// OnEnable/OnDisable when that changes; coroutines stop on inactive objects.
		internal static void Refresh(GameObject g, bool tree = true) {
			if (holdMessages > 0 || buildDepth > 0 || g.isAsset || g.destroyed) return;
			foreach (GameObject o in tree ? g.Tree(true).ToList() : new List<GameObject> { g })
				foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToArray()) {
					if (m.destroyed) continue;
					if (!m.awoken && o.activeInHierarchy) {
						m.awoken = true;
						Call(m, "Awake");
					}
					bool want = !m.destroyed && m.enabledValue && o.activeInHierarchy;
					if (want != m.on) {
						m.on = want;
						Call(m, want ? "OnEnable" : "OnDisable");
					}
					if (!o.activeInHierarchy) m.StopAllCoroutines();
				}
		}

		internal static void QueueDestroy(Object o) {
			if (!doomed.Contains(o)) doomed.Add(o);
		}

		static void Flush() {
			while (doomed.Count > 0) {
				Object[] list = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in list) Kill(o);
			}
			objects.RemoveAll(g => g.destroyed);
			scripts.RemoveAll(m => m.destroyed);
			colliders.RemoveAll(c => c.destroyed);
		}

		// OnDisable and OnDestroy, then the object and its children are gone.
		static void Kill(Object o) {
			if (o.destroyed) return;
			var parts = o is GameObject g ? g.Tree(true).SelectMany(x => x.components).ToList() : new List<Component> { (Component)o };
			foreach (MonoBehaviour m in parts.OfType<MonoBehaviour>()) {
				if (m.on) {
					m.on = false;
					Call(m, "OnDisable");
				}
				if (m.awoken) Call(m, "OnDestroy");
				m.StopAllCoroutines();
				invokes.RemoveAll(i => i.owner == m);
			}
			if (o is GameObject d && d.transform.parentValue != null) d.transform.parentValue.children.Remove(d.transform);
			foreach (Component c in parts) {
				c.destroyed = true;
				if (c is Transform) c.gameObject.destroyed = true;
			}
			if (o is Component k) k.gameObject.components.Remove(k);
		}

		internal static void RequestLoad(string name) {
			loadName = name;
		}

		static void LoadNow() {
			sceneName = loadName;
			loadName = null;
			foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) Kill(g);
			Flush();
			if (SceneLoader != null) BuildScene(SceneLoader);
		}

		static void Each(string message) {
			foreach (MonoBehaviour m in scripts.ToArray())
				if (m.on && m.started && !m.destroyed && Has(m, message)) Call(m, message);
		}

		internal static IEnumerable<Collider> LiveColliders() {
			return colliders.Where(c => !c.destroyed && c.enabled && !c.gameObject.isAsset && c.gameObject.activeInHierarchy).ToArray();
		}

		// Pairs that overlap, one of them a trigger, get OnTriggerEnter, then Stay, then Exit once apart.
		static void Triggers() {
			Collider[] live = LiveColliders().ToArray();
			Collider.Area[] areas = live.Select(c => c.Shape()).ToArray();
			int[] byLeft = Enumerable.Range(0, live.Length).OrderBy(i => areas[i].min.x - areas[i].r).ToArray();
			var now = new List<Tuple<int, int>>();
			for (int i = 0; i < byLeft.Length; i++) {
				int a = byLeft[i];
				for (int j = i + 1; j < byLeft.Length && areas[byLeft[j]].min.x - areas[byLeft[j]].r < areas[a].max.x + areas[a].r; j++) {
					int b = byLeft[j];
					// Unlike Unity, no Rigidbody is needed for a trigger pair. Overlap is decided
					// only from the collider shapes, with no physics simulation.
					if ((live[a].isTrigger || live[b].isTrigger) && !ReferenceEquals(live[a].go, live[b].go) && Collider.Area.Overlap(areas[a], areas[b]))
						now.Add(Tuple.Create(Math.Min(a, b), Math.Max(a, b)));
				}
			}
			var pairs = now.OrderBy(p => p.Item1).ThenBy(p => p.Item2).Select(p => Tuple.Create(live[p.Item1], live[p.Item2])).ToList();
			HashSet<Tuple<Collider, Collider>> before = touching;
			touching = new HashSet<Tuple<Collider, Collider>>(pairs);
			foreach (var p in pairs) Touch(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in before) if (!touching.Contains(p) && Array.IndexOf(live, p.Item1) >= 0 && Array.IndexOf(live, p.Item2) >= 0) Touch(p, "OnTriggerExit");
		}

		static void Touch(Tuple<Collider, Collider> p, string message) {
			Notify(p.Item1, message, p.Item2);
			Notify(p.Item2, message, p.Item1);
		}

		static void Notify(Collider c, string message, Collider other) {
			if (c.destroyed) return;
			foreach (MonoBehaviour m in c.gameObject.GetComponents<MonoBehaviour>())
				if (Has(m, message)) Call(m, message, other);
		}

		static Tuple<MethodInfo, ParameterInfo[]>[] Methods(Type type, string name) {
			if (!methods.TryGetValue(type, out var byName)) methods[type] = byName = new Dictionary<string, Tuple<MethodInfo, ParameterInfo[]>[]>();
			if (!byName.TryGetValue(name, out var found)) {
				found = new Tuple<MethodInfo, ParameterInfo[]>[0];
				for (Type t = type; t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(mi => mi.Name == name).Select(mi => Tuple.Create(mi, mi.GetParameters())).ToArray();
				byName[name] = found;
			}
			return found;
		}

		internal static bool Has(MonoBehaviour m, string name) {
			return Methods(m.GetType(), name).Length > 0;
		}

		// Calls a script's method by name; missing arguments are defaults, extra ones are dropped.
		internal static object Invoke(MonoBehaviour m, string name, params object[] args) {
			var found = Methods(m.GetType(), name);
			var f = found.FirstOrDefault(x => x.Item2.Length == args.Length) ?? found.FirstOrDefault();
			if (f == null) return null;
			ParameterInfo[] ps = f.Item2;
			var a = new object[ps.Length];
			for (int i = 0; i < a.Length; i++)
				a[i] = i < args.Length && args[i] != null ? args[i] : ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
			try {
				return f.Item1.Invoke(m, a);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException, m, name);
			} catch (ArgumentException e) {
				LogException(e, m, name);
			}
			return null;
		}

		// As Invoke, but a method that returns an IEnumerator (such as an IEnumerator Start) runs as a coroutine.
		internal static void Call(MonoBehaviour m, string name, params object[] args) {
			if (Invoke(m, name, args) is IEnumerator routine) m.StartCoroutine(routine);
		}

		// An exception in a script is logged and the frame goes on.
		internal static void LogException(Exception e, MonoBehaviour m, string where) {
			// Unity reports script exceptions through Debug.LogException with the full stack
			// trace. This stub logs a single Debug.LogError line holding the exception type,
			// message, script and method name, and only the first stack frame.
			string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + (m == null ? "" : m.GetType().Name + ".") + where + ") " + at);
		}
	}
}
