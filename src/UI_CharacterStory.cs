using UnityEngine;

/// <summary>The hero story panel beside the detail panel.</summary>
public class UI_CharacterStory : MonoSingleton<UI_CharacterStory>
{
	public UILabel m_NameLabel;

	public void UpdateInfo(DDPlayerCharacter character)
	{
		m_NameLabel.text = character.m_CharacterInfo.alias + " " + character.m_CharacterInfo.name;
	}
}
