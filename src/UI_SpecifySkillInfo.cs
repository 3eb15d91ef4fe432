using UnityEngine;

/// <summary>The info window of a hero's weapon-specific skill.</summary>
public class UI_SpecifySkillInfo : MonoSingleton<UI_SpecifySkillInfo>
{
	public UISprite m_IconSpr;
	public UILabel m_NameLabel;

	public void UpdateSpecifySkillInfo(Ability_WeaponSkill ability, DDPlayerCharacter character)
	{
		m_IconSpr.spriteName = ability.m_AbilityInfo.iconSpriteName;
		m_NameLabel.text = ability.m_AbilityInfo.charName;
	}
}
