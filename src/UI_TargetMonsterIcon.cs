using UnityEngine;

/// <summary>
/// The battle HUD's target-monster icon, with the collect-mission counter under m_CollectPivot.
/// </summary>
public class UI_TargetMonsterIcon : MonoSingleton<UI_TargetMonsterIcon>
{
	public GameObject m_CollectPivot;
}
