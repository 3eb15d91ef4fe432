/// <summary>
/// One stage map theme (a Stage_ThemeList row): its name and the story level that opens it.
/// </summary>
public class LevelThemeData
{
	public LEVELTHEME__ theme;
	public string name;
	public int activeStory;
}
