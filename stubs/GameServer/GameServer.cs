// Stand-in for the game's server (not rebuilt): keeps the player's account as the JSON file account.json in its folder
// and answers connect, its version, guest login, load account, save account, the friend list, the weekly boss
// (this week's boss, last week's record, claiming its reward), the mail and a friend's hero. It holds no game rules.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

public static class GameServer
{
	const string FolderVariable = "GAME_SERVER_PATH";
	const string AccountFileName = "account.json";
	const string UserIdField = "userId";

	static readonly object s_Lock = new object();

	// The server's folder: the environment variable GAME_SERVER_PATH, default "server" under the working folder.
	public static string Folder
	{
		get
		{
			string folder = Environment.GetEnvironmentVariable(FolderVariable);
			if (string.IsNullOrEmpty(folder))
			{
				folder = "server";
			}
			return Path.GetFullPath(folder);
		}
	}

	// The server's version, "major.minor.build.revision".
	public const string Version = "1.0.3.0";

	// The server answers when its folder is there.
	public static bool Connect()
	{
		return Directory.Exists(Folder);
	}

	static string AccountPath
	{
		get { return Path.Combine(Folder, AccountFileName); }
	}

	// Returns the account's user id ("userId" in account.json). With no account file, an empty account
	// whose user id is guestId is created; an account without a user id is given guestId.
	public static string GuestLogin(string guestId)
	{
		if (string.IsNullOrEmpty(guestId))
		{
			throw new ArgumentException("guest id is empty", "guestId");
		}
		lock (s_Lock)
		{
			string path = AccountPath;
			JsonObject account = File.Exists(path) ? ParseAccount(File.ReadAllText(path)) : new JsonObject();
			JsonNode userId = account[UserIdField];
			if (userId != null)
			{
				return userId.GetValueKind() == JsonValueKind.String ? userId.GetValue<string>() : userId.ToJsonString();
			}
			account[UserIdField] = guestId;
			Write(path, account.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
			return guestId;
		}
	}

	// The account as JSON text; there is none before the first guest login.
	public static string LoadAccount()
	{
		lock (s_Lock)
		{
			string path = AccountPath;
			if (!File.Exists(path))
			{
				throw new FileNotFoundException("no account on the server: log in first", path);
			}
			return File.ReadAllText(path);
		}
	}

	// The account's friend list ("friends" in account.json) as a JSON array; "[]" when it has none.
	public static string LoadFriends()
	{
		JsonNode friends = ParseAccount(LoadAccount())["friends"];
		return friends != null ? friends.ToJsonString() : "[]";
	}

	// The weekly boss ("boss" in account.json) as a JSON object: "thisWeek" {bossId, level, hp, endUtc} and
	// "lastWeek" {bossId, level, damage, rank, award}; "{}" when it has none.
	public static string GetBossMode()
	{
		JsonNode boss = ParseAccount(LoadAccount())["boss"];
		return boss != null ? boss.ToJsonString() : "{}";
	}

	// The account's mail ("mail" in account.json) as a JSON array of {index, itemId, count}; "[]" when it has none.
	public static string GetMail()
	{
		JsonNode mail = ParseAccount(LoadAccount())["mail"];
		return mail != null ? mail.ToJsonString() : "[]";
	}

	// The friend's hero (an entry of that friend's "heroes" in account.json's "friends": {id, level, items [{id,
	// level}]}) as a JSON object; null when the friend or the hero is not there.
	public static string GetFriendHero(string userId, uint heroId)
	{
		foreach (JsonNode friend in ParseAccount(LoadAccount())["friends"]?.AsArray() ?? new JsonArray())
			if ((string)friend["userId"] == userId)
				foreach (JsonNode hero in friend["heroes"]?.AsArray() ?? new JsonArray())
					if ((uint)hero["id"] == heroId)
						return hero.ToJsonString();
		return null;
	}

	// Claims last week's boss reward: clears "award" of boss.lastWeek and gives back that record as JSON; null when
	// there was no reward to claim.
	public static string ClaimBossReward()
	{
		lock (s_Lock)
		{
			JsonObject account = ParseAccount(LoadAccount());
			JsonNode last = account["boss"]?["lastWeek"];
			if (last == null || last["award"]?.GetValue<bool>() != true)
			{
				return null;
			}
			last["award"] = false;
			Write(AccountPath, account.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
			return last.ToJsonString();
		}
	}

	// Replaces the account with json, which must be a JSON object.
	public static void SaveAccount(string json)
	{
		ParseAccount(json);
		lock (s_Lock)
		{
			Write(AccountPath, json);
		}
	}

	static JsonObject ParseAccount(string json)
	{
		JsonObject account = JsonNode.Parse(json) as JsonObject;
		if (account == null)
		{
			throw new FormatException("an account must be a JSON object");
		}
		return account;
	}

	// Written to a side file first, so a reader never sees half an account.
	static void Write(string path, string json)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		string temp = path + ".tmp";
		File.WriteAllText(temp, json);
		File.Move(temp, path, true);
	}
}
