using UnityEngine;

/// <summary>
/// An ability a hero or item has, on its own object; a class skill also has its m_ClassSkillInfo, and is mounted
/// while it is in one of the hero's active class skill slots.
/// </summary>
public class DDAbility : MonoBehaviour
{
	public DDAbilityInfo m_AbilityInfo;
	public DDClassAbilityInfo m_ClassSkillInfo;
	public bool mounted = false;
}
