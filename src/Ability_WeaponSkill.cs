/// <summary>
/// A weapon skill: an ability fired in battle, which costs m_iSkillGage of the skill gauge.
/// </summary>
public class Ability_WeaponSkill : DDAbility
{
	public int m_iSkillGage;
}
