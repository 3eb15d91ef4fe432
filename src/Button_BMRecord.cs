using UnityEngine;

/// <summary>
/// A boss mode record row; UpdateEmptyButton shows that there is no record.
/// </summary>
public class Button_BMRecord : Actor
{
	public GameObject m_RecordPivot;
	public GameObject m_EmptyPivot;

	public void UpdateEmptyButton()
	{
		m_RecordPivot.SetActive(false);
		m_EmptyPivot.SetActive(true);
	}
}
