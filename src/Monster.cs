using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A monster of the runner level: its reference data (m_MonsterInfo, from the stage's monsters or
/// Character_NpcList by m_iNpcID), HP and the hit it last took. PlaceObj puts it in the level for a view mode;
/// Hit applies an attack through _ProcessHit; ActiveMonsterList holds the placed, live ones.
/// </summary>
[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(Rigidbody))]
public class Monster : DDObject
{
	public static List<Monster> ActiveMonsterList = new List<Monster>();
	/// <summary>The battle is over (no monster starts anything new).</summary>
	public static bool m_bGameOver = false;

	public int m_iNpcID;
	public bool m_bBoss;
	[System.NonSerialized] public MonsterInfo m_MonsterInfo;
	[System.NonSerialized] public int m_iCurrentHp;
	[System.NonSerialized] public bool m_bDead;

	protected AttackData m_attData;
	protected VIEWMODE__ m_DeactiveMode;

	public bool Critical
	{
		get { return m_attData.bCritical; }
	}

	public virtual Vector3 floatingTextOffset
	{
		get { return Vector3.zero; }
	}

	public virtual void PlaceObj(Transform refTransform, Vector3 vOffset, VIEWMODE__ deactiveMode)
	{
		m_DeactiveMode = deactiveMode;
		m_MonsterInfo = Singleton<DDGameDataParser>.instance.GetStageMonsterInfo(m_iNpcID);
		m_iCurrentHp = m_MonsterInfo.stats.GetStat(DDMONSTERSTAT_.Hp);
		m_bDead = false;
		transform.position = (refTransform != null ? refTransform.position : Vector3.zero) + vOffset;
		gameObject.SetActive(true);
		if (!ActiveMonsterList.Contains(this))
			ActiveMonsterList.Add(this);
		if (deactiveMode == VIEWMODE__.SIDE_)
			ViewModeManager.GetManager().m_State_Side.AddSideModeMonster_List(this);
		CLogger.Log(string.Format("Monster::PlaceObj - {0} HP {1} in {2} view", m_MonsterInfo.name, m_iCurrentHp, deactiveMode));
	}

	public void Hit(AttackData attData)
	{
		if (m_bDead)
			return;
		m_attData = attData;
		_ProcessHit();
	}

	protected virtual void _ProcessHit()
	{
		m_iCurrentHp -= GetHitDamage();
	}

	public int GetHitDamage()
	{
		return m_attData.iDamage;
	}

	public bool IsHitMeleeAttack()
	{
		return m_attData.bMeleeAttack;
	}

	public bool IsDead()
	{
		return m_bDead;
	}

	public virtual Transform GetHitEffectPoint()
	{
		return transform;
	}

	/// <summary>Drops an item of the collect mission; the battle data has none.</summary>
	protected bool _CheckDropMissionCollectItem()
	{
		return false;
	}

	/// <summary>Drops an item of that type where the monster stands.</summary>
	public DDItem DropItem(GameManager.ItemType eItemType)
	{
		DDItem item = new GameObject("DDItem_" + eItemType).AddComponent<DDItem>();
		item.m_ItemType = eItemType;
		item.transform.position = transform.position;
		DDItem.activeItemList.Add(item);
		CLogger.Log(string.Format("Monster::DropItem - {0} drops {1}", name, eItemType));
		return item;
	}

	/// <summary>Takes the monster out of the level.</summary>
	public void ForceDeactive()
	{
		_OnDeactive();
		gameObject.SetActive(false);
	}

	protected virtual void _OnDeactive()
	{
		ActiveMonsterList.Remove(this);
	}

	protected virtual void Update()
	{
	}
}
