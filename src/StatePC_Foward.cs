/// <summary>
/// The party's forward-running state: its run speed and speed scale. activeInput is true while the player's
/// swipe input is taken.
/// </summary>
[System.Serializable]
public class StatePC_Foward
{
	public static bool activeInput = false;

	public float m_fRunSpeed = 10.0f;
	public float m_fSpeedScale = 1.0f;
}
