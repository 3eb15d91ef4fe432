/*
 * Defines the forward, boss and side view states for ViewModeManager. On entry, each state turns
 * off the camera's Y-axis chase, re-aligns the chase node and tells DDGameManager that a battle
 * view started; on exit, it turns Y chase back on. The boss state also sends active bosses to
 * their clear states on exit. The side state keeps a list of monsters added during the view, uses
 * it for targeting, and deactivates them when the view ends.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class StateVMM_Foward : IState<ViewModeManager,VIEWMODE__>
{
	public override VIEWMODE__ StateID { get { return VIEWMODE__.FOWARD_; } }

	public override void BeginState()
	{
		CameraControll.GetCamControl().m_bYAxisChase = false;
		ChaseXZNode.GetChaseNode().RevisionNodePosition();
		MonoSingleton<DDGameManager>.instance.OnBattleViewStart();
	}
	
	public override void State()
	{
	}

	public override void EndState()
	{
		CameraControll.GetCamControl().m_bYAxisChase = true;
	}
}

[System.Serializable]
public class StateVMM_Boss : IState<ViewModeManager,VIEWMODE__>
{
	public override VIEWMODE__ StateID { get { return VIEWMODE__.BOSS_; } }
	
	public override void BeginState()
	{
		CameraControll.GetCamControl().m_bYAxisChase = false;
		ChaseXZNode.GetChaseNode().RevisionNodePosition();
		MonoSingleton<DDGameManager>.instance.OnBattleViewStart();
	}
	
	public override void State()
	{
	}
	public override void EndState()
	{
		CameraControll.GetCamControl().m_bYAxisChase = true;
		// Each boss that exists and is active is switched to its clear state.
		if (Boss_Ogre.st_boss != null && Boss_Ogre.st_boss.gameObject.activeSelf)
		{
			Boss_Ogre.st_boss.m_FSM.ChangeState(BOSSOGRESTATE_.CLEAR_);
		}

		if(Boss_Spector.st_Boss != null && Boss_Spector.st_Boss.gameObject.activeSelf)
		{//ゴースト の場合に発令
			Boss_Spector.st_Boss.FSM.ChangeState(BOSSSPECTORSTATE_.Clear);

		}
	}
}


[System.Serializable]
public class StateVMM_Side : IState<ViewModeManager,VIEWMODE__>
{
	public override VIEWMODE__ StateID { get { return VIEWMODE__.SIDE_; } }

	List<Monster> m_SideModeMonster_List = new List<Monster>();


	public Monster SearchAttckTarget()
	{
		// Skips inactive and dead monsters and returns null when none qualify. The starting value
		// 1e6 is compared with squared distances, so monsters more than 1000 units away are never
		// picked, and a tie keeps the earlier monster.
		float distance = 1000000f;
		Monster target = null;
		Vector3 p = DDPartySystem.system.transform.position;
		for (int i=0;i<m_SideModeMonster_List.Count;i++)
		{
			Monster mon = ( m_SideModeMonster_List[i] );
			
			if (!mon.gameObject.activeSelf)
			{
				continue;
			}
			
			if (mon.IsDead())
			{
				continue;
			}
			
			Vector3 d = p - mon.transform.position;
			
			float mag = d.sqrMagnitude;
			
			if (distance > mag)
			{
				target = mon;
				distance = mag;
			}
		}
		return target;
	}
	
	/**
	 * @brief    最初に攻撃する対象を探す  
	 */
	public Monster GetFirstAttackTarget()
	{
		Monster target = null;
		for (int i=0;i<m_SideModeMonster_List.Count;i++)
		{
			// Returns the first listed monster, or null when the list is empty, without checking
			// whether it is active or dead.
			return m_SideModeMonster_List[i];
		}
		return target;
	}
	
	/**
	 * @brief    サイドビューの際に追加する対象の整理       
	 * @param Monster mon :
	 */
	public void AddSideModeMonster_List(Monster mon)
	{
		m_SideModeMonster_List.Add( mon );
	}
	
	public bool DeathSpeed = false;
	
	public override void BeginState()
	{
		CameraControll.GetCamControl().m_bYAxisChase = false;
			// Subclass hook that runs after Y chase is disabled and before the chase node is
			// re-aligned.
			OnBeginState();
		ChaseXZNode.GetChaseNode().RevisionNodePosition();
		MonoSingleton<DDGameManager>.instance.OnBattleViewStart();
	}

    protected virtual void OnBeginState()
    {

    }

	public override void State()
	{
	}
	
	public override void EndState()
	{
		CameraControll.GetCamControl().m_bYAxisChase = true;

		// Every listed monster is force-deactivated; the whole list is then cleared.
		if (m_SideModeMonster_List.Count != 0)
		{
			for (int i=0;i<m_SideModeMonster_List.Count;i++)
			{
				m_SideModeMonster_List[i].ForceDeactive();
			}
			m_SideModeMonster_List.Clear();
		}
	}

	/// <summary>
	/// Empties the list without deactivating the monsters, unlike EndState.
	/// </summary>
	public void ClearSideMonsterList()
	{
		m_SideModeMonster_List.Clear();
	}
}
