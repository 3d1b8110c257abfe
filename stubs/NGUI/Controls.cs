// Part of the NGUI stand-in, written for this project (not NGUI's code).
/// <summary>Input, scrolling and event types, and UICamera.Click that delivers a touch the way a finger would.</summary>
using UnityEngine;

public class UIInput : MonoBehaviour {
	string current = "";
	UILabel found;
	string defText;
	bool defSet;

	public UILabel label {
		get {
			if (found == null) {
				found = GetComponent<UILabel>();
				if (found == null)
					foreach (UILabel l in GetComponentsInChildren<UILabel>(true)) { found = l; break; }
				if (found != null && !defSet) { defText = found.text; defSet = true; }
			}
			return found;
		}
		set => found = value;
	}
	public string defaultText {
		get {
			if (!defSet && label == null) return "";
			return defText ?? "";
		}
		set { defText = value; defSet = true; }
	}
	public string value {
		get => current;
		set {
			current = value ?? "";
			UILabel l = label;
			if (l != null) l.text = current.Length == 0 ? defaultText : current;
		}
	}
}

/// <summary>
/// This class is empty here, whereas NGUI's scroll view carries its own drag and scroll logic.
/// </summary>
public class UIScrollView : MonoBehaviour { }

public class UIPanel : MonoBehaviour {
	public Vector4 baseClipRegion { get; set; }
}

public class UIDragScrollView : MonoBehaviour {
	public UIScrollView scrollView;
}

public class UICenterOnChild : MonoBehaviour {
	Transform target;

	public GameObject centeredObject {
		get {
			if (target != null && target.parent == transform) return target.gameObject;
			foreach (Transform t in transform) if (t.gameObject.activeSelf) return t.gameObject;
			return null;
		}
	}
	public void CenterOn(Transform t) { target = t; }
	public void Recenter() {
		if (target != null && target.parent != transform) target = null;
	}
	internal override void EnabledHook() => Recenter();
}

public class TweenAlpha : MonoBehaviour {
	public float value { get; set; } = 1f;
	/// <summary>
	/// Play only turns the component on and ignores forward, so value never moves from where it was
	/// set. In NGUI, the tween animates the alpha toward one end in the given direction.
	/// </summary>
	public void Play(bool forward) { enabled = true; }
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public VoidDelegate onClick;
	public BoolDelegate onPress;

	public static UIEventListener Get(GameObject go) {
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

public static class UICamera {
	public static bool Click(GameObject go) {
		if (go == null || !go.activeInHierarchy) return false;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null || !box.enabled) return false;
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l != null && l.onPress != null) l.onPress(go, true);
		if (l != null && l.onPress != null) l.onPress(go, false);
		if (l != null && l.onClick != null) l.onClick(go);
		return true;
	}

	// a swipe that ends on the node: the UICenterOnChild above it centres on its child that holds the node, then a press and a release
	public static bool Drag(GameObject go) {
		if (go == null || !go.activeInHierarchy) return false;
		for (Transform t = go.transform; t.parent != null; t = t.parent) {
			UICenterOnChild center = t.parent.GetComponent<UICenterOnChild>();
			if (center != null) { center.CenterOn(t); break; }
		}
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l != null && l.onPress != null) l.onPress(go, true);
		if (l != null && l.onPress != null) l.onPress(go, false);
		return true;
	}
}
