/// <summary>
/// The ogre boss; st_boss is the live one.
/// </summary>
public class Boss_Ogre : Monster
{
	public static Boss_Ogre st_boss;

	public FSM<Boss_Ogre, BOSSOGRESTATE_> m_FSM;

	void Awake()
	{
		st_boss = this;
		m_FSM = new FSM<Boss_Ogre, BOSSOGRESTATE_>(this);
	}
}
