using UnityEngine;

/// <summary>The hero detail panel: name and level of the hero shown.</summary>
public class UI_CharacterInfo : MonoSingleton<UI_CharacterInfo>
{
	public UILabel m_NameLabel;
	public UILabel m_LevelLabel;

	public void UpdateInfo(DDPlayerCharacter character)
	{
		m_NameLabel.text = character.m_CharacterInfo.name;
		m_LevelLabel.text = character.m_iLevel.ToString();
	}
}
