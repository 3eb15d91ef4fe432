/*
 * Map stage button: keeps the StageData it is given and shows up to three star sprites, and when
 * NGUI sends OnClick it hands itself to the UI_ScrollStage singleton's JumpCharacter.
 */
using UnityEngine;

public class Button_ScrollStage : MonoBehaviour
{
	public GameObject m_SprClearFlag;
	public StageData m_StageData;
	public UISprite m_SprPanel;
	public UISprite m_LockSprite;
	
	public UISprite m_TargetSprite;
	public UITweener m_TargetTweener;
	
	public GameObject m_StarPivot;
	public UISprite[] m_Star_Arr = new UISprite[3];
	
	/// <summary>
	/// Stars below index iStar show and the rest hide; e.g. iStar 2 shows two of three stars, 0
	/// hides all, 5 shows all.
	/// </summary>
	public void ShowStarSprite(int iStar)
	{
		for (int i = 0; i < m_Star_Arr.Length;++i)
		{
			m_Star_Arr[i].gameObject.SetActive(i < iStar);
		}
	}
	//---------------
	public void UpdateStageButton(StageData data)
	{
		m_StageData = data;
	}
	//---------------
	void OnClick()
	{
		MonoSingleton<UI_ScrollStage>.instance.JumpCharacter(this);
	}
}
