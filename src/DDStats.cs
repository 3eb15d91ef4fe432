using System;
using System.Collections.Generic;

/// <summary>
/// A set of stats by their enum (DDSTAT_ of heroes, DDMONSTERSTAT_ of monsters, DDEQUIPSTAT_ of items); an unset
/// stat is 0.
/// </summary>
public class DDStats<T> where T : struct, Enum
{
	private Dictionary<T, int> m_Stats = new Dictionary<T, int>();

	public int GetStat(T eStat)
	{
		int iValue;
		m_Stats.TryGetValue(eStat, out iValue);
		return iValue;
	}

	public void SetStat(T eStat, int iValue)
	{
		m_Stats[eStat] = iValue;
	}

	public DDStats<T> Clone()
	{
		DDStats<T> stats = new DDStats<T>();
		stats.m_Stats = new Dictionary<T, int>(m_Stats);
		return stats;
	}
}
