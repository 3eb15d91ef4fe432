/// <summary>
/// A monster or boss (a Character_NpcList row): its name, level and stats; stats are originalStats x rate / 100
/// after ApplyStat.
/// </summary>
public class MonsterInfo
{
	public int id;
	public string name;
	public string iconName;
	public int level;
	public int rate = 100;
	public DDStats<DDMONSTERSTAT_> originalStats = new DDStats<DDMONSTERSTAT_>();
	public DDStats<DDMONSTERSTAT_> stats = new DDStats<DDMONSTERSTAT_>();

	public void ApplyStat()
	{
		stats = new DDStats<DDMONSTERSTAT_>();
		stats.SetStat(DDMONSTERSTAT_.Hp, originalStats.GetStat(DDMONSTERSTAT_.Hp) * rate / 100);
		stats.SetStat(DDMONSTERSTAT_.Attack, originalStats.GetStat(DDMONSTERSTAT_.Attack) * rate / 100);
	}

	/// <summary>A copy with its own stats.</summary>
	public MonsterInfo Clone()
	{
		MonsterInfo info = (MonsterInfo)MemberwiseClone();
		info.originalStats = originalStats.Clone();
		info.stats = stats.Clone();
		return info;
	}
}
