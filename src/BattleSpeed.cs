/*
 * Runs a cooldown for the speed item and registers itself on GameManager in Start. EndUserSpeed
 * spends one SpeedNum, shows the overlay at full fill and reports the use to Lua. Update then
 * drains the fill over SumTime seconds of RealTime and hides the overlay.
 */
using UnityEngine;
using UI;

public class BattleSpeed : MonoBehaviour
{
	
	public UISprite zhezhao;
	public UILabel num;
	private float nowTime=0f;
	
	public float SumTime=20f;
	
	private bool isUser=true;
	
	void Start ()
	{
		num.text=GameManager.getInstance().SpeedNum.ToString();
		zhezhao.gameObject.SetActive(false);
		zhezhao.fillAmount=0;
		GameManager.getInstance().speedManager=this;
	}
	
	void Update ()
	{
		if(!isUser)
		{
			// Fill is set before time advances; SumTime 20 and nowTime 5 give 0.75.
			zhezhao.fillAmount=(SumTime-nowTime)/SumTime;
			nowTime+=RealTime.deltaTime;
			
			if(nowTime>SumTime)
			{
				isUser=true;
				ToUserSpeed();
			}
		}
		
	}
	
	public bool IsUserSpeed()
	{
		return isUser;
	}
	
	public void ToUserSpeed()
	{
		zhezhao.gameObject.SetActive(false);
	}
	
	public void  EndUserSpeed()
	{
		GameManager.getInstance().SpeedNum--;
		nowTime=0;
		isUser=false;
		zhezhao.gameObject.SetActive(true);
		zhezhao.fillAmount=1;
		num.text=GameManager.getInstance().SpeedNum.ToString();
		
		ResourceManager.MainUIState.PushArg (60017);
		ResourceManager.MainUIState.PushArg (1);
		ResourceManager.MainUIState.CallFunc ("Game_ConsumptionItems", 0);

	}
	
}
