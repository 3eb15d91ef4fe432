using UnityEngine;

/// <summary>
/// The battle scene's manager: the monsters' attack rate (percent), the cheat mode, whether the player's input is
/// taken, and the party.
/// </summary>
public class DDGameManager : MonoSingleton<DDGameManager>
{
	public int monsterAttackRate = 30;
	public bool m_bCheatMode = false;
	public bool m_bInput = true;

	public DDPartySystem m_Party
	{
		get { return DDPartySystem.system; }
	}

	/// <summary>A view mode's battle view starts.</summary>
	public void OnBattleViewStart()
	{
		CLogger.Log("DDGameManager::OnBattleViewStart - " + ViewModeManager.GetManager().GetCurrentViewMode());
	}
}
