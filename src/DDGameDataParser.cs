/// <summary>
/// The game's data tables, parsed from the reference database once, by ForceAwake, before they are used.
/// </summary>
public class DDGameDataParser : Singleton<DDGameDataParser>
{
	private bool m_bAwake = false;

	public void ForceAwake()
	{
		if (m_bAwake)
			return;
		m_bAwake = true;
		CLogger.Log("DDGameDataParser::ForceAwake");
	}
}
