/*
 * Handles animation events from a cutscene. Dialog shows text through Lua and pauses AMTween until
 * a left click resumes it. Other events toggle named children under the ShowObject and HideObject
 * roots, move objects, change the time scale or shake targets. EndKill runs any callback stored in
 * the static dicGroup for its id.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;

public class CGAnimationEvent : MonoBehaviour 
{
	public delegate void callback();
	public static bool isShowDialog = false;
	public static Dictionary<string, callback> dicGroup = new Dictionary<string, callback>(); 

	public void EndKill(float id)
	{
		AMTween.Stop ();
		if (isShowDialog == true)
		{
			isShowDialog = false;
		}
		// The float id is cast to int, so 3.0 looks up the key EndKill3.
		if (dicGroup.ContainsKey ("EndKill" + (int)id))
		{
			dicGroup["EndKill" + (int)id]();
		}

	}
	
	//“对话event”参数包括：
	//动画id，立绘名，对话内容，然后停住，等点击才继续
	public void Dialog(float id, string picName, string text)
	{
		ResourceManager.MainUIState.PushArg (text);
		ResourceManager.MainUIState.PushArg (picName);
		// Arguments go on the stack text first, then picName, before the call.
		ResourceManager.MainUIState.CallFunc ("Dialog_showDialog", 0);
		isShowDialog = true;
		
		CLogger.Log ("picName==================>>" + picName);
		CLogger.Log ("text=====================>>>" + text);
		AMTween.Pause ();
	}
	
	public static void ShowNextDialog(float id)
	{
		AMTween.Resume();
	}

	//“显示物体名event”参数包括：
	//动画id，物体名
	public void ShowGameObject(float id, string name)
	{
		GameObject parentOn = GameObject.Find("ShowObject");
		// Passing true includes inactive children, so a hidden object can be found and switched
		// on; only the first name match changes.
		Transform[] temp = parentOn.GetComponentsInChildren<Transform>(true);
		foreach (Transform t in temp)
		{
			if(t.name == name)
			{
				t.gameObject.SetActive(true);
				return;
			}
		}
		return;

	}

	//“隐藏物体名event”参数包括：
	//动画id，物体名
	public void HideGameObject(float id, string name)
	{
		GameObject parentOff = GameObject.Find("HideObject");
		Transform[] temp = parentOff.GetComponentsInChildren<Transform>(true);
		foreach (Transform t in temp)
		{
			if(t.name == name)
			{
				t.gameObject.SetActive(false);
				return;
			}
		}
		return;
	}
	
	//“位置移动到“event”参数包括
	//动画id，预制物体名，目标物体名
	public void SetObjectPosition(float id, string prename, string toname)
	{
		GameObject obj_pre = GameObject.Find (prename);
		GameObject obj_to = GameObject.Find (toname);
		obj_pre.transform.position = obj_to.transform.position;
	}
	
	#region Event
	//“慢动作event”参数包括：
	// 动画id,倍率
	public void SpeedSlow(float id, float speed)
	{
		Time.timeScale = speed;
    	// The physics step follows the time scale: a speed of 0.5 gives a fixed step of 0.01
    	// seconds.
    	Time.fixedDeltaTime = 0.02f *Time.timeScale;
	}
	//"慢动作改回正常速度event"
	public void SpeedDefault(float id)
	{
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f *Time.timeScale;
	}
	//"晃动物体"
	public void ShakePosition(float id, string targetName, float time)
	{
		GameObject target = GameObject.Find (targetName);
		if (target) 
		{
			AMTween.ShakePosition(target, new Vector3(0.2f, 0f, 0.2f),time);
		}

	}
	
	public void Vibrate(float id)
	{
	}
	
	#endregion
	void Start()
	{}
	
	void Update()
	{
		// Any left click resumes tweening, which is what continues the cutscene after Dialog
		// paused it.
		if(Input.GetMouseButtonDown(0))
		{
			AMTween.Resume();
			CLogger.Log("press mouse down");
		}
	}
    
}
