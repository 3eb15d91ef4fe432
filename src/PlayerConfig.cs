using System.Collections;

/// <summary>
/// Animation tables of the player models (PlayerPacker.AddActions):
///   actions[actId]  the comma-separated clip names of an action set
///   paths[type]     the folder prefix of the clips for a weapon type (100 is the default type)
/// </summary>
public static class PlayerConfig
{
	public static string[] actions = { "idle,run" };
	public static Hashtable paths = new Hashtable();

	public static void SetPaths()
	{
		paths[100] = "Player/Animations/100/";
	}
}
