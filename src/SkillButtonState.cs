/// <summary>The action a class skill's button offers; the first four index the skill windows' button list, None lies outside it.</summary>
public enum SkillButtonState
{
	Use,
	Release,
	LearnCoin,
	LearnCash,
	None,
}
