using UnityEngine;

/// <summary>One pet on the pet screen: its icon when caught, else the unknown mark; a click shows it on UI_Pet.</summary>
public class Button_Pet : MonoBehaviour
{
	public UISprite m_SelectSpr;
	public UISprite m_IconSpr;
	public UISprite m_UnknownSpr;
	public string m_strTempPetName = "???";
	public DDPetInfo petInfo;
	int m_iPetNumber;

	public void UpdateIcon(int iPetNumber, DDPetInfo info)
	{
		m_iPetNumber = iPetNumber;
		petInfo = info;
		bool bCaught = info != null && info.level > 0;
		m_IconSpr.gameObject.SetActive(bCaught);
		m_UnknownSpr.gameObject.SetActive(!bCaught);
		if (bCaught)
			m_IconSpr.spriteName = info.iconSpriteName;
	}

	void OnClick()
	{
		MonoSingleton<UI_Pet>.instance.UpdatePetInfo(m_iPetNumber, petInfo);
	}
}
