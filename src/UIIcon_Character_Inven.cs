/*
 * Character portrait in the equip screen's list. SetCharacter stores the character, copies its
 * icon to both the sprite and the button, and marks it as leader or supporter from the player's
 * slot table. A click hands this icon to UI_CharacterEquip for selection.
 */
using UnityEngine;

public class UIIcon_Character_Inven : Actor 
{
	// 서포터 & 파티원 무늬
	public UISprite	m_SlotEquipSpr;
	public UISprite	m_LeaderSpr;
	public UISprite	m_SelectSpr;

	// 캐릭터
	public UISprite m_CharacterIconSpr;
	public DDPlayerCharacter	m_Character = null;
	public UIButton				m_IconButton = null;

	public void SetCharacter(DDPlayerCharacter character)
	{
		m_Character = character;
		m_CharacterIconSpr.spriteName = m_Character.m_CharacterInfo.iconPath;
		// The button's normal sprite is given the same name, so the button shows the portrait.
		m_IconButton.normalSprite = m_CharacterIconSpr.spriteName;

		// 아이템창에 들어가면 그 포지션에 가있는 애만 선택상태가 된다
		if(MonoSingleton<DDPlayer>.instance.m_charSlotNumber[(int)RESERVED_CHAR_TYPE.TYPE_LEADER] == m_Character.m_iCharID)
		{
			// The leader check comes first. A character in either support slot gets the support
			// mark, and anyone else gets neither mark.
			m_LeaderSpr.gameObject.SetActive(true);
			m_SlotEquipSpr.gameObject.SetActive(false);
		}
		else if(MonoSingleton<DDPlayer>.instance.m_charSlotNumber[(int)RESERVED_CHAR_TYPE.TYPE_SUPPORT1] == m_Character.m_iCharID
		|| MonoSingleton<DDPlayer>.instance.m_charSlotNumber[(int)RESERVED_CHAR_TYPE.TYPE_SUPPORT2] == m_Character.m_iCharID)
		{
			m_LeaderSpr.gameObject.SetActive(false);
			m_SlotEquipSpr.gameObject.SetActive(true);
		}
		else
		{
			m_LeaderSpr.gameObject.SetActive(false);
			m_SlotEquipSpr.gameObject.SetActive(false);
		}
	}
	
	void OnClick()
	{
		UI_CharacterEquip.instance.SelectCharacter(this);
	}
}
