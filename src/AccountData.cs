using System.Collections.Generic;

/// <summary>
/// The player's account as the game's server keeps it (account.json, see README): its user id and summary (level,
/// cash, coin, leader), the other currencies and progress, the party, heroes, items, consumables, pets and cleared
/// stages, and the summaries of other accounts the server links to it, by their ids. A missing section is empty.
/// </summary>
public class AccountData : CAccountInfo
{
	public string userId;
	public int friendShip;
	public int ticket;
	public int storyLevel;
	public int boostItemID;
	public uint[] party = new uint[3];
	public List<CHR_INFO> heroes = new List<CHR_INFO>();
	public List<ItemData> items = new List<ItemData>();
	public Dictionary<int, int> consumables = new Dictionary<int, int>();
	public List<NPC_INFO> pets = new List<NPC_INFO>();
	public int pet;
	public List<StageClearData> stages = new List<StageClearData>();
	public Dictionary<string, CAccountInfo> accounts;
}
