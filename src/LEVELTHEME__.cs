/// <summary>
/// The stage map themes (Stage_ThemeList.theme).
/// </summary>
public enum LEVELTHEME__
{
	Town = 0,
	Forest = 1,
	Catacomb = 2,
	Intro_Point = 3,
}
