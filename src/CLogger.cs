using UnityEngine;

/// <summary>
/// The game's logger. Speak and SpeakShort are debug messages too and print like Log.
/// </summary>
public static class CLogger
{
	public static void Log(string msg)
	{
		Debug.Log(msg);
	}

	public static void LogError(string msg)
	{
		Debug.LogError(msg);
	}

	public static void Speak(string msg)
	{
		Debug.Log(msg);
	}

	public static void SpeakShort(string msg)
	{
		Debug.Log(msg);
	}
}
