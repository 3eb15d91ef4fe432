using UnityEngine;

/// <summary>
/// The party running through the level: the battle heroes (DDPlayer.m_BattlePlayerList), the one in front
/// (activeCharacter), its forward-run state and what the player may do (tag, sideways move).
/// </summary>
public class DDPartySystem : MonoBehaviour
{
	public static DDPartySystem system;

	public StatePC_Foward m_State_Foward = new StatePC_Foward();
	public bool tagEnable = true;
	public bool bFowardXMoveAvailable = true;

	private int m_iActiveIndex = 0;

	void Awake()
	{
		system = this;
	}

	/// <summary>The hero in front: the first of the battle heroes.</summary>
	public DDPlayerCharacter activeCharacter
	{
		get { return MonoSingleton<DDPlayer>.instance.m_BattlePlayerList[m_iActiveIndex]; }
	}

	/// <summary>Turns the party around.</summary>
	public void ChangeCharacterDirection(bool bRight)
	{
		transform.Rotate(0.0f, 180.0f, 0.0f);
		CLogger.Log("DDPartySystem::ChangeCharacterDirection - the party turns");
	}
}
