// Stand-in for the NGUI UI library's panels: UIPanel (a clipped area with its own alpha) and UIScrollView (moves
// its panel's content). Nothing is drawn or clipped; the offsets and positions are kept for the scripts to read.
using UnityEngine;

/// <summary>A clipped area of the UI.</summary>
public class UIPanel : MonoBehaviour
{
	float m_Alpha = 1f;

	/// <summary>Offset of the clipping area; a scroll view moves it opposite to its own position.</summary>
	public Vector2 clipOffset;

	/// <summary>Alpha applied over every widget of the panel, 0..1.</summary>
	public float alpha
	{
		get { return m_Alpha; }
		set { m_Alpha = Mathf.Clamp01(value); }
	}

	/// <summary>Applies changed settings at once; the stand-in draws nothing, so they already apply.</summary>
	public void Refresh() { }

	/// <summary>Draw order among panels; higher is in front.</summary>
	public int depth;
}

/// <summary>A vertical scroll view over a panel's content.</summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Scrolls the content by delta: the view's transform moves delta up (localPosition.y) and its panel's clip
	/// offset moves delta down, so the clipped area stays where it is on screen while the content moves under it.
	/// </summary>
	public void Scroll(float delta)
	{
		Vector3 p = transform.localPosition;
		p.y += delta;
		transform.localPosition = p;
		UIPanel pn = GetComponent<UIPanel>();
		if (pn != null)
		{
			Vector2 co = pn.clipOffset;
			co.y -= delta;
			pn.clipOffset = co;
		}
	}

	/// <summary>Moves the content back to its start (the stand-in keeps no drag, so nothing moves).</summary>
	public void ResetPosition() { }

	/// <summary>Updates the scroll bars after a move; the stand-in has none.</summary>
	public void UpdateScrollbars(bool recalculateBounds) { }

	/// <summary>Applies a position set from code; the stand-in already uses the transform as set.</summary>
	public void UpdatePosition() { }
}
