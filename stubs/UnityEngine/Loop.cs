// Part of the Unity engine stand-in, written for this project (not Unity's code).
/// <summary>The player loop: frames, messages, coroutines, invokes, deferred destroys, time and key input.</summary>
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public static class EngineLoop {
		static string root;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		internal static int frame;

		public static string ProjectRoot {
			get => root ??= FindRoot();
			set => root = value;
		}
		static string FindRoot() {
			string env = Environment.GetEnvironmentVariable("UNITY_PROJECT_ROOT");
			if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources"))) return d.FullName;
			return Directory.GetCurrentDirectory();
		}

		public static bool IsQuitting { get; set; }
		public static int PendingRequests => WWW.pending;

		public static List<GameObject> GetRootObjects() {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in objects) if (!g.destroyed && (object)g.tr.par == null) list.Add(g);
			return list;
		}

		public static void Step(float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			// This stub adds the same fixed step given to Step, so the value moves in lockstep
			// with Time.time, unlike Unity, which reads the real clock.
			Time.realtimeSinceStartup += deltaTime;
			Input.BeginFrame();
			MonoBehaviour[] snap = behaviours.ToArray();
			foreach (MonoBehaviour b in snap)
				if (!b.started && b.awoken && Live(b)) {
					b.started = true;
					Messages.Run(b, "Start");
				}
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Live(b)) Messages.Run(b, "Update");
			Scheduler.RunCoroutines();
			Scheduler.RunInvokes();
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Live(b)) Messages.Run(b, "LateUpdate");
			FlushDestroys();
			Input.EndFrame();
			behaviours.RemoveAll(b => b.destroyed);
			objects.RemoveAll(g => g.destroyed);
		}
		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.go.activeInHierarchy;

		public static void ResetAll() {
			destroyQueue.Clear();
			for (int round = 0; round < 5; round++) {
				List<GameObject> roots = GetRootObjects();
				if (roots.Count == 0) break;
				foreach (GameObject g in roots) DestroyNow(g);
				FlushDestroys();
			}
			foreach (GameObject g in objects) g.destroyed = true;
			foreach (MonoBehaviour b in behaviours) b.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			Scheduler.Clear();
			Input.Reset();
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			frame = 0;
			IsQuitting = false;
			PlayerPrefs.Invalidate();
		}

		internal static void Track(GameObject g) => objects.Add(g);
		internal static void Register(MonoBehaviour b) => behaviours.Add(b);

		internal static void Awaken(MonoBehaviour b) {
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Messages.Run(b, "Awake");
			if (!b.destroyed && b.enabled && b.go.activeInHierarchy) b.EnabledHook();
		}

		// after a SetActive or a re-parent: wake the newly active part, or end the coroutines of the part gone inactive
		internal static void ActiveChanged(GameObject g, bool was) {
			if (g.asset || g.building || g.destroyed) return;
			bool now = g.activeInHierarchy;
			if (now == was) return;
			List<GameObject> nodes = new List<GameObject>();
			Reach(g, nodes);
			foreach (GameObject n in nodes)
				foreach (Component c in n.comps.ToArray()) {
					if (!(c is MonoBehaviour b) || b.destroyed) continue;
					if (!now) Scheduler.StopAll(b);
					else if (!b.awoken) Awaken(b);
					else if (b.enabled) b.EnabledHook();
				}
		}
		internal static void AwakeTree(GameObject g) {
			if (!g.activeInHierarchy) return;
			ActiveChanged(g, false);
		}
		static void Reach(GameObject g, List<GameObject> nodes) {
			nodes.Add(g);
			foreach (Transform k in g.tr.kids) if (k.go.selfActive) Reach(k.go, nodes);
		}

		internal static void QueueDestroy(Object o) {
			if (Object.IsNull(o) || o.pendingDestroy) return;
			o.pendingDestroy = true;
			destroyQueue.Add(o);
		}
		static void FlushDestroys() {
			while (destroyQueue.Count > 0) {
				Object[] q = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in q) DestroyNow(o);
			}
		}
		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject g) {
				List<GameObject> nodes = new List<GameObject>();
				All(g, nodes);
				foreach (GameObject n in nodes) n.pendingDestroy = true;
				foreach (GameObject n in nodes)
					foreach (Component c in n.comps.ToArray()) EndComponent(c);
				foreach (GameObject n in nodes) {
					foreach (Component c in n.comps) c.destroyed = true;
					n.destroyed = true;
				}
				g.tr.par?.kids.Remove(g.tr);
				g.tr.par = null;
			} else if (o is Transform) {
				Debug.LogError("Can't destroy Transform component; destroy its GameObject instead");
				o.pendingDestroy = false;
			} else if (o is Component c) {
				EndComponent(c);
				c.destroyed = true;
				c.go?.comps.Remove(c);
			} else o.destroyed = true;
		}
		static void EndComponent(Component c) {
			if (c.destroyed || !(c is MonoBehaviour b)) return;
			Scheduler.StopAll(b);
			Scheduler.CancelInvokes(b);
			if (b.awoken) Messages.Run(b, "OnDestroy");
			Scheduler.StopAll(b);
			Scheduler.CancelInvokes(b);
		}
		static void All(GameObject g, List<GameObject> nodes) {
			nodes.Add(g);
			foreach (Transform k in g.tr.kids) All(k.go, nodes);
		}
	}

	static class Scheduler {
		sealed class Call {
			internal MonoBehaviour owner;
			internal MethodInfo method;
			internal float due, rate;
			internal bool repeat, dead;
		}
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Call> calls = new List<Call>();

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator body) {
			if (body == null) throw new ArgumentNullException("routine");
			Coroutine c = new Coroutine { owner = mb, body = body };
			if (mb.destroyed || !mb.go.activeInHierarchy) {
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				c.done = true;
				return c;
			}
			routines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c) {
			if (c.done || c.running) return;
			bool more;
			c.running = true;
			try {
				more = c.body.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e.ToString());
				more = false;
			} finally {
				c.running = false;
			}
			if (c.done) return;
			if (!more) {
				c.done = true;
				routines.Remove(c);
				foreach (Coroutine w in routines.ToArray()) if (!w.done && w.waitOn == c) Advance(w);
				return;
			}
			object y = c.body.Current;
			c.waitOn = null;
			c.wakeFrame = EngineLoop.frame + 1;
			c.wakeTime = float.MinValue;
			if (y is WaitForSeconds wait) c.wakeTime = Time.time + wait.seconds;
			else if (y is Coroutine other && !other.done) c.waitOn = other;
			else if (y is WWW www) c.waitOn = www;
		}

		internal static void RunCoroutines() {
			foreach (Coroutine c in routines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { Stop(c); continue; }
				bool due = EngineLoop.frame >= c.wakeFrame && Time.time >= c.wakeTime;
				if (c.waitOn is Coroutine o) due = o.done;
				else if (c.waitOn is WWW w) due = due && w.isDone;
				if (due) Advance(c);
			}
		}

		static void Stop(Coroutine c) {
			c.done = true;
			routines.Remove(c);
		}
		internal static void StopAll(MonoBehaviour mb) {
			foreach (Coroutine c in routines.ToArray()) if (ReferenceEquals(c.owner, mb)) Stop(c);
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate, bool repeat) {
			MethodInfo m = Messages.Find(mb.GetType(), name);
			if (m == null) {
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			calls.Add(new Call { owner = mb, method = m, due = Time.time + delay, rate = rate, repeat = repeat });
		}
		internal static void CancelInvokes(MonoBehaviour mb) {
			foreach (Call c in calls) if (ReferenceEquals(c.owner, mb)) c.dead = true;
			calls.RemoveAll(c => c.dead);
		}
		internal static void RunInvokes() {
			foreach (Call c in calls.ToArray()) {
				if (c.dead) continue;
				if (c.owner.destroyed) { c.dead = true; continue; }
				if (Time.time < c.due) continue;
				if (c.repeat && c.rate > 0) c.due += c.rate;
				else c.dead = true;
				if (Messages.Call(c.owner, c.method) is IEnumerator e) c.owner.StartCoroutine(e);
			}
			calls.RemoveAll(c => c.dead);
		}

		internal static void Clear() {
			foreach (Coroutine c in routines) c.done = true;
			routines.Clear();
			calls.Clear();
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Input {
		static HashSet<KeyCode> pending = new HashSet<KeyCode>(), current = new HashSet<KeyCode>();
		static readonly object gate = new object();
		/// <summary>
		/// This is true only during the frame after SimulateKeyUp queued the key, unlike Unity,
		/// which reports real device input.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) => current.Contains(key);
		public static void SimulateKeyUp(KeyCode key) { lock (gate) pending.Add(key); }
		internal static void BeginFrame() {
			lock (gate) {
				current = pending;
				pending = new HashSet<KeyCode>();
			}
		}
		internal static void EndFrame() => current.Clear();
		internal static void Reset() {
			lock (gate) pending.Clear();
			current.Clear();
		}
	}
}
