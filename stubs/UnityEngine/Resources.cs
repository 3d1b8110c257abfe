// Part of the Unity engine stand-in, written for this project (not Unity's code).
/// <summary>Assets and their loading: Resources, the plain view (.prefab) reader, Texture, Texture2D, TextAsset, Font, Material, Shader, AssetBundle.</summary>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public class Texture : Object {
		protected internal Texture(int width, int height) { this.width = width; this.height = height; }
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) : base(width, height) { }
	}

	public class TextAsset : Object {
		readonly string content;
		readonly byte[] data;
		public TextAsset(string text, byte[] bytes) {
			content = text ?? (bytes == null ? "" : Files.Decode(bytes));
			data = bytes ?? Encoding.UTF8.GetBytes(content);
		}
		public string text => content;
		public byte[] bytes => data;
		public override string ToString() => content;
	}

	public class Font : Object {
		public Font() { }
	}

	public class Shader : Object {
		internal Shader() { }
		/// <summary>
		/// Any name gives a new Shader in this stub, unlike Unity, which returns null for a shader
		/// it can't find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object {
		public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
	}

	public class AssetBundle : Object {
		internal AssetBundle() { }
		public Object mainAsset { get; internal set; }
		/// <summary>
		/// Does nothing in this stub, while Unity releases the bundle's data here.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class Resources {
		static readonly (Type type, string[] exts)[] kinds = {
			(typeof(GameObject), new[] { ".prefab" }),
			(typeof(TextAsset), new[] { ".txt", ".xml", ".json", ".bytes" }),
			(typeof(Texture), new[] { ".png", ".jpg", ".jpeg" }),
			(typeof(Font), new[] { ".ttf", ".otf" }),
		};

		public static Object Load(string path) => Load(path, null);
		/// <summary>
		/// Each call reads the file from disk again and returns a new object, unlike Unity, which
		/// hands back the same loaded asset for the same path.
		/// </summary>
		public static Object Load(string path, Type type) {
			if (string.IsNullOrEmpty(path)) return null;
			string bas = Path.Combine(EngineLoop.ProjectRoot, "Assets", "Resources", path);
			foreach ((Type kind, string[] exts) in kinds) {
				if (type != null && !type.IsAssignableFrom(kind)) continue;
				foreach (string ext in exts)
					if (File.Exists(bas + ext)) return Read(bas + ext, kind);
			}
			return null;
		}

		public static Object LoadAssetAtPath(string assetPath, Type type) {
			if (string.IsNullOrEmpty(assetPath)) return null;
			string file = Path.Combine(EngineLoop.ProjectRoot, assetPath);
			if (!File.Exists(file)) return null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			foreach ((Type kind, string[] exts) in kinds)
				if (Array.IndexOf(exts, ext) >= 0) return type == null || type.IsAssignableFrom(kind) ? Read(file, kind) : null;
			return null;
		}

		/// <summary>
		/// Does nothing in this stub, while Unity frees the assets that are no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static Object Read(string file, Type kind) {
			string name = Path.GetFileNameWithoutExtension(file);
			// A .prefab file is read here as plain view text, one node per line, and not as
			// Unity's serialized prefab data.
			if (kind == typeof(GameObject)) return PlainView.Load(file);
			if (kind == typeof(TextAsset)) {
				byte[] b = File.ReadAllBytes(file);
				return new TextAsset(Files.Decode(b), b) { name = name };
			}
			// The image file is never decoded, so every texture has width and height 0, unlike
			// Unity, where they are the image's size.
			if (kind == typeof(Texture)) return new Texture(0, 0) { name = name };
			return new Font { name = name };
		}
	}

	static class Files {
		internal static string Decode(byte[] b) {
			int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, skip, b.Length - skip);
		}
	}

	// the plain view format: "path: Component ... [inactive] [tag=X] [Comp.member=value]", one node a line
	static class PlainView {
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static GameObject Load(string file) {
			string[] lines = File.ReadAllLines(file);
			GameObject root = new GameObject(Path.GetFileNameWithoutExtension(file), true);
			for (int i = 0; i < lines.Length; i++) {
				string line = lines[i].Trim();
				if (line.Length == 0 || line[0] == '#') continue;
				int colon = line.IndexOf(':');
				if (colon < 0) throw Fail(file, i, "no ':' after the node path");
				string path = line.Substring(0, colon).Trim();
				GameObject node = path == "." || path.Length == 0 ? root : Node(root, path);
				foreach (string tok in Tokens(line.Substring(colon + 1), file, i)) Apply(node, tok, file, i);
			}
			return root;
		}

		static Exception Fail(string file, int i, string what) => new InvalidDataException(file + ":" + (i + 1) + ": " + what);

		static GameObject Node(GameObject root, string path) {
			Transform t = root.tr;
			foreach (string seg in path.Split('/')) {
				if (seg.Length == 0 || seg == ".") continue;
				Transform k = t.Child(seg, false);
				if ((object)k == null) {
					GameObject g = new GameObject(seg, true);
					g.tr.par = t;
					t.kids.Add(g.tr);
					k = g.tr;
				}
				t = k;
			}
			return t.go;
		}

		static List<string> Tokens(string s, string file, int line) {
			List<string> list = new List<string>();
			StringBuilder sb = new StringBuilder();
			bool quoted = false, any = false;
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (quoted) {
					if (c == '"') quoted = false;
					else if (c == '\\' && i + 1 < s.Length) {
						char n = s[++i];
						sb.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n);
					} else sb.Append(c);
				} else if (c == '"') {
					quoted = any = true;
				} else if (char.IsWhiteSpace(c)) {
					if (any) list.Add(sb.ToString());
					sb.Clear();
					any = false;
				} else {
					sb.Append(c);
					any = true;
				}
			}
			if (quoted) throw Fail(file, line, "unclosed quote");
			if (any) list.Add(sb.ToString());
			return list;
		}

		static void Apply(GameObject node, string tok, string file, int line) {
			if (tok == "inactive") { node.selfActive = false; return; }
			if (tok.StartsWith("tag=", StringComparison.Ordinal)) { node.tag = tok.Substring(4); return; }
			int eq = tok.IndexOf('=');
			if (eq < 0) { Ensure(node, tok, file, line); return; }
			string key = tok.Substring(0, eq), value = tok.Substring(eq + 1);
			int dot = key.IndexOf('.');
			if (dot <= 0) throw Fail(file, line, "expected Component.member=value, got '" + tok + "'");
			Component c = Ensure(node, key.Substring(0, dot), file, line);
			string member = key.Substring(dot + 1);
			Type ct = c.GetType();
			PropertyInfo p = ct.GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
			FieldInfo f = p == null ? ct.GetField(member, BindingFlags.Public | BindingFlags.Instance) : null;
			if ((p == null || !p.CanWrite) && f == null) throw Fail(file, line, ct.Name + " has no settable member '" + member + "'");
			Type mt = p != null ? p.PropertyType : f.FieldType;
			object v;
			try {
				v = Value(value, mt);
			} catch (Exception e) when (!(e is InvalidDataException)) {
				throw Fail(file, line, "cannot read '" + value + "' as " + mt.Name + ": " + e.Message);
			}
			if (p != null) p.SetValue(c, v);
			else f.SetValue(c, v);
		}

		static Component Ensure(GameObject node, string typeName, string file, int line) {
			Type t = ComponentType(typeName);
			if (t == null) throw Fail(file, line, "unknown component '" + typeName + "'");
			if (t == typeof(Transform)) return node.tr;
			return node.GetComponent(t) ?? node.AddComponent(t);
		}

		static object Value(string s, Type t) {
			CultureInfo inv = CultureInfo.InvariantCulture;
			if (t == typeof(string)) return s;
			if (t == typeof(int)) return int.Parse(s, inv);
			if (t == typeof(long)) return long.Parse(s, inv);
			if (t == typeof(float)) return float.Parse(s, inv);
			if (t == typeof(double)) return double.Parse(s, inv);
			if (t == typeof(bool)) return bool.Parse(s);
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(Texture)) return new Texture(0, 0) { name = s };
			if (t == typeof(Font)) return new Font { name = s };
			if (t == typeof(Material)) return new Material(Shader.Find("Unlit/Transparent Colored")) { name = s };
			if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Color)) {
				string[] parts = s.Trim('(', ')').Split(',');
				float[] n = new float[4];
				if (t == typeof(Color)) n[3] = 1;
				for (int i = 0; i < parts.Length && i < 4; i++) n[i] = float.Parse(parts[i].Trim(), inv);
				if (t == typeof(Vector2)) return new Vector2(n[0], n[1]);
				if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
				if (t == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
				return new Color(n[0], n[1], n[2], n[3]);
			}
			throw new NotSupportedException("member type " + t.Name + " is not supported by the plain view format");
		}

		static Type ComponentType(string name) {
			lock (types) {
				if (types.TryGetValue(name, out Type known)) return known;
				Type t = Search(name);
				if (t == null) {
					Assembly entry = Assembly.GetEntryAssembly();
					if (entry != null)
						foreach (AssemblyName an in entry.GetReferencedAssemblies())
							try { Assembly.Load(an); } catch (Exception) { }
					t = Search(name);
				}
				if (t != null) types[name] = t;
				return t;
			}
		}

		static Type Search(string name) {
			Type best = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] all;
				try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
				foreach (Type t in all) {
					if (t == null || t.Name != name || t.IsAbstract || t.IsGenericTypeDefinition || !typeof(Component).IsAssignableFrom(t)) continue;
					if (string.IsNullOrEmpty(t.Namespace)) return t;
					if (best == null || t.Namespace == "UnityEngine") best = t;
				}
			}
			return best;
		}
	}
}
