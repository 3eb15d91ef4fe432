/// <summary>
/// The result of the last stage played.
/// </summary>
public class GameResultData
{
	public bool gameClear;
}
