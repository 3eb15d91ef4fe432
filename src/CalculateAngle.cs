using UnityEngine;

/// <summary>
/// Angles of swipes.
/// </summary>
public static class CalculateAngle
{
	/// <summary>
	/// The swipe's angle from the horizontal in degrees, -90..90 (up positive), whichever way it goes along x.
	/// </summary>
	public static float GetAngle(Vector2 vFrom, Vector2 vTo)
	{
		Vector2 d = vTo - vFrom;
		return Mathf.Atan2(d.y, Mathf.Abs(d.x)) * Mathf.Rad2Deg;
	}
}
