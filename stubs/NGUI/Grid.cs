// Stand-in for the NGUI UI library's UIGrid: lays its active children out in a column, cellHeight apart.
using UnityEngine;

/// <summary>A layout that places its children in a column.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>Puts each active child cellHeight below the one before, in child order.</summary>
	public void Reposition()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(0f, -cellHeight * n, 0f);
			n++;
		}
	}
}
