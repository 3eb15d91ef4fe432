/*
 * Fills one item slot widget from either an item description (UpdateIcon) or an equipped item
 * (UpdateEquip), setting the icon, grade stars, grade border, enchant label, class badge and name.
 * Both paths derive the enchant text, the star count and the border from a level and a grade in
 * the same way. Awake checks once whether a BoxCollider is attached. That flag decides whether an
 * empty equip hides the slot or clears it in place, and whether swapping equipment plays the equip
 * animation. m_TargetEquip remembers the last equip shown so a change can be detected, and
 * UpdateIcon resets it. A click opens the inventory sorted by this slot's sort kind.
 */
using UnityEngine;

public class Button_ItemIcon : MonoBehaviour
{
	public UISprite[] m_StarSprList = null;
	public UILabel	m_NameLabel = null;
	public UISprite m_IconSpr = null;
	public UILabel m_EnchantLabel = null;
	/// <summary>
	/// Equip shown by the last UpdateEquip, compared with the next one to decide whether to
	/// animate; UpdateIcon and ClearIcon reset it to null.
	/// </summary>
	public IEquip m_TargetEquip = null;
	public UISprite	m_GradeFrameSpr= null;
	public UILabel	m_StackLabel = null;
	/// <summary>
	/// Set only in Awake, true when a BoxCollider is attached to this object.
	/// </summary>
	bool			m_bColliderUse = false;
	public EQUIPSORT_	m_EquipSort;
	public UISprite	m_ClassSprite = null;
	public Button_Item_Info	m_ItemInfo = null;

	void Awake()
	{
		if(GetComponent<BoxCollider>() != null)
		{
			m_bColliderUse = true;
		}
	}

	public void UpdateIcon(Button_Item_Info info)
	{
		m_ItemInfo = info;
		m_TargetEquip = null;

		gameObject.SetActive(true);

		if(m_EnchantLabel != null)
		{
			// Level 0 hides the label. Otherwise the max-level check runs first, so it wins even
			// at level 1. Level 1 shows nothing, and higher levels show one less than the level,
			// e.g. level 4 gives +3.
			if(info.level == 0)		m_EnchantLabel.enabled = false;
			else
			{
				m_EnchantLabel.enabled = true ;
	
				int maxLevel = Singleton<DDGameDataParser>.instance.GetItemMaxLevel(info.grade);
				if(info.level == maxLevel)
					m_EnchantLabel.text = "Max";
				else
					m_EnchantLabel.text = info.level == 1 ? string.Empty : "+" + (info.level - 1).ToString() ;
			}
		}

		m_IconSpr.gameObject.SetActive(true);
		m_IconSpr.spriteName = info.iconPath;

		for(int i = 0; i < m_StarSprList.Length; ++i)
		{
			// Star i is lit when grade exceeds i, so grade 3 lights the first three stars and
			// hides the rest.
			m_StarSprList[i].gameObject.SetActive(info.grade > i);
		}

		if(info.grade == 0)
		{
			m_GradeFrameSpr.gameObject.SetActive(false);
		}
		else
		{
			m_GradeFrameSpr.gameObject.SetActive(true);

			// A grade that matches no case keeps the normal border.
			string strFrame = "Itemicon_Border_Normal";
			switch(info.grade)
			{
			case (int)EQUIPMENT_.NORMAL:
				strFrame = "Itemicon_Border_Normal"	;	
				break;
				
			case (int)EQUIPMENT_.RARE:
				strFrame = "Itemicon_Border_Rare";
				break;
				
			case (int)EQUIPMENT_.SUPERRARE : 
				strFrame = "Itemicon_Border_SuperRare";
				break;
				
			case (int)EQUIPMENT_.UNIQUE:
				strFrame = "Itemicon_Border_Unique";
				break;
				
			case (int)EQUIPMENT_.SUPERUNIQUE:
				strFrame = "Itemicon_Border_SuperUnique";
				break;
				
			case (int)EQUIPMENT_.ULTRAUNIQUE :
				strFrame = "Itemicon_Border_UltraUnique" ;
				break;
			}

			m_GradeFrameSpr.spriteName = strFrame;
		}

		if( m_ClassSprite != null) 
		{
			// CLASS_MAX_ hides the badge; any other class outside the five cases leaves an empty
			// sprite name.
			if( info.equipClass == DDCHARACTERCLASS_.CLASS_MAX_ ) 
			{
				m_ClassSprite.gameObject.SetActive(false) ;
			}
			else
			{
				m_ClassSprite.gameObject.SetActive(true) ;

				string strClassIcon = string.Empty ;
				switch(info.equipClass)
				{
				case DDCHARACTERCLASS_.FIGHTER_: 	strClassIcon = "UI_Icon_Iteminfo_Knight" ;		break;
				case DDCHARACTERCLASS_.ELF_		:	strClassIcon = "UI_Icon_Iteminfo_Archer" ;		break;
				case DDCHARACTERCLASS_.DWARF_	:	strClassIcon = "UI_Icon_Iteminfo_Dwarf" ;		break;
				case DDCHARACTERCLASS_.MAGE_	:	strClassIcon = "UI_Icon_Iteminfo_Magician" ;	break;
				case DDCHARACTERCLASS_.THIEF_    :	strClassIcon = "UI_Icon_Iteminfo_Thief" ;		break;
				}
				m_ClassSprite.spriteName = strClassIcon;
			}
		}

		if(m_NameLabel != null)
		{
			// A stack of 0 or 1 shows the bare name, while a stack of 5 prefixes "5 " to the name.
			if(info.stack == 0 || info.stack == 1)
				m_NameLabel.text = info.itemName;
			else
				m_NameLabel.text = info.stack + " " + info.itemName;
		}
	}

