// Stand-in for the NGUI UI library's widgets and helpers: UIWidget, UILabel, UISprite, UITexture, UIDrawCall,
// UIAtlas with UISpriteData, UIFont, NGUITools and NGUIText. Nothing is drawn; a widget is the data (size, pivot,
// colour, depth, text, sprite name) that the scripts set and read.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The render batch a widget is drawn in; only its queue is kept.</summary>
public class UIDrawCall
{
	public int renderQueue = 3000;
}

/// <summary>A rectangle of the UI: size, pivot, colour and depth.</summary>
public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;
	public Color color = Color.white;
	public int depth;

	UIDrawCall m_DrawCall = new UIDrawCall();

	/// <summary>The colour's alpha.</summary>
	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	/// <summary>The batch this widget is drawn in (queue 3000 unless changed).</summary>
	public UIDrawCall drawCall { get { return m_DrawCall; } }

	/// <summary>Asks for the widget to be redrawn; the stand-in draws nothing, so there is nothing to rebuild.</summary>
	public void MarkAsChanged() { }
}

/// <summary>A text widget.</summary>
public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public enum Crispness { Never, OnDesktop, Always }

	string m_Text = "";

	/// <summary>The label's text; null is kept as an empty string.</summary>
	public string text
	{
		get { return m_Text; }
		set { m_Text = value ?? ""; }
	}
	public FontStyle fontStyle = FontStyle.Normal;
	public int fontSize = 16;
	public bool applyGradient;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
	public Font trueTypeFont;
	public UIFont bitmapFont;
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
}

/// <summary>A widget showing one sprite of an atlas.</summary>
public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	public UIAtlas atlas;
	public string spriteName = "";
	public Type type = Type.Simple;
	/// <summary>How much of a Filled sprite shows, 0..1.</summary>
	public float fillAmount = 1f;
}

/// <summary>A widget showing a whole texture.</summary>
public class UITexture : UIWidget
{
	public Texture mainTexture;
}

/// <summary>One sprite's entry in an atlas: its name and its nine-slice border.</summary>
[Serializable]
public class UISpriteData
{
	public string name = "";
	public int borderLeft;
	public int borderRight;
	public int borderTop;
	public int borderBottom;

	public bool hasBorder { get { return (borderLeft | borderRight | borderTop | borderBottom) != 0; } }
}

/// <summary>A sprite sheet: the list of its sprites by name.</summary>
public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	/// <summary>The sprite of that name, or null.</summary>
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData s in spriteList)
			if (s != null && s.name == name) return s;
		return null;
	}
}

/// <summary>A bitmap font; labels only hold a reference to it.</summary>
public class UIFont : MonoBehaviour
{
}

/// <summary>Helpers for building UI objects.</summary>
public static class NGUITools
{
	/// <summary>
	/// Adds a child object (named after the widget type, on the parent's layer, at the parent's origin) with a new
	/// widget of that type, drawn above every widget already under the parent.
	/// </summary>
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = 0;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
			depth = Math.Max(depth, w.depth + 1);
		GameObject child = new GameObject(typeof(T).Name);
		child.layer = go.layer;
		child.transform.SetParent(go.transform, false);
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		child.transform.localScale = Vector3.one;
		T widget = child.AddComponent<T>();
		widget.depth = depth;
		return widget;
	}
}

/// <summary>Text measuring settings and the measure itself.</summary>
public static class NGUIText
{
	/// <summary>Width a line may take before it wraps (0 or less: no wrapping).</summary>
	public static int rectWidth;
	/// <summary>Size of the text being measured.</summary>
	public static int fontSize = 16;

	/// <summary>
	/// Estimated size of printed text (no glyphs are loaded): each character 0..255 is half of fontSize wide and
	/// any other character (CJK and the like) fontSize wide -- at size 20 that is 10 and 20, the estimate RichText
	/// uses. A line is fontSize high; '\n' starts a new line, and so does a character that would pass rectWidth
	/// when rectWidth is positive. The result is the widest line by the number of lines times fontSize.
	/// </summary>
	public static Vector2 CalculatePrintedSize(string text)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		float narrow = fontSize * 0.5f, wide = fontSize;
		float line = 0f, widest = 0f;
		int lines = 1;
		foreach (char ch in text)
		{
			if (ch == '\n') { widest = Math.Max(widest, line); line = 0f; lines++; continue; }
			float w = ch <= 255 ? narrow : wide;
			if (rectWidth > 0 && line > 0f && line + w > rectWidth) { widest = Math.Max(widest, line); line = 0f; lines++; }
			line += w;
		}
		widest = Math.Max(widest, line);
		return new Vector2(widest, lines * fontSize);
	}
}
