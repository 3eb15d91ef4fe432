/// <summary>
/// One cleared stage of the account (account.json "stages"): its Stage_StageList id, stars and score.
/// </summary>
public class StageClearData
{
	public int id;
	public int stars;
	public int score;
}
