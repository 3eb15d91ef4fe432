using UnityEngine;

/// <summary>The stage map: the selected stage, its start, and the shadow behind the popups opened over it.</summary>
public class UI_ScrollStage : MonoSingleton<UI_ScrollStage>
{
	public UI_StageShadow m_StageShadow;
	public int m_iSelectStageID;

	protected override void Awake()
	{
		base.Awake();
		m_StageShadow.Init(_CloseShadow);
	}

	void _CloseShadow()
	{
	}

	public void UpdateShadow(EventDelegate.Callback callBack, int iDepth)
	{
		m_StageShadow.UpdateShadow(callBack, iDepth);
	}

	public void ReturnShadow()
	{
		m_StageShadow.ReturnShadow();
	}

	public void GameStart()
	{
		MonoSingleton<DDPlayer>.instance.PayStageStart();
		MonoSingleton<DDGame>.instance.GameStart(DDGAMEMODE.STAGE_, m_iSelectStageID);
	}

	/// <summary>The character that stands on the selected stage's button.</summary>
	public Transform m_Character;

	/// <summary>Moves the map character onto the stage button and selects its stage.</summary>
	public void JumpCharacter(Button_ScrollStage button)
	{
		m_Character.position = button.transform.position;
		m_iSelectStageID = button.m_StageData.stageID;
		CLogger.Log("UI_ScrollStage::JumpCharacter - stage " + m_iSelectStageID);
	}
}
