/*
 * Full-screen shadow panel whose depth and click callback can be borrowed. Init records the
 * defaults, UpdateShadow swaps in a depth and callback, and ReturnShadow or a click restores the
 * defaults.
 */
using UnityEngine;

public class UI_StageShadow : MonoBehaviour {
	public UIPanel m_Panel;
	
	private EventDelegate.Callback m_CallBack;
	private int m_iDefaultDepth;
	private EventDelegate.Callback m_DefaultCallBack;

	public void Init(EventDelegate.Callback callBack) {
		m_iDefaultDepth = m_Panel.depth;
		m_DefaultCallBack = callBack;
		m_CallBack = callBack;
	}

	public void UpdateShadow(EventDelegate.Callback callBack, int iDepth) {
		m_Panel.depth = iDepth;
		m_CallBack = callBack;
	}

	public void ReturnShadow() {
		m_Panel.depth = m_iDefaultDepth;
		m_CallBack = m_DefaultCallBack;
	}

	void OnClick() {
		// Runs the current callback first and only then restores the defaults. Init must have run
		// first, or the callback is null.
		m_CallBack();
		m_CallBack = m_DefaultCallBack;
		m_Panel.depth = m_iDefaultDepth;
	}
	
}
