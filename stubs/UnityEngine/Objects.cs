// Part of the Unity engine stand-in, written for this project (not Unity's code).
/// <summary>The object model: Object, GameObject, Component and Transform.</summary>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed, pendingDestroy;
		[NonSerialized] string objName = "";
		public virtual string name { get => objName; set => objName = value; }

		internal static bool IsNull(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) {
			if (o == null) return destroyed;
			return o is Object u && this == u;
		}
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj) => EngineLoop.QueueDestroy(obj);
		public static Object Instantiate(Object original) => Copier.Copy(original);
		internal Object ShallowCopy() => (Object)MemberwiseClone();
	}

	public sealed class GameObject : Object {
		[NonSerialized] internal Transform tr;
		[NonSerialized] internal readonly List<Component> comps = new List<Component>();
		[NonSerialized] internal bool selfActive = true, asset, building;
		string objTag = "Untagged";

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset) {
			this.name = name;
			this.asset = asset;
			tr = (Transform)Component.Create(this, typeof(Transform));
			if (!asset) EngineLoop.Track(this);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public string tag { get => objTag; set => objTag = value ?? "Untagged"; }
		public bool activeSelf => selfActive;
		public bool activeInHierarchy {
			get {
				for (Transform t = tr; (object)t != null; t = t.par) if (!t.go.selfActive) return false;
				return true;
			}
		}
		public void SetActive(bool value) {
			if (value == selfActive) return;
			bool was = activeInHierarchy;
			selfActive = value;
			EngineLoop.ActiveChanged(this, was);
		}

		public static GameObject Find(string name) {
			if (string.IsNullOrEmpty(name)) return null;
			if (name.IndexOf('/') >= 0) {
				string[] segs = name.TrimStart('/').Split('/');
				foreach (GameObject r in EngineLoop.GetRootObjects()) {
					if (!r.selfActive || r.name != segs[0]) continue;
					Transform t = r.tr;
					for (int i = 1; i < segs.Length && (object)t != null; i++) t = t.Child(segs[i], true);
					if ((object)t != null) return t.go;
				}
				return null;
			}
			foreach (GameObject r in EngineLoop.GetRootObjects()) {
				GameObject f = FindActive(r, name);
				if ((object)f != null) return f;
			}
			return null;
		}
		static GameObject FindActive(GameObject g, string name) {
			if (!g.selfActive) return null;
			if (g.name == name) return g;
			foreach (Transform k in g.tr.kids) {
				GameObject f = FindActive(k.go, name);
				if ((object)f != null) return f;
			}
			return null;
		}

		public T GetComponent<T>() {
			foreach (Component c in comps) if (!c.destroyed && c is T t) return t;
			return default;
		}
		public Component GetComponent(Type type) {
			foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) return default;
			return FirstIn<T>(this);
		}
		static T FirstIn<T>(GameObject g) {
			foreach (Component c in g.comps) if (!c.destroyed && c is T t) return t;
			foreach (Transform k in g.tr.kids) {
				if (!k.go.selfActive) continue;
				T f = FirstIn<T>(k.go);
				if (f != null) return f;
			}
			return default;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, bool all, List<T> list) {
			foreach (Component c in g.comps) if (!c.destroyed && c is T t) list.Add(t);
			foreach (Transform k in g.tr.kids) if (all || k.go.selfActive) Collect(k.go, all, list);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			if (destroyed) throw new InvalidOperationException("AddComponent on a destroyed GameObject " + name);
			if (type == typeof(Transform) || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				throw new ArgumentException("AddComponent: cannot add " + type);
			Component c = Component.Create(this, type);
			if (c is MonoBehaviour mb && !asset && !building && activeInHierarchy) EngineLoop.Awaken(mb);
			return c;
		}

		public void SendMessage(string methodName, object value) {
			if (!Messages.Send(this, methodName, value, true)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		[ThreadStatic] static GameObject owner;
		[NonSerialized] internal GameObject go;

		public Component() {
			go = owner;
			owner = null;
			if ((object)go == null) return;
			go.comps.Add(this);
			if (!go.asset && this is MonoBehaviour mb) EngineLoop.Register(mb);
		}
		internal static Component Create(GameObject go, Type type) {
			GameObject prev = owner;
			owner = go;
			try {
				return (Component)Activator.CreateInstance(type, true);
			} catch (TargetInvocationException e) {
				for (int i = go.comps.Count - 1; i >= 0; i--) {
					if (go.comps[i].GetType() != type) continue;
					go.comps[i].destroyed = true;
					go.comps.RemoveAt(i);
					break;
				}
				ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
				throw;
			} finally {
				owner = prev;
			}
		}

		public GameObject gameObject => go;
		public Transform transform => go?.tr;
		public override string name { get => go?.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
	}

	public class Transform : Component, IEnumerable {
		[NonSerialized] internal Transform par;
		[NonSerialized] internal readonly List<Transform> kids = new List<Transform>();
		Vector3 lpos, lscale = Vector3.one, leuler;

		internal Transform() { }

		public Vector3 localPosition { get => lpos; set => lpos = value; }
		public Vector3 localScale { get => lscale; set => lscale = value; }
		public Vector3 localEulerAngles { get => leuler; set => leuler = value; }
		public Vector3 position {
			// World position here is only the sum of local positions up the chain. In Unity, the
			// parent's rotation and scale also transform the child's offset.
			get => (object)par == null ? lpos : par.position + lpos;
			set => lpos = (object)par == null ? value : value - par.position;
		}
		public Transform root {
			get {
				Transform t = this;
				while ((object)t.par != null) t = t.par;
				return t;
			}
		}
		public Transform parent {
			get => par;
			set {
				if (destroyed) return;
				Transform np = IsNull(value) ? null : value;
				if ((object)np == par) return;
				for (Transform p = np; (object)p != null; p = p.par) if ((object)p == this) return;
				bool was = go.activeInHierarchy;
				par?.kids.Remove(this);
				// Only the links change and localPosition is kept, so the world position moves.
				// Unity's parent setter keeps the world position and recomputes the local one.
				par = np;
				np?.kids.Add(this);
				EngineLoop.ActiveChanged(go, was);
			}
		}
		public int childCount => kids.Count;
		public Transform GetChild(int index) {
			if (index < 0 || index >= kids.Count) throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
			return kids[index];
		}
		public Transform Find(string name) {
			if (name == null) return null;
			Transform t = this;
			foreach (string seg in name.Split('/')) {
				if (seg.Length == 0) continue;
				t = t.Child(seg, false);
				if ((object)t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) => Find(name);
		internal Transform Child(string name, bool activeOnly) {
			foreach (Transform k in kids) if (k.go.name == name && (!activeOnly || k.go.selfActive)) return k;
			return null;
		}
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
	}
}
