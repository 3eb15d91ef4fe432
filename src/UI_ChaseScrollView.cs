/*
 * Each LateUpdate copies this object's position and its UIPanel's clip offset onto the chase
 * target's UIPanel and refreshes it, so the target scrolls in step with this panel; the target
 * needs a UIPanel when Awake runs.
 */
using UnityEngine;

public class UI_ChaseScrollView : MonoBehaviour
{
    public GameObject m_ChaseTarget;

	
	private UIPanel m_TargetPanel;
	private UIPanel m_Panel;
    
	void Awake()
	{
		m_TargetPanel = m_ChaseTarget.GetComponent<UIPanel>();
		m_Panel = GetComponent<UIPanel>();
	}
	
	void LateUpdate()
	{
		m_ChaseTarget.transform.position = this.transform.position;
		m_TargetPanel.clipOffset = m_Panel.clipOffset;
		m_TargetPanel.Refresh();
	}
}
