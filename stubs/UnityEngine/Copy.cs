// Part of the Unity engine stand-in, written for this project (not Unity's code).
/// <summary>Object.Instantiate: a deep copy of a GameObject tree with its components and their field values.</summary>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable SYSLIB0050 // the field/type serialization flags are what Unity itself reads
namespace UnityEngine {
	static class Copier {
		const BindingFlags Flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static Object Copy(Object src) {
			if (Object.IsNull(src)) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (src is GameObject g) return CopyTree(g, map);
			if (src is Component c) {
				CopyTree(c.go, map);
				return (Object)map[c];
			}
			// Any other Object is copied member by member, so its reference fields point at the
			// same objects as the source's. Unity clones such assets through serialization, which
			// gives them their own copies of serialized lists and classes.
			Object o = src.ShallowCopy();
			o.destroyed = o.pendingDestroy = false;
			o.name = src.name + "(Clone)";
			return o;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map) {
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			List<GameObject> made = new List<GameObject>();
			GameObject root;
			try {
				root = CopyNode(src, null, map, pairs, made);
				foreach ((Component s, Component d) in pairs) CopyFields(s, d, map);
				root.name = src.name + "(Clone)";
			} finally {
				foreach (GameObject m in made) m.building = false;
			}
			EngineLoop.AwakeTree(root);
			return root;
		}

		static GameObject CopyNode(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs, List<GameObject> made) {
			GameObject d = new GameObject(s.name, false);
			d.building = true;
			made.Add(d);
			d.tag = s.tag;
			d.selfActive = s.selfActive;
			map[s] = d;
			if (parent != null) {
				d.tr.par = parent;
				parent.kids.Add(d.tr);
			}
			foreach (Component c in s.comps.ToArray()) {
				if (c.destroyed) continue;
				Component n = c is Transform ? d.tr : Component.Create(d, c.GetType());
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform k in s.tr.kids.ToArray()) CopyNode(k.go, d.tr, map, pairs, made);
			return d;
		}

		static bool IsEngine(Type t) {
			string a = t.Assembly.GetName().Name;
			return a == "UnityEngine" || a == "NGUI";
		}

		static void CopyFields(object s, object d, Dictionary<object, object> map) {
			for (Type t = s.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				bool engine = IsEngine(t);
				foreach (FieldInfo f in t.GetFields(Flags)) {
					if (!Wanted(f, engine)) continue;
					if (Convert(f.GetValue(s), map, engine, 0, out object v)) f.SetValue(d, v);
				}
			}
		}

		static bool Wanted(FieldInfo f, bool engine) {
			if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (engine) return true;
			return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		static bool Convert(object v, Dictionary<object, object> map, bool engine, int depth, out object result) {
			result = v;
			if (v == null) return true;
			if (v is Object o) {
				if (map.TryGetValue(o, out object m)) result = m;
				return true;
			}
			Type vt = v.GetType();
			if (vt.IsValueType || v is string) return true;
			if (v is Delegate) return false;
			if (v is Array a && a.Rank == 1) {
				Array n = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) {
					if (!Convert(a.GetValue(i), map, engine, depth + 1, out object x)) return engine;
					n.SetValue(x, i);
				}
				result = n;
				return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>)) {
				IList n = (IList)Activator.CreateInstance(vt);
				foreach (object e in (IList)v) {
					if (!Convert(e, map, engine, depth + 1, out object x)) return engine;
					n.Add(x);
				}
				result = n;
				return true;
			}
			if (engine) return true;
			if ((vt.Attributes & TypeAttributes.Serializable) == 0 || depth > 6 || vt.GetConstructor(Type.EmptyTypes) == null) return false;
			object copy = Activator.CreateInstance(vt);
			for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
					if (Wanted(f, false) && Convert(f.GetValue(v), map, false, depth + 1, out object x)) f.SetValue(copy, x);
			result = copy;
			return true;
		}
	}
}
