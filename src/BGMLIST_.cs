/// <summary>
/// The background music tracks; each is the clip Resources/Sound/BGM/&lt;name&gt;.
/// </summary>
public enum BGMLIST_
{
	TITLE_,
}