	/// <summary>
	/// Resets the slot to a visible empty state: stars, icon, border and class badge are hidden,
	/// the enchant label is disabled and the name is blanked; the stack label is not touched.
	/// </summary>
	void ClearIcon()
	{
		gameObject.SetActive(true);

		m_TargetEquip = null;

		for(int i = 0; i < m_StarSprList.Length; ++i)
		{
			m_StarSprList[i].gameObject.SetActive(false);
		}

		m_IconSpr.gameObject.SetActive(false);

		if(m_EnchantLabel != null)
			m_EnchantLabel.enabled = false;

		if(m_NameLabel != null)
			m_NameLabel.text = string.Empty;

		m_GradeFrameSpr.gameObject.SetActive(false);

		if( m_ClassSprite != null) 
			m_ClassSprite.gameObject.SetActive(false);
	}	

	public void UpdateEquip(IEquip equip)
	{
		// With no equip, a slot without a collider hides itself, while one with a collider stays
		// visible but is emptied through ClearIcon.
		if(equip == null)
		{
			if(!m_bColliderUse)
				gameObject.SetActive(false);
			else
				ClearIcon();

			return;
		}

		// 이미 이런저런 조작을 해서 화면에 보이는 놈을 다른클릭으로 조작하려고 하면
		if(m_bColliderUse && equip != m_TargetEquip)
		{
			// The check reads the previous m_TargetEquip, so it has to run before the assignment
			// below; showing the same equip again does not replay the animation.
			animation.Play("ItemIcon_EquipItem");
		}

		if(m_StackLabel != null)
			m_StackLabel.gameObject.SetActive(false);

		
		this.m_TargetEquip = equip;

		// 나타나게 한다
		gameObject.SetActive(true);

		// 장비한 아이템에 몇강 까지 강화되었는가
		if(m_EnchantLabel != null)
		{
			// Same enchant text rule as UpdateIcon, read from the equip's level and the grade in
			// its info.
			if(equip.m_iLevel == 0)		m_EnchantLabel.enabled = false;
			else
			{
				m_EnchantLabel.enabled = true ;
	
				int maxLevel = Singleton<DDGameDataParser>.instance.GetItemMaxLevel(equip.m_EquipInfo.grade);
				if(equip.m_iLevel == maxLevel)
					m_EnchantLabel.text = "Max";
				else
					m_EnchantLabel.text = equip.m_iLevel == 1 ? string.Empty : "+" + (equip.m_iLevel - 1).ToString() ;
			}
		}

		m_IconSpr.gameObject.SetActive(true);
		m_IconSpr.spriteName = equip.m_EquipInfo.iconName;
		
		// 아이템 이름
		if(m_NameLabel != null)
			m_NameLabel.text = equip.m_EquipInfo.name;

		// 몇 강까지
		for(int i = 0; i < m_StarSprList.Length; ++i)
		{
			m_StarSprList[i].gameObject.SetActive( equip.m_EquipInfo.grade > i) ;
		}

		// 테두리
		string strFrame = "Itemicon_Border_Normal";
		switch(equip.m_EquipInfo.grade)
		{
		case (int)EQUIPMENT_.NORMAL:
			strFrame = "Itemicon_Border_Normal"	;	
				break;
		
		case (int)EQUIPMENT_.RARE:
			strFrame = "Itemicon_Border_Rare";
			break;
		
		case (int)EQUIPMENT_.SUPERRARE : 
			strFrame = "Itemicon_Border_SuperRare";
			break;
		
		case (int)EQUIPMENT_.UNIQUE:
			strFrame = "Itemicon_Border_Unique";
			break;

		case (int)EQUIPMENT_.SUPERUNIQUE:
			strFrame = "Itemicon_Border_SuperUnique";
			break;

		case (int)EQUIPMENT_.ULTRAUNIQUE :
			strFrame = "Itemicon_Border_UltraUnique" ;
			break;
		}

		// Unlike UpdateIcon, the border is shown even for grade 0, and it falls back to the normal
		// frame when no case matches.
		m_GradeFrameSpr.gameObject.SetActive(true);
		m_GradeFrameSpr.spriteName = strFrame;

		if( m_ClassSprite != null) 
		{
			// The class badge is always shown here; a class outside the five cases gives an empty
			// sprite name.
			m_ClassSprite.gameObject.SetActive(true) ;

			string strClassIcon = string.Empty ;
			switch(equip.m_EquipInfo.equipClass)
			{
			case DDCHARACTERCLASS_.FIGHTER_: 	strClassIcon = "UI_Icon_Iteminfo_Knight" ;		break;
			case DDCHARACTERCLASS_.ELF_		:	strClassIcon = "UI_Icon_Iteminfo_Archer" ;		break;
			case DDCHARACTERCLASS_.DWARF_	:	strClassIcon = "UI_Icon_Iteminfo_Dwarf" ;		break;
			case DDCHARACTERCLASS_.MAGE_	:	strClassIcon = "UI_Icon_Iteminfo_Magician" ;	break;
			case DDCHARACTERCLASS_.THIEF_    :	strClassIcon = "UI_Icon_Iteminfo_Thief" ;		break;
			}
			m_ClassSprite.spriteName = strClassIcon;
		}

	}

	/// <summary>
	/// Opens the inventory first (this returns early if it is already open), then sorts it by this
	/// slot's m_EquipSort.
	/// </summary>
	public void OnClick()
	{
		UI_CharacterEquip.instance.OpenInventoryMain();
		UI_Inventory_Main.instance.SortEquipClick(m_EquipSort);
	}
}
