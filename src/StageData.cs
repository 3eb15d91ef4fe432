/// <summary>
/// One stage (a Stage_StageList row): its theme and number, the story level that opens it, the texts and client
/// shown on its info panel, its mission and the monsters it targets, its time limit and reward.
/// </summary>
[System.Serializable]
public class StageData
{
	public int stageID;
	public LEVELTHEME__ theme;
	public int stageNumber;
	public int activeStory;
	public string name;
	public string description;
	public string clientIcon;
	public string clientName;
	public string clientNickName;
	public string targetDesc;
	public DD_Stage_Mission_Type_ missionType;
	public MonsterInfo[] bossInfoList;
	public int clearTime;
	public int rewardGold;
}
