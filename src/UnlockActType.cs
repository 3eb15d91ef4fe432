/// <summary>
/// What an unlock announcement tells of.
/// </summary>
public enum UnlockActType
{
	Character,
	Difficulty,
}
