/// <summary>
/// Runs the battle camera's view modes as an FSM of the StateVMM_* states; ChangeViewMode switches.
/// </summary>
public class ViewModeManager : MonoSingleton<ViewModeManager>
{
	public StateVMM_Foward m_State_Foward = new StateVMM_Foward();
	public StateVMM_Boss m_State_Boss = new StateVMM_Boss();
	public StateVMM_Side m_State_Side = new StateVMM_Side();

	private FSM<ViewModeManager, VIEWMODE__> m_FSM;

	public static ViewModeManager GetManager()
	{
		return instance;
	}

	protected override void Awake()
	{
		base.Awake();
		m_FSM = new FSM<ViewModeManager, VIEWMODE__>(this);
		m_FSM.RegisterState(m_State_Foward);
		m_FSM.RegisterState(m_State_Boss);
		m_FSM.RegisterState(m_State_Side);
	}

	public VIEWMODE__ GetCurrentViewMode()
	{
		return m_FSM.currentStateFlag;
	}

	public void ChangeViewMode(VIEWMODE__ eMode)
	{
		CLogger.Log("ViewModeManager::ChangeViewMode - " + eMode);
		m_FSM.ChangeState(eMode);
	}
}
