// The host: does Unity's part for the game. It creates the start object (HRSceneManager), runs the
// frames and reads typed commands from standard input, one a line (README: "The host's commands").
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using ZalveFen;

/// <summary>
/// Runs the game without an engine: it pumps frames through EngineLoop and applies one typed
/// command at a time, letting the game settle after each one.
/// </summary>
public static class Program
{
	/// <summary>
	/// A single clock started when the type loads; frame deltas, Settle deadlines and wait all
	/// measure against it.
	/// </summary>
	private static readonly Stopwatch mClock = Stopwatch.StartNew();
	/// <summary>
	/// Starts at 0, so the first Step gets the whole time since the clock started.
	/// </summary>
	private static double mLastFrame;

	public static void Main()
	{
		// Created before any frame runs, so the first Settle's frames drive the game's start-up.
		new GameObject("HRSceneManager").AddComponent<HRSceneManager>();
		BlockingCollection<string> lines = new BlockingCollection<string>();
		// ReadLine blocks, so it runs on a background thread feeding the collection. The main loop
		// keeps stepping frames between lines. CompleteAdding at end of input lets the loop see
		// IsCompleted and stop, and IsBackground keeps a blocked read from holding the process
		// open.
		new Thread(() => { string line; while ((line = Console.ReadLine()) != null) lines.Add(line); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		// The first command is read only after start-up requests have gone idle.
		Settle();
		while (!EngineLoop.IsQuitting)
		{
			string line;
			// A zero timeout never blocks. With no line queued, one frame runs instead; once input
			// has ended and the queue is empty, the loop exits.
			if (lines.TryTake(out line, 0))
			{
				// Lines are trimmed, so " quit " also stops the loop, and quit never reaches
				// Execute.
				if (line.Trim() == "quit") break;
				Execute(line.Trim());
				// Settling after every command lets the next one see the results of any requests
				// it started.
				Settle();
			}
			else if (lines.IsCompleted) break;
			else Frame();
		}
	}

	private static void Frame()
	{
		Thread.Sleep(15);
		double now = mClock.Elapsed.TotalSeconds;
		// The delta is the measured gap, so it is at least the 15 ms sleep plus the previous
		// frame's own work.
		EngineLoop.Step((float)(now - mLastFrame));
		mLastFrame = now;
	}

	// frames until the game is idle: no request in flight for 1.2 s (10 s at most)
	private static void Settle()
	{
		// For example, with requests pending every frame until 3 s in, idle keeps moving and the
		// loop ends near 4.2 s. With none ever pending it ends after 1.2 s, and requests that
		// never finish are cut off at 10 s by end.
		double end = mClock.Elapsed.TotalSeconds + 10, idle = mClock.Elapsed.TotalSeconds + 1.2;
		while (!EngineLoop.IsQuitting && mClock.Elapsed.TotalSeconds < Math.Min(idle, end))
		{
			Frame();
			// Only idle moves forward; end stays fixed, so it caps the wait.
			if (EngineLoop.PendingRequests > 0) idle = mClock.Elapsed.TotalSeconds + 1.2;
		}
	}

	public static void Execute(string line)
	{
		// Runs of spaces are dropped, so a path containing a space cannot be named.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "click":
				// ElementAtOrDefault gives null for a missing word, and FindNode returns null for
				// null, so a bare "click" prints "cannot click " with nothing after it.
				GameObject node = FindNode(words.ElementAtOrDefault(1));
				if (node == null || !UICamera.Click(node)) Console.WriteLine("cannot click " + words.ElementAtOrDefault(1));
				break;
			case "drag":
				if (!UICamera.Drag(FindNode(words.ElementAtOrDefault(1)))) Console.WriteLine("cannot drag " + words.ElementAtOrDefault(1));
				break;
			case "type":
				// TEXT is every word after the path, joined by single spaces, so "type Box a   b"
				// sets the value to "a b".
				GameObject input = FindNode(words.ElementAtOrDefault(1));
				if (input == null || input.GetComponent<UIInput>() == null) Console.WriteLine("no input " + words.ElementAtOrDefault(1));
				else input.GetComponent<UIInput>().value = string.Join(" ", words.Skip(2));
				break;
			case "key":
				KeyCode key;
				// Enum.TryParse matches KeyCode names case-sensitively and also accepts a number.
				// Only a key-up is simulated.
				if (Enum.TryParse(words.ElementAtOrDefault(1), out key)) Input.SimulateKeyUp(key);
				else Console.WriteLine("no key " + words.ElementAtOrDefault(1));
				break;
			case "wait":
				double seconds;
				if (!double.TryParse(words.ElementAtOrDefault(1), out seconds)) { Console.WriteLine("no seconds " + words.ElementAtOrDefault(1)); break; }
				// A zero or negative time runs no frame; the Settle that Main calls afterwards
				// still runs.
				double end = mClock.Elapsed.TotalSeconds + seconds;
				while (!EngineLoop.IsQuitting && mClock.Elapsed.TotalSeconds < end) Frame();
				break;
			case "show":
				Show();
				break;
			case "open":
				Open(words);
				break;
			default:
				// An unknown first word prints this usage line.
				Console.WriteLine("commands: click PATH, drag PATH, type PATH TEXT, key KEY, wait SECONDS, show, open SCENE [field=value ...], quit");
				break;
		}
	}

	// the panels (GTScene roots) and popups, newest first: the first active node whose path ends with PATH
	private static GameObject FindNode(string path)
	{
		if (path == null) return null;
		foreach (GameObject root in EngineLoop.GetRootObjects().AsEnumerable().Reverse())
		{
			// The leading "/" makes the suffix match on name boundaries: "B" matches ".../A/B" but
			// not ".../AB".
			GameObject found = FindNode(root.transform, "", "/" + path);
			if (found != null) return found;
		}
		return null;
	}

	private static GameObject FindNode(Transform node, string path, string suffix)
	{
		// activeSelf checks only the node's own flag; an inactive node hides its whole subtree.
		if (!node.gameObject.activeSelf) return null;
		path += "/" + node.name;
		// The search is depth-first with the node tested before its children, so the first match
		// in that order wins.
		if (path.EndsWith(suffix)) return node.gameObject;
		foreach (Transform child in node)
		{
			GameObject found = FindNode(child, path, suffix);
			if (found != null) return found;
		}
		return null;
	}

	private static void Show()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject root in EngineLoop.GetRootObjects())
		{
			// Only active roots carrying GTScene, HRSceneManager or HRLogicMainUI are printed, in
			// root order rather than reversed.
			if (root.activeSelf && (root.GetComponent<GTScene>() != null || root.GetComponent<HRSceneManager>() != null || root.GetComponent<HRLogicMainUI>() != null)) ShowNode(root.transform, 0, text);
		}
		Console.Write(text.ToString());
	}

	private static void ShowNode(Transform node, int depth, StringBuilder text)
	{
		if (!node.gameObject.activeSelf) return;
		text.Append(new string(' ', depth * 2)).Append(node.name);
		UILabel label = node.GetComponent<UILabel>();
		UISprite sprite = node.GetComponent<UISprite>();
		UIInput input = node.GetComponent<UIInput>();
		BoxCollider button = node.GetComponent<BoxCollider>();
		// An input's value takes the place of its label text when a node has both.
		if (input != null) text.Append(" input=\"").Append(input.value).Append('"');
		else if (label != null && label.enabled) text.Append(" \"").Append(label.text).Append('"');
		if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) text.Append(" sprite=").Append(sprite.spriteName);
		// The colour is printed only when it differs from white.
		if (sprite != null && sprite.enabled && sprite.color != Color.white) text.Append(" colour=").Append(sprite.color);
		UITexture texture = node.GetComponent<UITexture>();
		if (texture != null && texture.mainTexture != null) text.Append(" texture=").Append(texture.mainTexture.name);
		if (button != null && button.enabled) text.Append(" [button]");
		// "centred" marks the child that its parent's UICenterOnChild currently has centred.
		UICenterOnChild center = node.parent == null ? null : node.parent.GetComponent<UICenterOnChild>();
		if (center != null && center.centeredObject == node.gameObject) text.Append(" centred");
		// Position is printed only when x or y is non-zero; z is ignored.
		if (node.localPosition.x != 0 || node.localPosition.y != 0) text.Append(" at ").Append(node.localPosition);
		text.AppendLine();
		foreach (Transform child in node) ShowNode(child, depth + 1, text);
	}

	// open SCENE [field=value ...]: Class.Member=value is set before the panel opens, field=value on the panel; only once the
	// game's own login has logged a role in
	private static void Open(string[] words)
	{
		// A RoleId of 0 counts as no role logged in.
		if (HRLogicRole.GetInstance().GetMainRoleData().RoleId == 0) { Console.WriteLine("no role is logged in"); return; }
		// SCENE must be a full type name inside GTScene's assembly.
		Type type = typeof(GTScene).Assembly.GetType(words.ElementAtOrDefault(1) ?? "");
		if (type == null) { Console.WriteLine("no scene " + words.ElementAtOrDefault(1)); return; }
		// For example, "HRLogicMail.mFriendCampTupe=2" sets that field on HRLogicMail's
		// GetInstance() result. A class without a public static GetInstance gets a null target, so
		// only static members work there. Parts after the second name are ignored.
		foreach (string pair in words.Skip(2).Where(p => p.Split('=')[0].Contains('.')))
		{
			string[] names = pair.Split('=')[0].Split('.');
			Type owner = typeof(GTScene).Assembly.GetType(names[0]);
			// An unknown class abandons the command, and no panel opens.
			if (owner == null) { Console.WriteLine("no class " + names[0]); return; }
			MethodInfo getInstance = owner.GetMethod("GetInstance", BindingFlags.Public | BindingFlags.Static);
			SetMember(owner, getInstance == null ? null : getInstance.Invoke(null, null), names[1], pair.Substring(pair.IndexOf('=') + 1));
		}
		GTScene scene = HRLogicMainUI.GetInstance().MainShowScene(type, PANELTYPE.PanelBox, true, null, true);
		// Pairs without a dot are set on the opened scene, e.g. "open HRSceneArena
		// IsFromActivity=true".
		foreach (string pair in words.Skip(2).Where(p => !p.Split('=')[0].Contains('.')))
		{
			SetMember(type, scene, pair.Split('=')[0], pair.Substring(pair.IndexOf('=') + 1));
		}
	}

	private static void SetMember(Type type, object target, string name, string value)
	{
		// Static is included, so static members also work with a null target.
		const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
		FieldInfo field = type.GetField(name, flags);
		PropertyInfo property = type.GetProperty(name, flags);
		// a getter GetX is set through its setter SetX
		MethodInfo setter = type.GetMethods(flags).FirstOrDefault(m => m.Name == (name.StartsWith("Get") ? "Set" + name.Substring(3) : name) && m.GetParameters().Length == 1);
		Type valueType = field != null ? field.FieldType : property != null ? property.PropertyType : setter != null ? setter.GetParameters()[0].ParameterType : null;
		if (valueType == null) { Console.WriteLine("no member " + name); return; }
		object converted;
		// Enum.Parse is case-sensitive and also takes numbers. ChangeType uses the current
		// culture, so "true" becomes a bool and "1.5" a float.
		try { converted = valueType.IsEnum ? Enum.Parse(valueType, value) : Convert.ChangeType(value, valueType); }
		catch (Exception) { Console.WriteLine("no " + valueType.Name + " " + value); return; }
		if (field != null) field.SetValue(target, converted);
		else if (property != null) property.SetValue(target, converted);
		else setter.Invoke(target, new[] { converted });
	}
}
