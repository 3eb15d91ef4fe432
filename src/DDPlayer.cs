using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The local player, kept across scenes: the account loaded from the game's server and the friend list.
/// </summary>
public class DDPlayer : MonoSingleton<DDPlayer>
{
	static readonly JsonSerializerOptions st_JsonOptions = new JsonSerializerOptions { IncludeFields = true };

	public bool usingFacebook = false;
	public AccountData m_AccountData;
	public List<FriendData> m_FriendList = new List<FriendData>();

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	public void LoadData()
	{
		m_AccountData = JsonSerializer.Deserialize<AccountData>(GameServer.LoadAccount(), st_JsonOptions);
		CLogger.Log(string.Format("DDPlayer::LoadData - {0} Lv.{1} cash {2} coin {3} leader {4}", m_AccountData.userId, m_AccountData.level, m_AccountData.cash, m_AccountData.coin, m_AccountData.leader_id));
		LoadingController.LoadOK();
	}

	public void LoadFriendList()
	{
		m_FriendList = JsonSerializer.Deserialize<List<FriendData>>(GameServer.LoadFriends(), st_JsonOptions);
		CLogger.Log("DDPlayer::LoadFriendList - " + m_FriendList.Count + " friends");
		LoadingController.LoadOK();
	}

	/// <summary>
	/// The summary of the account with that id on the game's server: the account itself, or one it links to; null
	/// when there is none.
	/// </summary>
	public CAccountInfo GetAccountInfo(string guid)
	{
		AccountData account;
		try
		{
			account = JsonSerializer.Deserialize<AccountData>(GameServer.LoadAccount(), st_JsonOptions);
		}
		catch (FileNotFoundException)
		{
			return null;
		}
		if (account.userId == guid)
			return account;
		CAccountInfo info = null;
		if (account.accounts != null)
			account.accounts.TryGetValue(guid, out info);
		return info;
	}
}
