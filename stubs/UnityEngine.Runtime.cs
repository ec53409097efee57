// Stand-in for the Unity engine's player loop: scenes, frames, the script life cycle, coroutines,
// messages, Instantiate/Destroy, Resources, Time, Input, Application, Screen and Debug.
// Own code; the host (host/) registers the scenes and prefabs and drives the frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The part of the engine that the host drives. Not a Unity API.</summary>
	public static class Engine
	{
		/// <summary>
		/// Every frame advances time by exactly this step, whereas Unity measures the real time
		/// each frame took.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		/// <summary>Scene builders by name (Application.LoadLevel is case-insensitive).</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		/// <summary>The host's prefabs and art by Resources path; a builder returns null for a path it does not know.</summary>
		public static Func<string, Object> AssetBuilder;
		public static Action<string> Log = Console.WriteLine;
		public static Action<string> SceneLoaded;
		public static readonly List<string> Errors = new List<string>();
		public static string LoadedScene;
		public static bool QuitRequested;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Runner> runners = new List<Runner>();
		static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly HashSet<long> touching = new HashSet<long>();
		static long nextOrder;
		static int templateDepth;
		static int deferAwake;
		static string pendingScene;

		// ---- registration -------------------------------------------------------------------

		internal static void Register(GameObject go)
		{
			go.order = nextOrder++;
			if (templateDepth > 0) go.template = true;
			else objects.Add(go);
		}

		internal static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed) yield return go;
		}
		public static IEnumerable<GameObject> AllObjects { get { return Live(); } }

		/// <summary>The first active object with that name, or whose path ends with "a/b/name".</summary>
		internal static GameObject Find(string name)
		{
			foreach (GameObject go in Live())
				if (go.activeInHierarchy && Named(go, name)) return go;
			return null;
		}

		/// <summary>The object has that name, or its path ends with "a/b/name".</summary>
		public static bool Named(GameObject go, string name)
		{
			if (go.name == name) return true;
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
			return ("/" + path).EndsWith("/" + name.TrimStart('/'), StringComparison.Ordinal);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(go);
			go.components.Add(c);
			if (deferAwake == 0 && go.activeInHierarchy) Wake(c);
			return c;
		}

		// ---- life cycle -------------------------------------------------------------------

		sealed class Hooks
		{
			public MethodInfo Awake, Start, Update, OnDestroy, OnTriggerEnter, OnApplicationPause;
		}
		static readonly Dictionary<Type, Hooks> hooks = new Dictionary<Type, Hooks>();
		static Hooks HooksOf(Type t)
		{
			Hooks h;
			if (hooks.TryGetValue(t, out h)) return h;
			h = new Hooks {
				Awake = FindMethod(t, "Awake", null), Start = FindMethod(t, "Start", null), Update = FindMethod(t, "Update", null),
				OnDestroy = FindMethod(t, "OnDestroy", null), OnTriggerEnter = FindMethod(t, "OnTriggerEnter", typeof(Collider)),
				OnApplicationPause = FindMethod(t, "OnApplicationPause", true)
			};
			hooks[t] = h;
			return h;
		}

		/// <summary>A method by name on the type or its bases, any access; with a value, one that takes it or none.</summary>
		public static MethodInfo FindMethod(Type t, string name, object value)
		{
			MethodInfo none = null;
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) { if (none == null) none = m; continue; }
					if (ps.Length == 1 && (value == null || (value is Type ? ps[0].ParameterType.IsAssignableFrom((Type)value) : ps[0].ParameterType.IsInstanceOfType(value)))
						|| (ps.Length > 1 && ps[1].IsOptional && ps[0].ParameterType.IsInstanceOfType(value)))
						return m;
				}
			}
			return none;
		}

		static object Call(MethodInfo m, Component target, object value = null)
		{
			if (m == null) return null;
			try {
				ParameterInfo[] ps = m.GetParameters();
				object[] args = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
					args[i] = i == 0 && (value != null || !ps[0].ParameterType.IsValueType) ? value : (ps[i].IsOptional ? ps[i].DefaultValue : (ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null));
				object r = m.Invoke(target, args);
				if (r is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)r, null);
				return r;
			} catch (TargetInvocationException e) {
				Exception(e.InnerException ?? e);
			}
			return null;
		}

		static void Exception(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed || mb.awoken) return;
			mb.awoken = true;
			Call(HooksOf(mb.GetType()).Awake, mb);
		}

		static void WakeTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeFlag) WakeTree(child.gameObject);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeFlag == value) return;
			bool was = go.activeInHierarchy;
			go.activeFlag = value;
			bool now = go.activeInHierarchy;
			if (was == now || go.template) return;
			if (now) {
				if (deferAwake == 0) WakeTree(go);
			} else {
				Sleep(go);
			}
		}

		static void Sleep(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeFlag) Sleep(child.gameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.gameObject == null || !mb.gameObject.activeInHierarchy || deferAwake > 0) return;
			if (mb.Enabled) Wake(mb);
		}

		// ---- messages -------------------------------------------------------------------

		internal static void SendMessage(GameObject go, string method, object value, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy) {
				foreach (Component c in go.components.ToArray()) {
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					MethodInfo m = FindMethod(c.GetType(), method, value);
					if (m == null) continue;
					received = true;
					Call(m, c, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>Sends OnApplicationPause(paused) to every live script, as when the app leaves the screen.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour) Call(HooksOf(c.GetType()).OnApplicationPause, c, paused);
		}

		// ---- coroutines -------------------------------------------------------------------

		sealed class Runner
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string name;
			public object wait;
			public float resumeAt;
			public int frame;
			public bool stopped;
			public Coroutine handle = new Coroutine();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Runner r = new Runner { owner = owner, routine = routine, name = name };
			runners.Add(r);
			Advance(r);
			return r.handle;
		}

		static void Advance(Runner r)
		{
			bool more;
			try {
				more = r.routine.MoveNext();
			} catch (Exception e) {
				Exception(e);
				more = false;
			}
			if (!more || r.stopped) { Finish(r); return; }
			r.wait = r.routine.Current;
			r.frame = Time.frameCount;
			if (r.wait is WaitForSeconds) r.resumeAt = Time.time + ((WaitForSeconds)r.wait).seconds;
		}

		static void Finish(Runner r)
		{
			r.stopped = true;
			r.handle.done = true;
			runners.Remove(r);
		}

		static bool Ready(Runner r)
		{
			object w = r.wait;
			if (w is WaitForSeconds) return Time.time >= r.resumeAt - 1e-4f;
			if (w is Coroutine) return ((Coroutine)w).done;
			// A yielded WWW blocks this frame for up to ten seconds and then resumes the coroutine
			// in the same frame, even after a timeout, whereas Unity keeps frames running and
			// resumes once the download is done.
			if (w is WWW) return ((WWW)w).WaitDone();
			return Time.frameCount > r.frame;
		}

		static void StepCoroutines()
		{
			foreach (Runner r in runners.ToArray()) {
				if (r.stopped) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { Finish(r); continue; }
				if (Ready(r)) Advance(r);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Runner r in runners.ToArray())
				if (r.owner == (object)owner && (name == null || r.name == name)) {
					r.stopped = true;
					r.handle.done = true;
					runners.Remove(r);
				}
		}

		// ---- instantiate and destroy -------------------------------------------------------------------

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (source == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			deferAwake++;
			GameObject clone;
			try {
				clone = CloneTree(source, null, map);
				clone.name = source.name + "(Clone)";
				if (position.HasValue) clone.transform.localPosition = position.Value;
				if (rotation.HasValue) clone.transform.localRotation = rotation.Value;
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			} finally {
				deferAwake--;
			}
			if (deferAwake == 0 && clone.activeInHierarchy) WakeTree(clone);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.activeFlag = source.activeFlag;
			map[source] = go;
			Transform st = source.transform, t = go.transform;
			map[st] = t;
			t.SetParentRaw(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.Attach(go);
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		/// <summary>Copies what Unity serialises: public fields and [SerializeField] ones, with references inside the copy remapped.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null) {
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType) {
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(CopyValue(e, map));
				return n;
			}
			// Any other reference, such as a nested plain class instance, ends up shared by the
			// original and the clone, whereas Unity gives the clone its own copy of a
			// [Serializable] class field.
			return v;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				if (go.activeInHierarchy) Sleep(go);
				DestroyTree(go);
				go.transform.SetParentRaw(null);
				return;
			}
			Component c = obj as Component;
			if (c != null && !(c is Transform)) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) {
					StopCoroutines(mb, null);
					if (mb.awoken) Call(HooksOf(mb.GetType()).OnDestroy, mb);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) {
					StopCoroutines(mb, null);
					if (mb.awoken) Call(HooksOf(mb.GetType()).OnDestroy, mb);
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		static void ProcessDestroyQueue()
		{
			for (int i = 0; i < destroyQueue.Count; i++) {
				if (destroyQueue[i].Key > Time.time + 1e-4f) continue;
				Object o = destroyQueue[i].Value;
				destroyQueue.RemoveAt(i--);
				DestroyNow(o);
			}
		}

		// ---- physics -------------------------------------------------------------------

		static void StepPhysics()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled) all.Add((Collider)c);
			HashSet<long> now = new HashSet<long>();
			// Every enabled collider here acts as a trigger and no Rigidbody is needed, whereas
			// Unity sends OnTriggerEnter only when one of the pair is a trigger and one has a
			// Rigidbody.
			foreach (Collider a in all) {
				bool receives = false;
				foreach (Component c in a.gameObject.components)
					if (c is MonoBehaviour && HooksOf(c.GetType()).OnTriggerEnter != null) receives = true;
				if (!receives) continue;
				foreach (Collider b in all) {
					if (b == a || b.transform.IsChildOf(a.transform) || !a.enabled || !b.enabled) continue;
					if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
					if (!a.Overlaps(b)) continue;
					long key = (a.gameObject.order << 24) ^ b.gameObject.order ^ ((long)b.GetHashCode() << 40);
					now.Add(key);
					if (touching.Contains(key)) continue;
					foreach (Component c in a.gameObject.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).Enabled)
							Call(HooksOf(c.GetType()).OnTriggerEnter, c, b);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		/// <summary>
		/// The test is a circle in the x-y plane that ignores z, whereas Unity's OverlapSphere
		/// tests a 3D sphere.
		/// </summary>
		internal static Collider[] OverlapSphere(Vector3 center, float radius)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled && ((Collider)c).OverlapsCircle(center, radius)) list.Add((Collider)c);
			return list.ToArray();
		}

		// ---- frames and scenes -------------------------------------------------------------------

		/// <summary>Runs one frame: Start, the input (as NGUI's touch, after the pending Starts), Update, coroutines,
		/// triggers, destroys, then a pending scene load.</summary>
		public static void Step(Action input = null)
		{
			Time.Advance(FrameTime);
			GameObject[] snapshot = objects.ToArray();
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in snapshot)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			foreach (MonoBehaviour mb in scripts)
				if (Eligible(mb) && !mb.started) {
					mb.started = true;
					Call(HooksOf(mb.GetType()).Start, mb);
				}
			if (input != null) input();
			foreach (MonoBehaviour mb in scripts)
				if (Eligible(mb) && mb.started) Call(HooksOf(mb.GetType()).Update, mb);
			StepCoroutines();
			// Trigger calls come here, after Update and the coroutines, whereas in Unity the
			// physics step and its OnTriggerEnter calls run before Update.
			StepPhysics();
			ProcessDestroyQueue();
			Input.EndFrame();
			if (pendingScene != null) {
				string s = pendingScene;
				pendingScene = null;
				LoadScene(s);
			}
		}

		static bool Eligible(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.Enabled && mb.awoken && mb.gameObject.activeInHierarchy;
		}

		/// <summary>Runs frames until the given game time has passed (frames still run while timeScale is 0).</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		/// <summary>Removes every object not kept with DontDestroyOnLoad and builds the named scene.</summary>
		public static void LoadScene(string name)
		{
			Action build;
			if (!Scenes.TryGetValue(name, out build)) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in Live())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			destroyQueue.Clear();
			List<GameObject> before = new List<GameObject>(Live());
			deferAwake++;
			try {
				build();
			} finally {
				deferAwake--;
			}
			foreach (KeyValuePair<string, Action> s in Scenes) if (string.Equals(s.Key, name, StringComparison.OrdinalIgnoreCase)) LoadedScene = s.Key;
			if (SceneLoaded != null) SceneLoaded(LoadedScene);
			foreach (GameObject go in Live())
				if (!before.Contains(go) && go.transform.parent == null && go.activeInHierarchy) WakeTree(go);
		}

		/// <summary>Forgets every object, asset and state: a fresh engine for the next run.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Live()) go.keep = false;
			foreach (GameObject go in Live())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			runners.Clear();
			destroyQueue.Clear();
			assets.Clear();
			touching.Clear();
			Errors.Clear();
			pendingScene = null;
			LoadedScene = null;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
		}

		// ---- resources -------------------------------------------------------------------

		internal static Object LoadAsset(string path)
		{
			Object o;
			if (assets.TryGetValue(path, out o) && o) return o;
			if (AssetBuilder != null) {
				templateDepth++;
				try {
					o = AssetBuilder(path);
				} finally {
					templateDepth--;
				}
			}
			if (o == null) o = LoadText(path);
			if (o != null) {
				o.name = o.name ?? path.Substring(path.LastIndexOf('/') + 1);
				assets[path] = o;
			}
			return o;
		}

		static Object LoadText(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			return null;
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// This is the raw deltaTime, whereas Unity averages it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public static class Input
	{
		static bool touch;
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static Vector3 accel;

		/// <summary>Host: the finger is on the screen (mouse button 0) or lifted.</summary>
		public static void SetTouch(bool on) { touch = on; }
		/// <summary>Host: the key is pressed for the next frame.</summary>
		public static void PressKey(KeyCode key) { down.Add(key); held.Add(key); }
		/// <summary>Host: the device tilt, Input.acceleration.x.</summary>
		public static void SetTilt(float x) { accel = new Vector3(x, 0, -1); }
		/// <summary>
		/// A key from PressKey counts as held only for the frame after the press and is then
		/// released, whereas Unity keeps GetKey true while the key is physically down.
		/// </summary>
		internal static void EndFrame() { foreach (KeyCode k in down) held.Remove(k); down.Clear(); }
		internal static void Reset() { touch = false; down.Clear(); held.Clear(); accel = new Vector3(0, 0, -1); }

		public static bool GetMouseButton(int button) { return button == 0 && touch; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>
		/// Only "Horizontal" gives a value: -1, 0 or 1 straight from the A and D keys, and every
		/// other name gives 0. Unity's default axis also reads the arrow keys and eases toward its
		/// value over several frames.
		/// </summary>
		public static float GetAxis(string axis)
		{
			if (axis != "Horizontal") return 0f;
			return (held.Contains(KeyCode.D) ? 1f : 0f) - (held.Contains(KeyCode.A) ? 1f : 0f);
		}
		public static Vector3 acceleration { get { return accel; } }
	}

	public static class Debug
	{
		public static void Log(object message) { if (Engine.Log != null) Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message)
		{
			string text = "ERROR: " + (message == null ? "Null" : message.ToString());
			Engine.Errors.Add(text);
			Log(text);
		}
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// This is always Android, whereas Unity reports the platform the player runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
		/// <summary>
		/// The player is not closed: the request is logged and it stops Run, while Step keeps
		/// working.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
		/// <summary>
		/// The URL is only logged, whereas Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// The size is a fixed 480 by 800 portrait, whereas Unity reports the real screen or window
		/// size.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.LoadAsset(path); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Engine.LoadAsset(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
		/// <summary>
		/// This does nothing, so assets stay cached until Engine.Reset, whereas Unity frees
		/// unreferenced assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}
