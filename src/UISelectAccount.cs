/*
 * Shows the account choice panel and fills one UIAccountInfo for each GUID; a null result from
 * GetAccountInfo makes that panel show its no-data state.
 */
using UnityEngine;

public class UISelectAccount : MonoBehaviour 
{
	public UIAccountInfo m_FacebookAccountInfoUI;
	public UIAccountInfo m_GuestAccountInfoUI;

	public void UpdateUI(string strFacebookGUID, string strGuestGUID)
	{
		base.gameObject.SetActive(true);

		m_FacebookAccountInfoUI.UpdateAccountInfo(MonoSingleton<DDPlayer>.instance.GetAccountInfo(strFacebookGUID));
		m_GuestAccountInfoUI.UpdateAccountInfo(MonoSingleton<DDPlayer>.instance.GetAccountInfo(strGuestGUID));
	}
}
