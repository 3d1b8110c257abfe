// Part of the Unity engine stand-in, written for this project (not Unity's code).
/// <summary>Behaviour, MonoBehaviour, colliders, camera, yield instructions and the message lookup.</summary>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Behaviour : Component {
		bool on = true;
		[NonSerialized] internal bool awoken, started;

		public bool enabled {
			get => on;
			set {
				if (on == value) return;
				on = value;
				// Turning the component on calls only EnabledHook and sends no OnEnable message,
				// and turning it off calls nothing. Unity sends OnEnable and OnDisable to the
				// script.
				if (value && awoken && !destroyed && go != null && go.activeInHierarchy) EnabledHook();
			}
		}
		internal virtual void EnabledHook() { }
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) => Scheduler.Start(this, routine);
		public void StopAllCoroutines() => Scheduler.StopAll(this);
		public void Invoke(string methodName, float time) => Scheduler.AddInvoke(this, methodName, time, 0, false);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Scheduler.AddInvoke(this, methodName, time, repeatRate, true);
		public void CancelInvoke() => Scheduler.CancelInvokes(this);
	}

	public class Collider : Component {
		bool on = true;
		public bool enabled { get => on; set => on = value; }
	}

	public class BoxCollider : Collider {
		/// <summary>
		/// The default size here is 100 by 100 by 0. In Unity, a BoxCollider with nothing to fit is
		/// one unit on each side.
		/// </summary>
		Vector3 boxSize = new Vector3(100, 100, 0);
		public Vector3 size { get => boxSize; set => boxSize = value; }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Hands the screen point back unchanged, whereas Unity projects it through the camera into
		/// world space.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal bool done, running;
		internal object waitOn;
		internal int wakeFrame;
		internal float wakeTime;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	static class Messages {
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// most-derived parameterless method of that name, private included; null when none
		internal static MethodInfo Find(Type type, string name) {
			lock (cache) {
				if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(Flags))
						if (mi.Name == name && mi.GetParameters().Length == 0 && !mi.IsGenericMethodDefinition) { m = mi; break; }
				cache[(type, name)] = m;
				return m;
			}
		}

		// calls the method and hands back what it returned; an exception is logged as Unity does
		internal static object Call(object target, MethodInfo m, object[] args = null) {
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError((e.InnerException ?? e).ToString());
				return null;
			}
		}

		// the Unity messages: a returned IEnumerator (e.g. IEnumerator Start) runs as a coroutine
		internal static void Run(MonoBehaviour mb, string name) {
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return;
			if (Call(mb, m) is IEnumerator e) mb.StartCoroutine(e);
		}

		internal static bool Send(GameObject go, string name, object value, bool withValue) {
			bool any = false;
			foreach (Component c in go.comps.ToArray()) {
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = null;
				bool oneArg = false;
				for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(Flags)) {
						if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
						ParameterInfo[] ps = mi.GetParameters();
						if (ps.Length == 0) { m = mi; oneArg = false; break; }
						if (withValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { m = mi; oneArg = true; break; }
					}
				if (m == null) continue;
				any = true;
				Call(c, m, oneArg ? new[] { value } : null);
			}
			return any;
		}
	}
}
