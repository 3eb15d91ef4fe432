using UnityEngine;

/// <summary>Turns the hero shown on the equipment screen when dragged.</summary>
public class Lobby_DragCharacter : MonoBehaviour
{
	public DDPlayerCharacter m_Character;

	public void SetCharacter(DDPlayerCharacter character)
	{
		m_Character = character;
	}
}
