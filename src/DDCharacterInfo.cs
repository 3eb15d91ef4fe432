/// <summary>
/// A hero's reference data (a Character_ChrList row).
/// </summary>
public class DDCharacterInfo
{
	public string name;
	public string alias;
	public string iconPath;
	public int grade;
	public DDCHARACTERCLASS_ charClass;
	public int weaponSkillNumber;
	public DDStats<DDSTAT_> originalStats = new DDStats<DDSTAT_>();

	/// <summary>The stats at the hero's level: the same object as originalStats (stats do not grow with level).</summary>
	public DDStats<DDSTAT_> originalLevelStats
	{
		get { return originalStats; }
	}

	/// <summary>A copy with its own stats.</summary>
	public DDCharacterInfo Clone()
	{
		DDCharacterInfo info = (DDCharacterInfo)MemberwiseClone();
		info.originalStats = originalStats.Clone();
		return info;
	}
}
