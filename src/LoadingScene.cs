using System.Collections;
using UnityEngine;

/// <summary>
/// The controller of the "LoadScene" scene, the stop between two scenes. When it starts it runs LoadingStart, loads
/// the target level st_strLoadLevelName (DDGame.m_strLoadLevelName names the same one), then runs SuccedCallBack.
/// Each callback runs once.
/// </summary>
public class LoadingScene : MonoBehaviour
{
	public static string st_strLoadLevelName;
	public static string st_strpreLevelName;
	public static EventDelegate.Callback LoadingStart;
	public static EventDelegate.Callback SuccedCallBack;

	/// <summary>
	/// What the "LoadScene" scene holds: this controller, made each time the scene is loaded. Registered at game start.
	/// </summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	public static void RegisterScene()
	{
		Engine.levelLoaded -= OnLevelLoaded;
		Engine.levelLoaded += OnLevelLoaded;
	}

	static void OnLevelLoaded(string strLevelName)
	{
		if (strLevelName == "LoadScene")
			new GameObject("LoadingScene").AddComponent<LoadingScene>();
	}

	IEnumerator Start()
	{
		EventDelegate.Callback start = LoadingStart;
		EventDelegate.Callback succed = SuccedCallBack;
		LoadingStart = null;
		SuccedCallBack = null;

		DontDestroyOnLoad(gameObject);
		if (start != null)
			start();
		yield return Application.LoadLevelAsync(st_strLoadLevelName);
		if (succed != null)
			succed();
		Destroy(gameObject);
	}

	/// <summary>Set when the scene's objects, DDGame too, were all destroyed before loading (the tutorial's end).</summary>
	public static bool st_bAllDestroy = false;
}
