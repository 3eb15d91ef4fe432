/*
 * Serializable data holders for a finished stage, a boss fight and an account summary. They have
 * only public fields, so they can be copied by serializers such as BinaryFormatter, and
 * UIAccountInfo displays CAccountInfo.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CGameResult
{
	public byte boss_clear_rate;
	public string helper_id;
	public byte hunt_cnt;
	public CUSTOM_HUNT_INFO[] hunt_list;
	public string play_guid;
	public int reward_coin;
	public byte stage_clear_rate;
	public short stage_clear_time;
	public uint stage_id;
}
[System.Serializable]
public class CBossResult
{
	/// <summary>
	/// The boss id comes first and the play guid third, which does not follow the field order
	/// below, so callers must match this parameter list.
	/// </summary>
	public CBossResult(uint bossid,long _damage, string playguid,bool bClear,int iBossLevel, string strbossName)
	{
		play_guid = playguid;
		boss_id = bossid;
		damage = _damage;
		clear = bClear;
		bossLevel = iBossLevel;
		bossName =strbossName;
	}
	public uint boss_id;
	public long damage;
	public string play_guid;
	public bool clear;
	public int bossLevel;
	public string bossName;
}

[System.Serializable]
public class CAccountInfo
{
	public int level;
	public long coin;
	public long cash;
	public uint leader_id;
	public int leader_level;
}
