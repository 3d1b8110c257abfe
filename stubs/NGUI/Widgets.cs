// Part of the NGUI stand-in, written for this project (not NGUI's code).
/// <summary>Widget state only: UIWidget, UILabel, UISprite, UITexture and the atlas/font types.</summary>
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public Color color { get; set; } = Color.white;
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
	public int depth { get; set; }
	public Pivot pivot { get; set; } = Pivot.Center;
	/// <summary>
	/// Empty in this stub, while NGUI snaps the widget to whole pixels here.
	/// </summary>
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget {
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public enum Crispness { Never, OnDesktop, Always }
	public enum Effect { None, Shadow, Outline }
	string content = "";
	public string text { get => content; set => content = value ?? ""; }
	public Font trueTypeFont { get; set; }
	public UIFont bitmapFont { get; set; }
	public int fontSize { get; set; } = 16;
	public Material material { get; set; }
	public Overflow overflowMethod { get; set; }
	public NGUIText.Alignment alignment { get; set; }
	public Crispness keepCrispWhenShrunk { get; set; } = Crispness.OnDesktop;
	public bool applyGradient { get; set; }
	public Color gradientTop { get; set; } = Color.white;
	public Color gradientBottom { get; set; } = new Color(0.7f, 0.7f, 0.7f);
	public Effect effectStyle { get; set; }
	public Color effectColor { get; set; } = Color.black;
	public Vector2 effectDistance { get; set; } = Vector2.one;
	public int spacingX { get; set; }
	public int spacingY { get; set; }
	public int maxLineCount { get; set; }
}

public static class NGUIText {
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UISprite : UIWidget {
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum Flip { Nothing, Horizontally, Vertically, Both }
	public enum AdvancedType { Invisible, Sliced, Tiled }
	public string spriteName { get; set; }
	public UIAtlas atlas { get; set; }
	public float fillAmount { get; set; } = 1f;
	public Type type { get; set; }
	public Flip flip { get; set; }
	public AdvancedType centerType { get; set; } = AdvancedType.Sliced;
	public bool slicedFilled { get; set; }
	/// <summary>
	/// Does nothing in this stub, while NGUI resizes the sprite to its atlas image.
	/// </summary>
	public override void MakePixelPerfect() { }
}

public class UITexture : UIWidget {
	public Texture mainTexture { get; set; }
}

public class UIAtlas : MonoBehaviour {
	public Material spriteMaterial { get; set; }
	public List<UISpriteData> spriteList { get; set; } = new List<UISpriteData>();
}

public class UISpriteData {
	public string name = "Sprite";
	public int x, y, width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;
	public void SetBorder(int left, int bottom, int right, int top) { borderLeft = left; borderBottom = bottom; borderRight = right; borderTop = top; }
}

public class BMFont { }

public class UIFont : MonoBehaviour {
	public Material material { get; set; }
	public BMFont bmFont { get; set; } = new BMFont();
	/// <summary>
	/// Empty in this stub, while NGUI marks the labels that use this font for rebuilding.
	/// </summary>
	public void MarkAsChanged() { }
}

public static class NGUITools {
	public static string GetHierarchy(GameObject obj) {
		if (obj == null) return "";
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}
}
