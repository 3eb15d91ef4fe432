/*
 * Fills a stage details popup. UpdateStageInfo leaves locked stages closed; otherwise it sets the
 * title, client, mission icon and text, target icons, clear time and gold reward, and plays an NPC
 * sound half a second later. While enabled, the popup moves UI_ScrollStage's shadow just below its
 * panel with Close as the click callback, and gives it back on disable.
 */
using UnityEngine;
using System.Text;


public class UI_StageInfo : MonoBehaviour {

	public UILabel m_StageTitleLabel;
	public UILabel m_StageDescLabel;
	public UILabel m_TimeLabel;
	public UILabel m_BestTimeLabel;
	public UILabel m_RewardLabel;
	public UIPanel m_Panel;
	public UILabel m_StageNameLabel;
	public UILabel m_ClientNickNameLabel;
	public UILabel m_ClientNameLabel;
	public UISprite m_ClientIconSpr;

	public UISprite m_MissionTypeSpr;
	public UISprite m_BossMarkSpr;
	/// <summary>
	/// Three slots. The boss branch of UpdateStageInfo uses one per entry of bossInfoList, so that
	/// list must not be longer.
	/// </summary>
	public UISprite[] m_TargetSpriteList = new UISprite[3];	// 최대 세마리까지
	public UILabel m_TargetLabel;
	public UILabel m_MissionActLabel;
	public UISprite m_GradeBorderSpr;

	public AudioClip m_NPCShowSnd;
	public UI_IngameItemShop m_ItemShop;

	void OnEnable() {
		// The shadow goes one depth below this panel, so it covers what lies behind while this
		// popup stays on top.
		MonoSingleton<UI_ScrollStage>.instance.UpdateShadow(Close, m_Panel.depth-1);
	}

	void OnDisable() {
		MonoSingleton<UI_ScrollStage>.instance.ReturnShadow();
	}

	public void UpdateStageInfo(StageData data, string strThemeName) {
		// 활성화가 안되 있으면 창을 열지 않는다!
		bool bActive = false;
		// A stage whose activeStory is above the player's story level leaves the popup closed.
		if(MonoSingleton<DDPlayer>.instance.m_PlayerInfo.storyLevel >= data.activeStory)
			bActive = true;
		
		// 활성화가 안되어 있으면 정보창을 열지 않는다!
		if(!bActive)
			return;
	 	
	 	gameObject.SetActive(true);

		// The displayed stage number subtracts 15 per difficulty level. Difficulty 1, stage 17 and
		// theme index 0 give the theme name followed by 1-2.
		int iDiffLevelValue = MonoSingleton<DDGame>.instance.m_Difficulty * 15;

		// 이름명 업데이트
		m_StageTitleLabel.text = GString.Append("{0} {1}-{2}", strThemeName, (int)data.theme + 1, data.stageNumber - iDiffLevelValue);
		m_StageNameLabel.text = data.name;
		m_StageDescLabel.text = data.description;

		m_ClientIconSpr.spriteName	= data.clientIcon;
		m_ClientNameLabel.text		= data.clientName;
		m_ClientNickNameLabel.text	= data.clientNickName;

		switch(data.missionType) {
		case DD_Stage_Mission_Type_.Wanted_: 		m_MissionTypeSpr.spriteName = "UI_Icon_Misson_Wanted"; break;
		case DD_Stage_Mission_Type_.Boss_: 			m_MissionTypeSpr.spriteName = "UI_Icon_Misson_Boss"; break;
		case DD_Stage_Mission_Type_.Collect_: 		m_MissionTypeSpr.spriteName = "UI_Icon_Misson_Collect"; break;
		case DD_Stage_Mission_Type_.Hunt_: 			m_MissionTypeSpr.spriteName = "UI_Icon_Misson_Hunting"; break;
		case DD_Stage_Mission_Type_.Resque_: 		m_MissionTypeSpr.spriteName = "UI_Icon_Misson_Resque"; break;
		}

		// 타겓 몹 스프라이트 업데이트

		for(int i = 0; i < m_TargetSpriteList.Length; i++)
			m_TargetSpriteList[i].gameObject.SetActive(false);
		m_BossMarkSpr.gameObject.SetActive(false);

		// Boss and None missions show one icon per boss info. Only a Boss mission puts the boss
		// mark over the last icon.
		if(data.missionType == DD_Stage_Mission_Type_.Boss_ || data.missionType == DD_Stage_Mission_Type_.None_){

			for(int i = 0; i < data.bossInfoList.Length; i++) {
				m_TargetSpriteList[i].gameObject.SetActive(true);
				
				m_TargetSpriteList[i].spriteName = data.bossInfoList[i].iconName;
				
				if(data.missionType == DD_Stage_Mission_Type_.Boss_ && i == data.bossInfoList.Length-1) {
					m_BossMarkSpr.transform.position = m_TargetSpriteList[i].transform.position;
					m_BossMarkSpr.gameObject.SetActive(true);
				}
			}
		}
		else {
			// 보스가 아닐때도 해당 몬스터 매핑 시킬수 있도록 표적을 등록해줘야 한다!
			m_BossMarkSpr.gameObject.SetActive(false);

			// 보스가 아니면 보스 정보를 안뿌려줘야한다!!!
			for(int i = 0; i < data.bossInfoList.Length; i++) {
				m_TargetSpriteList[i].gameObject.SetActive(false);
			}

			// Other missions show a single target icon, read from the stage's first Stage_ViewList
			// row.
			m_TargetSpriteList[0].gameObject.SetActive(true);

			SQLiteQuery q = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary(
				GString.Append("SELECT * FROM Stage_ViewList WHERE stage_id ={0}", data.stageID));
			q.Step();
			
			m_TargetSpriteList[0].spriteName = q.GetString(q.GetOrdinal("target_icon"));
			
			q.Close();
			

		}
		m_TargetLabel.text = data.targetDesc;
		switch(data.missionType) {
		case DD_Stage_Mission_Type_.Wanted_:
		// Wanted and Boss share the same action text.
		case DD_Stage_Mission_Type_.Boss_:			m_MissionActLabel.text = "通缉."; break;
		case DD_Stage_Mission_Type_.Collect_:		m_MissionActLabel.text = "收集"; break;
		case DD_Stage_Mission_Type_.Hunt_:			m_MissionActLabel.text = "猎杀."; break;
		case DD_Stage_Mission_Type_.Resque_:		m_MissionActLabel.text = "解救."; break;
		}
	

		// 클리어 시간 및 보상 업데이트
		int iTimeMin = 0;
		int iTimeSec = 0;
 		int iMissionTime = data.clearTime;
		// clearTime is in seconds, so 125 shows as 2:05, with the seconds padded to two digits.
		iTimeMin = iMissionTime / 60;
		iTimeSec = iMissionTime % 60;
		m_TimeLabel.text = GString.Append("{0}:{1:00}", iTimeMin, iTimeSec);
		m_RewardLabel.text = data.rewardGold.ToString();

		// NPC 대사 보여줄때 소리가 나오도록!!
		Invoke("PlayNPCShowSnd", 0.5f);	
	}

	public void PlayNPCShowSnd() {

		SoundListener.Play2D(m_NPCShowSnd);
	}

	public void Close() {
		gameObject.SetActive(false);
	}

	public void OpenFreePlayShop()
	{
		// Hides this popup before opening the in-game item shop.
		gameObject.SetActive(false);
		m_ItemShop.OpenIngameItemShop();
	}
}
