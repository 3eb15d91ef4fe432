using System.Collections.Generic;

/// <summary>
/// The player's account as the game's server keeps it (account.json, see README): its user id and summary (level,
/// cash, coin, leader), and the summaries of other accounts the server links to it, by their ids.
/// </summary>
public class AccountData : CAccountInfo
{
	public string userId;
	public Dictionary<string, CAccountInfo> accounts;
}
