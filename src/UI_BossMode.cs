/*
 * Drives the boss mode lobby screen. It reads character and per-boss reward tables from the
 * reference database once, asks the game server for this week's and last week's boss, and fills
 * labels, a countdown, reward buttons and the claim button from the answer. UpdateBossMode is the
 * entry point: it runs LoadData and then _BeginGetNowBossModeData, which sets m_NowBossInfo,
 * m_LastBossInfo, m_Tick and m_bAward for the later methods to read. Reward lookups go through
 * m_BossReward_Dic keyed by boss id, so any boss the server names must be a RaidBoss row in
 * Character_NpcList. Panels are switched by SetUIWindow, and last week's reward is claimed through
 * GetLastWeekReward, which hands the reward id to the popup.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System;

public class UI_BossMode : MonoSingleton<UI_BossMode> {

	/// <summary>
	/// Fixed stage name. strBossDesc below is rebuilt from the current boss each time
	/// UpdateThisWeekBossInfo runs.
	/// </summary>
	static public string strBossStage = "Boss 模式";

	private DBConnection m_ReferenceDB;

	// 리소스 준비
	private bool m_bLoadedData = false;
	/// <summary>
	/// Pools for the more-reward rows and for rank entries, created at the end of LoadData.
	/// </summary>
	private IObjectPool m_MoreRewardObjectPool;
	private IObjectPool m_RankButtonObjectPool;

	// 보스 정보
	public UILabel m_LeftTimeLabel;
	public UILabel m_BossNameLabel;
	public UILabel m_BossLevelLabel;
	public UISprite m_BossIconSprite;
	public UIProgressBar m_ProgressBar;
	public UILabel m_BossHPLabel;
	static public string strBossDesc;

	/// <summary>
	/// Both maps are keyed by the item_id from Character_ChrList and are filled once by LoadData.
	/// Looking up an id that was never loaded throws.
	/// </summary>
	private Dictionary<int, string> m_CharacterIconName_Dic = new Dictionary<int, string>();
	private Dictionary<int, DDCHARACTERCLASS_> m_CharacterClass_Dic = new Dictionary<int, DDCHARACTERCLASS_>();

	// 보상정보
	private Dictionary<int, BMReward_Boss> m_BossReward_Dic = new Dictionary<int, BMReward_Boss>();

	// 보상 버튼
	public Button_BMReward m_ThisWeekKillRewardButton;
	public Button_BMReward[] m_ThisWeekRewardButton;
	public Button_BMRecord m_ThisWeekRecordButton;
	public Button_BMRecord m_LastWeekRecordButton;
	public UIButton m_GetRewardButton;
	public UIButton m_LastWeekRankButton;

	public Transform m_MoreRewardPivot;
	/// <summary>
	/// Rows spawned by UpdateMoreReward, kept so the next call can deactivate them before spawning
	/// new ones.
	/// </summary>
	private List<Button_BMReward> m_RewardButton_List = new List<Button_BMReward>();
	
	// 랭크 버튼
	private List<Button_BMRecord> m_ThisWeekPlayerRankButton_List = new List<Button_BMRecord>();
	private List<Button_BMRecord> m_LastWeekPlayerRankButton_List = new List<Button_BMRecord>();
	private List<Button_BMRecord> m_ThisWeekFriendRankButton_List = new List<Button_BMRecord>();

	public Transform m_ThisWeekPlayerRankGrid;	// Prefab/UI/Lobby/Button_BMPlayerRank
	public UIButton m_ToFriendRankButton;
	public UILabel m_ToFriendBtnLabel;

	// 지난주 정보 표시
	public UISprite m_LastWeekBossIconSpr;
	public UILabel m_LastWeekBossNameLabel;
	public Transform m_LastWeekPlayerRankGrid;
	public Transform m_ThisWeekFriendRankGrid;

	public UILabel m_LastWeekRankLabel;
	public UILabel m_GetRewardLabel;
	public UILabel m_FriendRankLabel;
	public GameObject[] m_UIPivot_Arr;

	
	// Record Informaton
	private MonsterInfo m_NowBossInfo;
	private MonsterInfo m_LastBossInfo;
	
	/// <summary>
	/// Whether last week's reward can still be claimed. It is set from the server's award flag and
	/// cleared by GetLastWeekReward.
	/// </summary>
	private bool m_bAward;
	/// <summary>
	/// UTC ticks of this week's end, taken from the server. UpdateLeftTime recomputes the countdown
	/// from this value.
	/// </summary>
	private long m_Tick;

	public UIButton m_FriendButton;

	// Reward Popup UI When end week
	public UI_BossModeReward m_LastWeekRewardPopupPivot;

	public UI_BossModeGameResult m_GameClearResultUI;
	public UI_BossModeGameResult m_GameFailResultUI;

	public int GetBossMaxHP() {
		return m_NowBossInfo.stats.GetStat(DDMONSTERSTAT_.Hp);
	}

	public void Close() {
		gameObject.SetActive(false);	
	}

	/// <summary>
	/// Ranks are 1-based and are clamped to the reward table length before indexing. With 5 ranked
	/// rewards, rank 2 reads entry 1, and rank 9 is clamped to 5 and reads entry 4, the last.
	/// </summary>
	public string GetRankTrophySpriteName(int iBossID, int iRank) {
		if(iRank >= m_BossReward_Dic[iBossID].rewardArr.Length)
			iRank = m_BossReward_Dic[iBossID].rewardArr.Length;

		return m_BossReward_Dic[iBossID].rewardArr[iRank - 1].rankIconName;
	}

	public string GetCharacterIconName(int iCharacterID) {
		return m_CharacterIconName_Dic[iCharacterID];
	}

	public DDCHARACTERCLASS_ GetCharacterClass(int iCharacterID) {
		return m_CharacterClass_Dic[iCharacterID];
	}

	/// <summary>
	/// Runs at most once per instance because the flag is set before any query, so both Awake and
	/// UpdateBossMode can call it. Dictionary.Add throws if Character_ChrList holds the same
	/// item_id twice.
	/// </summary>
	private void LoadData() {
		if(m_bLoadedData)
			return ;

		m_bLoadedData = true;

		m_ReferenceDB = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference);
		SQLiteQuery pQ = m_ReferenceDB.GetQuary("SELECT * FROM Character_ChrList");
		while(pQ.Step()) {
			// Columns are looked up by name on every row, so their order in the table does not
			// matter.
			int iID = pQ.GetInt32(pQ.GetOrdinal("item_id"));
			string strIconName = pQ.GetString(pQ.GetOrdinal("icon_sprite_name"));
			m_CharacterIconName_Dic.Add(iID, strIconName);
			DDCHARACTERCLASS_ eClass = DDGameDataParser.GetClass(pQ.GetString(pQ.GetOrdinal("class")));
			m_CharacterClass_Dic.Add(iID, eClass);
		}

		pQ.Close();
		// Boss ids are collected and the query is closed before AddBossRewardData opens its own
		// query for each boss.
		List<int> boss_id_list = new List<int>();

		// Only NPCs typed RaidBoss get reward data, and the reward lookups elsewhere need the boss
		// id to be among them.
		pQ = m_ReferenceDB.GetQuary("SELECT item_id FROM Character_NpcList WHERE type='RaidBoss'");
		while(pQ.Step()) {
			boss_id_list.Add(pQ.GetInt32(0));
		}
		pQ.Close();

		for(int i = 0; i < boss_id_list.Count; i++) {
			AddBossRewardData(boss_id_list[i] );
		}

		m_MoreRewardObjectPool = ObjectSpawner.CreateObjectPool<Button_BMReward>("Prefabs/UI/Lobby/Button_BMReward", 10, "Button_BMReward");
		m_RankButtonObjectPool = ObjectSpawner.CreateObjectPool<Button_BMRecord>("Prefabs/UI/Lobby/Button_BMPlayerRank", 50, "Button_BMPlayerRank");
	}

	/// <summary>
	/// Builds one BMReward_Boss from all BossMode_BossReward rows of the boss. A row typed Kill
	/// becomes killReward, and a later Kill row replaces an earlier one. Every other row, including
	/// unknown types mapped to Max, goes into rewardArr in the order the query returns them. A boss
	/// with no rows still gets an entry, with an empty rewardArr and no kill reward.
	/// </summary>
	private void AddBossRewardData(int iBossID) {

		BMReward_Boss reward_boss = new BMReward_Boss();
		
		SQLiteQuery pQ = m_ReferenceDB.GetQuary(GString.Append("SELECT * FROM BossMode_BossReward WHERE boss_id={0}", 			
		                                                 iBossID));
		
		reward_boss.bossID = iBossID;

		// find next reward field
		List<BossMode_RewardData> reward_data_List = new List<BossMode_RewardData>();
		
		while(pQ.Step()) {
			BossMode_RewardData reward_data = new BossMode_RewardData();
			
			// boss_id, reward_index, reward_type
			reward_data.bossID 		= iBossID;
			
			reward_data.index		= pQ.GetInt32(pQ.GetOrdinal("rank_index"));
			reward_data.rewardType 	= GetBossRewardType(pQ.GetString(pQ.GetOrdinal("reward_type")));
			
			// rank_type, rank_grade, rank_icon_name, list_name
			reward_data.rankCheckType = GetRewardCheckType(pQ.GetString(pQ.GetOrdinal("rank_type")));

			reward_data.rankCheckValue = pQ.GetInt32(pQ.GetOrdinal("rank_grade"));

			reward_data.rankIconName = pQ.GetString(pQ.GetOrdinal("rank_icon_name"));
			
			reward_data.rankTitleName 	= pQ.GetString(pQ.GetOrdinal("list_name"));
				
			// reward_id, reward_cnt
			
			reward_data.rewardID 	= pQ.GetInt32(pQ.GetOrdinal("reward_id"));
			reward_data.rewardValue 	= pQ.GetInt32(pQ.GetOrdinal("reward_cnt"));
			
			// reward_real_name, reward_icon
			
			reward_data.rewardName 		= pQ.GetString(pQ.GetOrdinal("reward_real_name"));
			reward_data.rewardIconName 	= pQ.GetString(pQ.GetOrdinal("reward_icon_name"));
			
			if(reward_data.rewardType == BossRewardType.Kill)
				reward_boss.killReward = reward_data;
			else
				reward_data_List.Add(reward_data);
		}
		
		reward_boss.rewardArr = reward_data_List.ToArray();
		
		m_BossReward_Dic.Add(iBossID, reward_boss);
		
		pQ.Close();
	}
	
	/// <summary>
	/// Only Grade and Percent are recognised. Any other text, empty included, maps to Max instead
	/// of failing.
	/// </summary>
	private BossReward_RankCheckType GetRewardCheckType(string strCheckType) {
		switch(strCheckType) {
		case "Grade" : return BossReward_RankCheckType.Grade;
		case "Percent" : return BossReward_RankCheckType.Percent;
		default : return BossReward_RankCheckType.Max;
		}
	}
	
	/// <summary>
	/// Only Kill and Ranking are recognised. Anything else yields Max, which AddBossRewardData
	/// files with the ranked rows.
	/// </summary>
	private BossRewardType GetBossRewardType(string strRewardType) {
		switch(strRewardType) {
		case "Kill" : return BossRewardType.Kill;
		case "Ranking" : return BossRewardType.Ranking;
		default : return BossRewardType.Max;
		}
	}	
	
	/// <summary>
	/// Scales the parsed monster by level: rate becomes 100 + 20 × level, and after ApplyStat the
	/// HP is overwritten with the original HP times the level. At level 3, a boss with base HP 1000
	/// gets rate 160 and HP 3000. The HP line must come after ApplyStat so its value is the one
	/// kept.
	/// </summary>
	public MonsterInfo GetBossData(int iBossID, int iBossLevel) {
		MonsterInfo mon = Singleton<DDGameDataParser>.instance.GetMonsterInfo(iBossID);
		
		mon.level = iBossLevel;
		mon.rate = 100 + 20 * mon.level;
		
		mon.ApplyStat();
		mon.stats.SetStat(DDMONSTERSTAT_.Hp, mon.originalStats.GetStat(DDMONSTERSTAT_.Hp) * mon.level);
		
		return mon;
	}
	
	/// <summary>
	/// Loads the tables on creation, so the icon, class and reward lookups work before
	/// UpdateBossMode is called.
	/// </summary>
	protected override void Awake() {
		base.Awake();
		this.LoadData();
	}
	
	/// <summary>
	/// Shows the network wait image, registers this component as the singleton instance, loads data
	/// if needed, then refreshes from the server. _BeginGetNowBossModeData hides the wait image
	/// again.
	/// </summary>
	public void UpdateBossMode() {
		MonoSingleton<MessageBoxController>.instance.SetNetworkWaitImage(true);
		MonoSingleton<UI_BossMode>.instance = this;

		this.LoadData();
		CLogger.Log("UI_BossMode::UpdateBossMode) OpenBossModeUI");
		_UpdateBossMode();
	}
	
	private void _UpdateBossMode() {
		_BeginGetNowBossModeData();
	}

	private void _BeginGetThisWeekPlayerList()
	{		
		CLogger.Log("UI_BossMode::_BeginGetThisWeekPlayerList()");
	}

	private void _BeginGetLastWeekPlayerList() {
		CLogger.Log("UI_BossMode::_BeginGetLastWeekPlayerList()");
	}

	private void _BeginGetNowBossModeData() {
		CLogger.Log("UI_BossMode::_BeginGetNowBossModeData()");
		// The server's answer: this week's boss (id, level, HP now, week end) and last week's record.
		System.Text.Json.Nodes.JsonNode boss = System.Text.Json.Nodes.JsonNode.Parse(GameServer.GetBossMode());
		// Either week may be absent. A missing thisWeek leaves the current-week labels, rewards
		// and m_NowBossInfo as they were.
		System.Text.Json.Nodes.JsonNode now = boss["thisWeek"];
		System.Text.Json.Nodes.JsonNode last = boss["lastWeek"];
		if(now != null) {
			m_NowBossInfo = GetBossData((int)now["bossId"], (int)now["level"]);
			// The end time is parsed and adjusted to UTC so it can be compared with
			// DateTime.UtcNow. The remaining time is end minus now, which turns negative once the
			// week is over.
			m_Tick = DateTime.Parse((string)now["endUtc"], null, System.Globalization.DateTimeStyles.AdjustToUniversal).Ticks;
			UpdateThisWeekBossInfo(m_NowBossInfo, new System.DateTime(m_Tick, DateTimeKind.Utc) - System.DateTime.UtcNow, (int)now["hp"]);
			UpdateThisWeekBossReward(m_NowBossInfo.id);
			UpdateMoreReward();
		}
		if(last != null) {
			m_LastBossInfo = GetBossData((int)last["bossId"], (int)last["level"]);
			// Only a literal true counts as an award; a missing or null award field gives false.
			m_bAward = (bool?)last["award"] == true;
		}
		// Called even without lastWeek data, so the record and buttons fall back to their empty,
		// disabled state.
		UpdateLastWeekBossRecord(last != null);
		MonoSingleton<MessageBoxController>.instance.SetNetworkWaitImage(false);
	}

	// 시간 인식 변환 system
	/// <summary>
	/// Converts the given TimeSpan to a human readable left time text.
	/// </summary>
	private string GetHumanReadAbleLeftTime(System.TimeSpan value) {
		// Picks the two largest units that apply: under a minute shows seconds only, under an hour
		// shows minutes and seconds, under a day shows hours and minutes, otherwise days and
		// hours. A span of 1 day 5 hours 30 minutes gives 1 day and 5 hours. A negative span
		// yields negative numbers.
		string result;
		
		if (value.TotalMinutes < 1) {
			result = (value.Seconds) + 
				" 秒";
		} else if (value.TotalHours < 1) {
			result = (value.Minutes) + 
				" 分钟, " + 
					(value.Seconds) + 
					" 秒";
		} else if (value.TotalDays < 1) {
			result = (value.Hours) + 
				" 小时, " + 
					(value.Minutes) + 
					" 分钟";
		} else {
			result = (value.Days) + 
				" 天, " + 
					(value.Hours) + 
					" 小时";
		}
		
		if (result.StartsWith("1 秒") || result.EndsWith(" 1 秒")) {
			result = result.Replace("1 秒", "1 秒");
		}
		if (result.StartsWith("1 分钟") || result.EndsWith(" 1 分钟")) {
			result = result.Replace("1 分钟", "1 分钟");
		}
		if (result.StartsWith("1 小时") || result.EndsWith(" 1 小时")) {
			result = result.Replace("1 小时", "1 小时");
		}
		if (result.StartsWith("1 天")) {
			result = result.Replace("1 天", "1 天");
		}

		result += " 剩余.";
		return result;
	}
	
	// Update UI
	public void UpdateThisWeekBossInfo(MonsterInfo mon, System.TimeSpan leftTime, int iNowBossHP) {

		// set leftsTime 
		m_LeftTimeLabel.text = GetHumanReadAbleLeftTime(leftTime);

		// set boss info
		m_BossNameLabel.text = mon.name;
		// The level label is the level followed by an exclamation mark, for example 5!.
		m_BossLevelLabel.text = GString.Append("{0}!", mon.level);
		m_BossIconSprite.spriteName = mon.iconName;

		// strBossDesc is static, so it keeps the last boss shown here. The [90EE90]…[-] pair is
		// label colour markup around the name.
		UI_BossMode.strBossDesc = string.Format(
			"本周愿望\n失败的...\n[90EE90]{0}[-] Lv.{1}!", mon.name, mon.level);

		m_BossHPLabel.text = GString.Append("{0}/{1}", iNowBossHP, mon.stats.GetStat(DDMONSTERSTAT_.Hp));
		// HP fraction for the bar: 500 now out of a 2000 maximum gives 0.25. The maximum is
		// GetBossData's level-scaled HP.
		float fProgress = (float)iNowBossHP / (float)mon.stats.GetStat(DDMONSTERSTAT_.Hp);
		m_ProgressBar.value = fProgress;

		// The same maximum HP is handed to DDGame.
		MonoSingleton<DDGame>.instance.m_iShowBossMaxHP = mon.stats.GetStat(DDMONSTERSTAT_.Hp);

		// Once the week has ended, the countdown coroutine is not started.
		if(leftTime.TotalSeconds < 0.0f) {
			return;
		}

		StartCoroutine(UpdateLeftTime());
	}
	
	/// <summary>
	/// Waits one second, then rewrites the label once from m_Tick and the current UTC time.
	/// </summary>
	IEnumerator UpdateLeftTime() {
		yield return new WaitForSeconds(1.0f);
		
		System.TimeSpan leftTime = new System.DateTime(m_Tick, DateTimeKind.Utc) - System.DateTime.UtcNow;
		m_LeftTimeLabel.text = GetHumanReadAbleLeftTime(leftTime);
	}

	/// <summary>
	/// Fills the kill button and the fixed ranked buttons. Button i shows rewardArr[i], so
	/// rewardArr needs at least as many entries as m_ThisWeekRewardButton.
	/// </summary>
	public void UpdateThisWeekBossReward(int iBossID) {
		BMReward_Boss reward_boss = m_BossReward_Dic[iBossID];
		
		m_ThisWeekKillRewardButton.UpdateButton(reward_boss.killReward);
		for(int i = 0; i < m_ThisWeekRewardButton.Length; i++) {
			m_ThisWeekRewardButton[i].UpdateButton(reward_boss.rewardArr[i]);
		}
	}
	
	public void UpdateThisWeekBossRecord(bool bPlayed = true) {
	}

	/// <summary>
	/// Rebuilds the more-reward list for the current boss. Previous rows are deactivated and
	/// forgotten, then one pooled row per ranked reward is spawned under m_MoreRewardPivot at y =
	/// 0, -100, -200 and so on. The UIGrid then lays them out and the scroll view returns to its
	/// start. m_NowBossInfo must already be set.
	/// </summary>
	public void UpdateMoreReward() {
		for(int i = 0; i < m_RewardButton_List.Count; i++) {
			m_RewardButton_List[i].OnDeactive();
		}

		m_RewardButton_List.Clear();

		BMReward_Boss reward = m_BossReward_Dic[m_NowBossInfo.id];
		BossMode_RewardData[] rewardArr = reward.rewardArr;

		// Create New Reward Button
		Vector3 vPos = Vector3.zero;
		for(int i = 0; i < rewardArr.Length; i ++) {
			Button_BMReward reward_button = m_MoreRewardObjectPool.SpawnObject2D<Button_BMReward>(m_MoreRewardPivot, vPos);
			vPos.y -= 100;
			reward_button.UpdateButton(rewardArr[i]);
			m_RewardButton_List.Add(reward_button);
		}

		m_MoreRewardPivot.GetComponent<UIGrid>().Reposition();

		UIScrollView scrollView = m_MoreRewardPivot.parent.GetComponent<UIScrollView>();
		scrollView.ResetPosition();

	}

	private void _ControlFBRankButtonColor() {
	}

	public void UpdateThisWeekBossRanking() {
		
	}
	
	public void UpdateLastWeekBossRanking() {
	}

	public void UpdateThisWeekFriendRanking() {
	}

	/// <summary>
	/// With no record, the record button is emptied and the last-week rank button and label are
	/// greyed out. The claim button is enabled only when a record exists and m_bAward is set;
	/// otherwise its button, sprite and label take the disabled colour.
	/// </summary>
	public void UpdateLastWeekBossRecord(bool bPlayed = true) {
		
		if(bPlayed) {
		}
		else {
			m_LastWeekRecordButton.UpdateEmptyButton();
			m_LastWeekRankButton.isEnabled = false;
			m_LastWeekRankButton.GetComponent<UISprite>().color = m_LastWeekRankButton.disabledColor;
			m_LastWeekRankLabel.color = m_LastWeekRankButton.disabledColor;
		}
		
		if(bPlayed && m_bAward) {
			
			m_GetRewardLabel.color = m_GetRewardButton.defaultColor;
			m_GetRewardButton.isEnabled = true;
			m_GetRewardButton.GetComponent<UISprite>().color = m_GetRewardButton.defaultColor;
		}
		else {
			m_GetRewardLabel.color = m_GetRewardButton.disabledColor;
			m_GetRewardButton.isEnabled = false;
			m_GetRewardButton.GetComponent<UISprite>().color = m_GetRewardButton.disabledColor;
		}
	}

	/// <summary>
	/// Activates only the pivot whose index equals the enum value and hides the rest, so the order
	/// of m_UIPivot_Arr must follow BossModeUIType.
	/// </summary>
	public void SetUIWindow(BossModeUIType type) {
		for(int i = 0; i < m_UIPivot_Arr.Length; i++) {
			m_UIPivot_Arr[i].SetActive(i == (int)type);
		}
	}

	public MonsterInfo GetLastBossInfo() {
		return this.m_LastBossInfo;
	}
	
	/// <summary>
	/// Claims last week's reward on the server; the account gets the ranked reward of last week's rank (taken by
	/// position in the table, as the trophy is).
	/// </summary>
	private void ApplyLastWeekBossRecord() {
		// A null answer means nothing is granted, and the popup's reward code is left as it was.
		string strClaimed = GameServer.ClaimBossReward();
		if(strClaimed == null)
			return;
		System.Text.Json.Nodes.JsonNode last = System.Text.Json.Nodes.JsonNode.Parse(strClaimed);
		BossMode_RewardData[] rewardArr = m_BossReward_Dic[(int)last["bossId"]].rewardArr;
		// Same clamp as GetRankTrophySpriteName: rank 12 against 5 ranked rewards gives index 4,
		// the last entry.
		BossMode_RewardData reward = rewardArr[Math.Min((int)last["rank"], rewardArr.Length) - 1];
		// The item is added and the player data saved before the popup learns the reward id.
		MonoSingleton<DDPlayer>.instance.AddItem(reward.rewardID, reward.rewardValue);
		MonoSingleton<DDPlayer>.instance.SaveData();
		m_LastWeekRewardPopupPivot.rewardCode = reward.rewardID;
	}

	public void ApplyFacebookButton() {
	}

	public void OpenMoreRewardWindow() {
		SetUIWindow(BossModeUIType.MoreReward);
	}
	
	public void OpenMainWindow() {
		SetUIWindow(BossModeUIType.Main);
	}
	
	public void OpenThisWeekRank() {
		SetUIWindow(BossModeUIType.ThisWeekRank);
		
		_ControlFBRankButtonColor();
	}
	
	public void OpenLastWeekRank() {
		SetUIWindow(BossModeUIType.LastWeekRank);
	}
	
	public void OpenThisWeekFriendRank() {
		SetUIWindow(BossModeUIType.ThisWeekFriendRank);
		
		_ControlFBRankButtonColor();
	}
	
	/// <summary>
	/// m_bAward is cleared before the claim, and the popup opens whatever the claim returned.
	/// </summary>
	public void GetLastWeekReward() {
		m_bAward = false;
		ApplyLastWeekBossRecord();
		m_LastWeekRewardPopupPivot.PopupWindow();
	}

	/// <summary>
	/// Clears DDGame's pending-result flag, then shows the clear or fail panel with the kill reward
	/// of the boss named in the result data. That boss id must be in m_BossReward_Dic.
	/// </summary>
	public void UpdateBossModeResult() {
		
		MonoSingleton<DDGame>.instance.m_bBossModeUIResult = false;
		BossMode_RewardData killReward = m_BossReward_Dic[
			(int)MonoSingleton<DDGame>.instance.m_BossModeResultData.bossID].killReward;

		if (MonoSingleton<DDGame>.instance.m_BossModeResultData.gameClear) {
			m_GameClearResultUI.UpdateGameResult(MonoSingleton<DDGame>.instance.m_BossModeResultData, killReward);
		} else {
			m_GameFailResultUI.UpdateGameResult(MonoSingleton<DDGame>.instance.m_BossModeResultData, killReward);
		}
	}
}
