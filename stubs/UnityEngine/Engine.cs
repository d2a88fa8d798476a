// Stand-in for the Unity engine (not the engine itself): the player loop that calls the scripts'
// messages, Invoke by name, coroutines, time and scene loading. The start drives it tick by tick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;
		internal override void Reset(GameObject go) { base.Reset(go); awoken = started = enabledCalled = false; }

		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
		public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.target == this && i.method == methodName && !i.cancelled);
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction
	{
		/// <summary>
		/// Every YieldInstruction here can hold a coroutine through keepWaiting. In Unity,
		/// YieldInstruction has no keepWaiting; only CustomYieldInstruction has it.
		/// </summary>
		public virtual bool keepWaiting => false;
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingOn;
		internal float waitUntil;
		internal bool done;
		public override bool keepWaiting => !done;
	}

	public class AsyncOperation : YieldInstruction
	{
		public float progress;
		public bool isDone;
		public override bool keepWaiting => !isDone;
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1f;
		/// <summary>
		/// This is a constant here, and it also sets the length of every tick. In Unity,
		/// Time.fixedDeltaTime is a property that scripts can set.
		/// </summary>
		public const float fixedDeltaTime = 0.02f;
	}

	public static class Engine
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float due, repeat; public bool cancelled; }
		class Load { public string scene; public bool additive; public AsyncOperation op; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
		static readonly List<Load> loads = new List<Load>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<GameObject> building;
		static float fixedClock;

		/// <summary>Name of the scene loaded last.</summary>
		public static string SceneName { get; private set; } = "";
		/// <summary>Exceptions thrown by the scripts' messages, logged and counted as the engine does.</summary>
		public static int ExceptionCount;
		public static IEnumerable<GameObject> Objects => objects.Where(o => o);

		/// <summary>Registers the builder that makes the objects of a scene.</summary>
		public static void RegisterScene(string name, Action builder) => builders[name] = builder;

		/// <summary>Forgets every object, call and time, as a fresh start of the player does.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToList()) Kill(go, false);
			objects.Clear(); behaviours.Clear(); Physics.parts.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear(); loads.Clear();
			Time.time = 0; Time.timeScale = 1; fixedClock = 0; Input.Clear(); ExceptionCount = 0; SceneName = "";
		}

		internal static void Created(GameObject go) { objects.Add(go); building?.Add(go); }
		internal static void Added(Component c)
		{
			if (c is MonoBehaviour m) behaviours.Add(m);
			if (c is Collider || c is Rigidbody) Physics.parts.Add(c);
		}

		// ---- life cycle ----

		internal static void Wake(Component c)
		{
			if (building != null || !(c is MonoBehaviour m) || m.destroyed) return;
			if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (m.enabled && !m.enabledCalled && !m.destroyed && m.gameObject.activeInHierarchy) { m.enabledCalled = true; Call(m, "OnEnable"); }
		}

		/// <summary>Wakes every component under an object that is active in the hierarchy, parents first.</summary>
		internal static void Woken(GameObject go)
		{
			if (building != null) return;
			foreach (var c in go.components.ToList()) if (go.activeInHierarchy) Wake(c);
			foreach (Transform t in go.transform) if (go.activeInHierarchy) Woken(t.gameObject);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (building != null) return;
			if (nowActive) { Woken(go); return; }
			Disable(go);
		}

		static void Disable(GameObject go)
		{
			foreach (var c in go.components.ToList())
			{
				// A body that is put away forgets its contacts, so its next touch is a new contact.
				if (c is Rigidbody body) body.touching.Clear();
				if (c is MonoBehaviour m && m.enabledCalled) { m.enabledCalled = false; StopCoroutines(m); Call(m, "OnDisable"); }
			}
			foreach (Transform t in go.transform) if (t.gameObject.activeSelf) Disable(t.gameObject);
		}

		internal static void EnabledChanged(MonoBehaviour m)
		{
			if (building != null || !m.awoken) return;
			if (m.enabled) Wake(m);
			else if (m.enabledCalled) { m.enabledCalled = false; StopCoroutines(m); Call(m, "OnDisable"); }
		}

		/// <summary>
		/// This runs both when an object is deactivated and when a script is disabled. Unity stops
		/// a script's coroutines only when its object is deactivated or the script is destroyed;
		/// setting enabled to false leaves them running.
		/// </summary>
		static void StopCoroutines(MonoBehaviour m) { foreach (var c in coroutines) if (c.owner == m) c.done = true; }

		static bool Live(MonoBehaviour m) => m && m.awoken && m.enabled && m.gameObject.activeInHierarchy;

		// ---- messages by name ----

		internal static MethodInfo Find(Type type, string name, int argc)
		{
			if (methods.TryGetValue((type, name, argc), out var mi)) return mi;
			for (Type t = type; t != null && mi == null; t = t.BaseType)
				mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length >= argc && x.GetParameters().Count(p => !p.IsOptional) <= argc);
			return methods[(type, name, argc)] = mi;
		}

		/// <summary>Calls a script's method by name, as the engine sends its messages: an exception is
		/// logged and the game goes on. Returns false when the script has no such method.</summary>
		public static bool Call(object target, string name, params object[] args)
		{
			var mi = Find(target.GetType(), name, args.Length);
			if (mi == null) return false;
			var all = new object[mi.GetParameters().Length];
			for (int i = 0; i < all.Length; i++) all[i] = i < args.Length ? args[i] : mi.GetParameters()[i].DefaultValue;
			try { mi.Invoke(target, all); }
			catch (TargetInvocationException e)
			{
				ExceptionCount++;
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace);
			}
			return true;
		}

		// ---- Invoke and coroutines ----

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
			=> invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, repeat = repeat });

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			foreach (var i in invokes) if (i.target == target && (method == null || i.method == method)) i.cancelled = true;
			invokes.RemoveAll(i => i.cancelled);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					ExceptionCount++;
					Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + co.owner.GetType().Name + "\n" + e.StackTrace);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				if (top.Current is IEnumerator inner) { co.stack.Push(inner); continue; }
				co.waitingOn = top.Current;
				if (top.Current is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				return;
			}
		}

		static bool Waiting(Coroutine co)
		{
			if (co.waitingOn is WaitForSeconds) return Time.time < co.waitUntil - 1e-5f;
			return co.waitingOn is YieldInstruction y && y.keepWaiting;
		}

		// ---- destruction ----

		internal static void Destroy(Object obj, float t)
		{
			if (obj) doomed.Add((obj, Time.time + t));
		}

		static void Kill(Object obj, bool messages = true)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) Kill(child.gameObject, messages);
				foreach (var c in go.components.ToList()) Kill(c, messages);
				go.transform.Detach();
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			var comp = (Component)obj;
			if (comp is Transform) { comp.destroyed = true; return; }
			if (comp is MonoBehaviour m && messages)
			{
				if (m.enabledCalled) { m.enabledCalled = false; Call(m, "OnDisable"); }
				if (m.awoken) Call(m, "OnDestroy");
			}
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
			if (comp is MonoBehaviour mb) behaviours.Remove(mb);
			Physics.parts.Remove(comp);
		}

		// ---- scenes ----

		static Action Builder(string scene) => builders.TryGetValue(scene, out var build) ? build
			: throw new ArgumentException("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");

		internal static AsyncOperation QueueLoad(string scene, bool additive, bool async)
		{
			// An unknown scene throws an ArgumentException here, before anything is queued. Unity
			// logs this message as an error and loads nothing.
			Builder(scene);
			var load = new Load { scene = scene, additive = additive, op = new AsyncOperation() };
			if (!async) load.op.progress = 0.9f;
			loads.Add(load);
			return load.op;
		}

		/// <summary>Builds a scene now: a single load first destroys every object not kept through
		/// loads. The scene's objects then wake in the order they were made.</summary>
		public static void LoadNow(string scene, bool additive = false)
		{
			var build = Builder(scene);
			if (!additive)
				foreach (var go in objects.ToList())
					if (go && go.transform.parent == null && !go.keep) Kill(go);
			SceneName = scene;
			Debug.Log("[engine] scene " + scene + (additive ? " (additive)" : ""));
			var made = building = new List<GameObject>();
			try { build(); }
			finally { building = null; }
			foreach (var go in made)
				foreach (var c in go.components.ToList())
					if (go && go.activeInHierarchy) Wake(c);
		}

		// ---- the tick ----

		/// <summary>One frame: 0.02 s of game time times the time scale.</summary>
		public static void Tick()
		{
			// Every tick here lasts exactly 0.02 s of unscaled time, whereas Unity's frame length
			// varies with the device. At time scale 1, each tick runs one FixedUpdate; at 0.5, one
			// runs every other tick (0.01 + 0.01 reaches 0.02).
			float dt = Time.fixedDeltaTime * Time.timeScale;
			Input.BeginTick();
			Time.time += dt;
			Time.deltaTime = dt;

			foreach (var load in loads.ToList())
			{
				// An async load here does no background work. Its progress climbs a fixed 0.3 a
				// tick (0.3, 0.6, 0.9) and the scene is built on the fourth tick. A plain
				// LoadScene starts at 0.9, so it is built on the next tick.
				if (load.op.progress < 0.9f) { load.op.progress = Math.Min(0.9f, load.op.progress + 0.3f); continue; }
				loads.Remove(load);
				LoadNow(load.scene, load.additive);
				load.op.progress = 1f;
				load.op.isDone = true;
			}

			foreach (var m in behaviours.ToList())
				if (Live(m) && !m.started) { m.started = true; Call(m, "Start"); }

			if (Time.timeScale > 0)
			{
				fixedClock += dt;
				while (fixedClock >= Time.fixedDeltaTime - 1e-6f)
				{
					fixedClock -= Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					foreach (var m in behaviours.ToList()) if (Live(m) && m.started) Call(m, "FixedUpdate");
					Physics.Simulate(Time.fixedDeltaTime);
				}
				Time.deltaTime = dt;
			}

			foreach (var m in behaviours.ToList()) if (Live(m) && m.started) Call(m, "Update");

			foreach (var i in invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).ToList())
			{
				if (i.cancelled) continue;
				if (!i.target) { i.cancelled = true; continue; }
				if (i.repeat < 0) i.cancelled = true;
				else i.due += Math.Max(i.repeat, 1e-4f);
				if (!Call(i.target, i.method)) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
			invokes.RemoveAll(i => i.cancelled);

			foreach (var co in coroutines.ToList())
			{
				if (co.done) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (!Waiting(co)) Step(co);
			}
			coroutines.RemoveAll(c => c.done);

			foreach (var m in behaviours.ToList()) if (Live(m) && m.started) Call(m, "LateUpdate");

			foreach (var d in doomed.Where(d => d.due <= Time.time + 1e-5f).ToList()) { doomed.Remove(d); Kill(d.obj); }
		}

		/// <summary>Runs ticks until the given seconds of game time have passed (at least one tick).</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds;
			int guard = (int)(seconds / Time.fixedDeltaTime) + 1, n = 0;
			do { Tick(); n++; } while ((Time.timeScale > 0 ? Time.time < end - 1e-4f : n < guard));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueLoad(sceneName, mode == LoadSceneMode.Additive, false);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueLoad(sceneName, mode == LoadSceneMode.Additive, true);
	}
}
