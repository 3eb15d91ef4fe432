/*
 * Android login bridge: ToLogin calls a static Java method, and LoginSucceed logs the user only
 * when the data splits on '|' into two parts.
 */
using UnityEngine;

public class Channel : MonoBehaviour 
{

	void Start ()
	{
	
	}
	
	void Update () 
	{
	
	}

	public void ToLogin()
	{
		AndroidJavaClass obj = new AndroidJavaClass("com.game.Ourplam.PayManager");
		obj.CallStatic ("ToLogin");
	}
	
	public void LoginSucceed(string data)
	{
		string[] str = data.Split('|');
		if (str.Length == 2)
		{
			string user = str[0];
			string pwd = str[1];
			
			CLogger.Log ("Login Succed===>" + user);
		}
	}
}
