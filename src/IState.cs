/// <summary>
/// One state of an FSM: its flag (StateID) and what it does on entering (BeginState), each frame (State), each
/// fixed step (FixedState) and on leaving (EndState). m_Owner is the object the FSM runs.
/// </summary>
public abstract class IState<TOwner, TState>
{
	public TOwner m_Owner;

	public abstract TState StateID { get; }

	public virtual void BeginState()
	{
	}

	public virtual void State()
	{
	}

	public virtual void FixedState()
	{
	}

	public virtual void EndState()
	{
	}
}
