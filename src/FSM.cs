using System.Collections.Generic;

/// <summary>
/// A finite state machine over the states registered for its owner. ChangeState ends the current state and
/// begins the new one; a flag with no registered state is only recorded (currentState is then null).
/// </summary>
public class FSM<TOwner, TState>
{
	private TOwner m_Owner;
	private Dictionary<TState, IState<TOwner, TState>> m_States = new Dictionary<TState, IState<TOwner, TState>>();

	public IState<TOwner, TState> currentState;
	public TState currentStateFlag;

	public FSM(TOwner owner)
	{
		m_Owner = owner;
	}

	public void RegisterState(IState<TOwner, TState> state)
	{
		state.m_Owner = m_Owner;
		m_States[state.StateID] = state;
	}

	public void ChangeState(TState eState, CHANGESTATEMODE_ eMode = CHANGESTATEMODE_.NOW_)
	{
		if (currentState != null)
			currentState.EndState();
		currentStateFlag = eState;
		m_States.TryGetValue(eState, out currentState);
		if (currentState != null)
			currentState.BeginState();
	}

	public void Update()
	{
		if (currentState != null)
			currentState.State();
	}

	public void FixedUpdate()
	{
		if (currentState != null)
			currentState.FixedState();
	}

	/// <summary>The owner is destroyed: the current state ends.</summary>
	public void OnDestroyEntity()
	{
		if (currentState != null)
			currentState.EndState();
		currentState = null;
	}
}
