// Stand-in for Unity's engine (UnityEngine): the player loop that Unity runs for the host - scenes,
// script messages by reflection, coroutines, invokes, destruction and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<MonoBehaviour> toWake = new List<MonoBehaviour>();
		static int levelToLoad = -1;
		internal static bool building;
		public static bool quit;
		public static Action<string> Print = Console.WriteLine;

		public static IEnumerable<GameObject> SceneObjects { get { return scene.ToArray(); } }

		public static void RegisterScene(int index, string name, Action build) {
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		public static void Boot(int index) { BuildScene(index); }

		public static void Frame() {
			// Every frame is taken to last exactly 1/60 s, so deltaTime is frameTime times
			// timeScale here. Unity instead measures the real time between frames.
			Time.deltaTime = Time.frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach (MonoBehaviour m in Scripts())
				if (!m.started && Runs(m)) {
					m.started = true;
					Call(m, "Start");
				}
			// Scripts made later in the frame have not started, so they wait for the next frame anyway.
			List<MonoBehaviour> scripts = Scripts();
			// FixedUpdate runs exactly once per frame here, just before the physics step and
			// Update. Unity runs it zero or more times per frame to keep a fixed timestep.
			Each(scripts, "FixedUpdate");
			Physics.Step();
			Each(scripts, "Update");
			foreach (MonoBehaviour m in scripts) {
				foreach (Coroutine c in m.coroutines.ToArray())
					if (!c.done && (c.waitingFor == null ? c.resumeFrame <= Time.frameCount && c.resumeAt <= Time.time : c.waitingFor.done))
						Resume(c);
				m.coroutines.RemoveAll(c => c.done);
				foreach (Coroutine c in m.invokes.ToArray())
					if (c.resumeAt <= Time.time && m.gameObject.activeInHierarchy) {
						if (c.repeatRate > 0f)
							c.resumeAt += c.repeatRate;
						else
							m.invokes.Remove(c);
						Call(m, c.name);
					}
			}
			Each(scripts, "LateUpdate");
			EndOfFrame();
		}

		static void EndOfFrame() {
			while (doomed.Count > 0) {
				Object[] batch = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in batch)
					DestroyNow(o);
			}
			if (levelToLoad >= 0) {
				int level = levelToLoad;
				levelToLoad = -1;
				foreach (GameObject go in scene.ToArray())
					if (!go.transform.root.gameObject.keep && go.transform.parent == null)
						DestroyNow(go);
				BuildScene(level);
				foreach (Object o in doomed.ToArray())
					DestroyNow(o);
				doomed.Clear();
				Broadcast("OnLevelWasLoaded", level);
			}
		}

		static void BuildScene(int index) {
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			building = true;
			try {
				scenes[index].Value();
			}
			finally {
				building = false;
			}
			foreach (MonoBehaviour m in Scripts())
				if (!m.awoken && m.gameObject.activeInHierarchy)
					Wake(m);
		}

		internal static void LoadLevel(int index) {
			if (!scenes.ContainsKey(index))
				throw new ArgumentException("Level " + index + " is not in the build settings");
			levelToLoad = index;
		}

		public static GameObject MakePrefab(GameObject go) {
			foreach (GameObject g in Subtree(go)) {
				g.inScene = false;
				scene.Remove(g);
				foreach (Component c in g.components)
					c.OnRemoved();
			}
			return go;
		}

		internal static void Register(GameObject go) { scene.Add(go); }

		static List<MonoBehaviour> Scripts() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.awoken && m.gameObject.activeInHierarchy; }

		static void Each(List<MonoBehaviour> scripts, string message) {
			foreach (MonoBehaviour m in scripts)
				if (Runs(m) && m.started)
					Call(m, message);
		}

		public static void Broadcast(string message, params object[] args) {
			foreach (MonoBehaviour m in Scripts())
				if (Runs(m))
					Call(m, message, args);
		}

		public static void Send(GameObject go, string message, params object[] args) {
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Call((MonoBehaviour)c, message, args);
		}

		internal static void Call(MonoBehaviour m, string message, params object[] args) {
			object result = Invoke(m, message, args);
			if (result is IEnumerator)
				StartCoroutine(m, (IEnumerator)result, null);
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static object Invoke(MonoBehaviour m, string message, object[] args) {
			string key = m.GetType().FullName + "." + message + "/" + args.Length;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				for (Type t = m.GetType(); t != null && method == null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == message && (mi.GetParameters().Length == args.Length || mi.GetParameters().Length == 0 && method == null))
							method = mi;
				methods[key] = method;
			}
			if (method == null)
				return null;
			try {
				return method.Invoke(m, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e) {
				Report(e.InnerException, m, message);
			}
			catch (ArgumentException e) {
				Report(e, m, message);
			}
			return null;
		}

		static void Report(Exception e, MonoBehaviour m, string where) {
			string trace = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Print("[exception] " + e.GetType().Name + ": " + e.Message + " in " + m.GetType().Name + "." + where + " " + trace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine, string name) {
			Coroutine c = new Coroutine();
			c.owner = m;
			c.routine = routine;
			c.name = name;
			m.coroutines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c) {
			c.waitingFor = null;
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			}
			catch (Exception e) {
				c.done = true;
				Report(e, c.owner, c.name ?? c.routine.GetType().Name);
				return;
			}
			object yielded = c.routine.Current;
			c.resumeFrame = Time.frameCount + 1;
			c.resumeAt = yielded is WaitForSeconds ? Time.time + ((WaitForSeconds)yielded).seconds : 0f;
			if (yielded is Coroutine)
				c.waitingFor = (Coroutine)yielded;
			else if (yielded is IEnumerator)
				c.waitingFor = StartCoroutine(c.owner, (IEnumerator)yielded, null);
		}

		internal static void Wake(MonoBehaviour m) {
			m.awoken = true;
			Call(m, "Awake");
			if (m.enabled && m.gameObject.activeInHierarchy)
				Call(m, "OnEnable");
		}

		internal static void Activate(GameObject root) {
			foreach (GameObject go in Subtree(root))
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && !((MonoBehaviour)c).awoken && !building)
							Wake((MonoBehaviour)c);
		}

		internal static List<GameObject> Subtree(GameObject root) {
			List<GameObject> list = new List<GameObject>();
			list.Add(root);
			for (int i = 0; i < list.Count; i++)
				foreach (Transform t in list[i].transform.children)
					list.Add(t.gameObject);
			return list;
		}

		internal static List<GameObject> ActiveSubtree(GameObject root) {
			return Subtree(root).FindAll(go => go.activeInHierarchy);
		}

		internal static void ActivityChanged(GameObject root, List<GameObject> before) {
			if (!root.inScene || building)
				return;
			foreach (GameObject go in Subtree(root)) {
				bool was = before.Contains(go), now = go.activeInHierarchy;
				if (was == now)
					continue;
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour m = c as MonoBehaviour;
					if (m == null)
						continue;
					if (now && !m.awoken)
						Wake(m);
					else if (m.awoken && m.enabled)
						Call(m, now ? "OnEnable" : "OnDisable");
					if (!now)
						m.coroutines.Clear();
				}
			}
		}

		internal static void Destroy(Object obj) {
			if (obj != null && !doomed.Contains(obj))
				doomed.Add(obj);
		}

		static void DestroyNow(Object obj) {
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && Runs((MonoBehaviour)c))
					Call((MonoBehaviour)c, "OnDisable");
				Finish(c);
				c.owner.components.Remove(c);
				return;
			}
			List<GameObject> all = Subtree(go);
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour m = c as MonoBehaviour;
					if (m != null && Runs(m))
						Call(m, "OnDisable");
				}
			foreach (GameObject g in all) {
				foreach (Component c in g.components.ToArray())
					Finish(c);
				g.destroyed = true;
				g.inScene = false;
				scene.Remove(g);
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
		}

		static void Finish(Component c) {
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null) {
				if (m.awoken)
					Call(m, "OnDestroy");
				m.coroutines.Clear();
				m.invokes.Clear();
			}
			c.OnRemoved();
			c.destroyed = true;
		}

		// Instantiate: a deep copy of the hierarchy; references inside it point at the copies, as Unity's
		// serialization does. Engine components copy their whole state, scripts their serialized fields.
		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			if (!source.activeSelf)
				copy.SetActive(false);
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null)
				copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, copy.transform, map);
			foreach (KeyValuePair<Component, Component> p in pairs) {
				CopyFields(p.Key, p.Value, map);
				copy.Attach(p.Value);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Only public script fields without NonSerialized are copied, so a private
					// field marked SerializeField keeps its default in the clone; Unity copies it.
					// Also, a List or a serializable class held in a script field ends up shared
					// by reference between the original and the clone here, because Remap
					// duplicates only arrays. Unity gives the clone its own copy.
					if (t == typeof(MonoBehaviour) || !engine && (!f.IsPublic || f.IsDefined(typeof(NonSerializedAttribute), false)))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if (o != null)
				return map.ContainsKey(o) ? map[o] : o;
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
