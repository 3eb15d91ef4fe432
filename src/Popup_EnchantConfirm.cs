/*
 * When enabled, shows one icon per enchant material, centres the icons in a row and picks which
 * warning label to show.
 */
using UnityEngine;
public class Popup_EnchantConfirm : MonoSingleton<Popup_EnchantConfirm>
{
	public Button_ItemIcon[] m_EquipIconList;
	public UILabel m_NormalWarningLable;
	public UILabel m_3GradeWarningLabel;

	public void OnEnable()
	{
		for(int i = 0; i < m_EquipIconList.Length; ++i)
		{
			m_EquipIconList[i].gameObject.SetActive(false);
		}

		// Becomes true if any material has grade 3 or more, which switches the display to the
		// stronger warning label.
		bool bWarning = false;
		for(int i = 0; i < UI_Enchant.instance.enchantMaterials.Count; ++i)
		{
			m_EquipIconList[i].gameObject.SetActive(true);
			m_EquipIconList[i].UpdateEquip(UI_Enchant.instance.enchantMaterials[i]);

			if(UI_Enchant.instance.enchantMaterials[i].m_EquipInfo.grade >= 3)
				bWarning = true;
		}

		_AlignIcon();

		if(bWarning)
		{
			m_3GradeWarningLabel.gameObject.SetActive(true);
			m_NormalWarningLable.gameObject.SetActive(false);
		}
		else
		{
			m_3GradeWarningLabel.gameObject.SetActive(false);
			m_NormalWarningLable.gameObject.SetActive(true);
		}
	}

	void _AlignIcon()
	{
		int count = UI_Enchant.instance.enchantMaterials.Count;
		float fOffset = 70.0f;
		// Centres count icons 70 units apart around x = 0: for 3 icons the start is -105 + 35 =
		// -70, giving positions -70, 0 and 70.
		float fStartX = count * -fOffset/2f + fOffset/2f;
		Vector3 vPos = Vector3.zero;
		for(int i = 0; i < count; ++i)
		{
			vPos.x = fStartX + (fOffset * i);
			m_EquipIconList[i].transform.localPosition = vPos;
		}
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
