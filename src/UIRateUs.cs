/*
 * Decides after a game whether to show the rate prompt and handles its buttons. The prompt appears
 * only in stage mode after a clear, on stage IDs that are multiples of 5 and higher than the last
 * stage it appeared on. "Never" and "Rate now" both store ActivatedRateUI = 1, which stops every
 * later check.
 */
using UnityEngine; 
using System.Collections;


public class UIRateUs : MonoSingleton<UIRateUs>
{
	public GameObject 	m_RateInductionUI;
	public GameObject 	m_OKUI;

	string 		m_strMarketURL;

	protected override void Awake()
	{
		base.Awake();
	}
	public void CheckShowRateUI()
	{
	
		bool isCheckRateUIActivation = PlayerPrefs.GetInt("ActivatedRateUI",0) == 0 ? true:false;
		
		if(!isCheckRateUIActivation)
		{
			return;
		}
		
		bool isCheckMode = (MonoSingleton<DDGame>.instance.m_GameMode == DDGAMEMODE.STAGE_);
		bool isCheckClear = MonoSingleton<DDPlayer>.instance.m_GameResultData.gameClear;
		
		if(isCheckClear == false || isCheckMode == false)
		{
			return;
		}
		
		int iStageID = MonoSingleton<DDGame>.instance.m_iStageID;
		int iCheckStageNumber = PlayerPrefs.GetInt ("RateUICheckStageNumber", 0);

		// E.g. if the prompt last showed at stage 10, stage 7 or 10 returns here, while stage 15
		// passes both checks and becomes the new mark.
		if(iCheckStageNumber >= iStageID)
		{
			return;
		}

		if(iStageID % 5 != 0)
		{
			return;
		}
		
		PlayerPrefs.SetInt ("RateUICheckStageNumber", iStageID);

		MonoSingleton<MessageBoxController>.instance.ApplyCameraEnable (true);
		
		m_RateInductionUI.SetActive(true);
	}
	
	
	public void ClickNeverBtn()
	{
		MonoSingleton<MessageBoxController>.instance.ApplyCameraEnable (false);
		m_RateInductionUI.SetActive(false);
		
		PlayerPrefs.SetInt ("ActivatedRateUI", 1);
	}
	
	public void ClickLaterBtn()
	{
		MonoSingleton<MessageBoxController>.instance.ApplyCameraEnable (false);
		m_RateInductionUI.SetActive(false);
	}
	
	public void ClickRateNowBtn()
	{
		StartCoroutine( ProcessRate() );
	}

	/// <summary>
	/// Opens the market URL, waits 1.5 seconds, then swaps the prompt for the OK panel. The message
	/// camera stays enabled until ClickOKBtn.
	/// </summary>
	IEnumerator ProcessRate()
	{
		Application.OpenURL(m_strMarketURL);
		
		yield return new WaitForSeconds(1.5f);

		m_RateInductionUI.SetActive(false);
		m_OKUI.SetActive(true);
		PlayerPrefs.SetInt ("ActivatedRateUI", 1);
	}
	
	public void ClickOKBtn()
	{
		MonoSingleton<MessageBoxController>.instance.ApplyCameraEnable (false);
		m_OKUI.SetActive(false);
	}



	void OnDisable()
	{
		m_RateInductionUI.SetActive(false);
		m_OKUI.SetActive(false);
	}
	
	
	
}
