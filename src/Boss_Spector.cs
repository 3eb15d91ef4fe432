/// <summary>
/// The spector (ghost) boss; st_Boss is the live one.
/// </summary>
public class Boss_Spector : Monster
{
	public static Boss_Spector st_Boss;

	private FSM<Boss_Spector, BOSSSPECTORSTATE_> m_FSM;

	public FSM<Boss_Spector, BOSSSPECTORSTATE_> FSM
	{
		get { return m_FSM; }
	}

	void Awake()
	{
		st_Boss = this;
		m_FSM = new FSM<Boss_Spector, BOSSSPECTORSTATE_>(this);
	}
}
