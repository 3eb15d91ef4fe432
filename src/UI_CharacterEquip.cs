/*
 * Drives the character equipment screen. UpdateCharacterList rebuilds pooled portrait icons for
 * purchased characters and selects one. Every selection funnels into UpdateCharacterInfo, which
 * redraws grade, names, level, experience, 3D camera focus, the three equipment slots, set info,
 * stats, weapon skill and class skills. The last selected character is kept in a static field, so
 * it persists while the window is closed. The focus camera is released whenever the target changes
 * and when the window is disabled. A nested comparer orders characters with the leader first, then
 * supporters, then held characters, then by id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_CharacterEquip : MonoSingleton<UI_CharacterEquip> 
{
	public AudioClip	m_EquipSnd ;

	public void PlayEquipSnd() { SoundListener.Play2D(m_EquipSnd) ; } 

	public UIScrollView		m_ScrollView ;
	public UIGrid 			m_CharacterScrollBar;
	/// <summary>
	/// Pool that spawns the portrait icons, fetched by name in Awake.
	/// </summary>
	private IObjectPool 	m_EquipIconObjectPool;
	readonly Color			m_ActiveColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	/// <summary>
	/// Dimmed tint at 70% brightness with full alpha, the counterpart of the full-white
	/// m_ActiveColor.
	/// </summary>
	readonly Color			m_DisableColor = new Color(0.7f, 0.7f, 0.7f, 1.0f);
	/// <summary>
	/// Icons currently spawned into the grid, in characterList order; Clear empties it.
	/// </summary>
	private List<UIIcon_Character_Inven>	m_CharacterIconList	= new List<UIIcon_Character_Inven>();
	
	/// <summary>
	/// Static, so the choice outlives a single opening of the window and UpdateCharacterList reuses
	/// it instead of defaulting to the leader.
	/// </summary>
	private static DDPlayerCharacter 		m_TargetSelectCharacter = null;

	// 캐릭터들 자리에 한명이 들어왔다
	public DDPlayerCharacter	m_TargetCharacter	= null;
	public UISprite[]			m_StarSprList = null;
	public UILabel				m_AliasLabel = null;
	public UILabel				m_NameLabel = null;
	public UILabel				m_LevelLabel = null;
	public UILabel				m_MaxLevelLabel = null;
	public GameObject			m_SetItemPivot	= null;
	public UISprite				m_SetEffIconSpr = null;
	public UILabel				m_SetNameLabel = null;
	public Lobby_DragCharacter 	m_DragCharacter = null;
	public UISlider				m_ExpSlider		= null;
	public Button_ItemIcon		m_HeadEquipIcon = null;
	public Button_ItemIcon		m_BodyEquipIcon = null;
	public Button_ItemIcon		m_WeaponEquipIcon = null;
	public UISprite[]			m_ClassSkillIconList = new UISprite[4];
	public UILabel				m_HpLabel = null;
	public UILabel				m_AddHpLabel = null;
	public UILabel				m_AttLabel = null;
	public UILabel				m_AddAttLabel = null;
	public UILabel				m_RecoveryLabel = null;
	public UILabel				m_AddRecoveryLabel = null;
	public UILabel				m_SWSTitleLabel = null;
	public UISprite				m_SWSSkillIcon = null;
	public UILabel				m_SWSSkillNameLabel = null;
	public UILabel				m_SWSNeedsWeaponNameLabel = null;
	public GameObject			m_SWSPivot  = null;
	
	/// <summary>
	/// Weapon skill shown last, or null when the equipment grants none.
	/// </summary>
	Ability_WeaponSkill			m_SWSAbility = null;

	/// <summary>
	/// Local offset and rotation passed to the focus camera when it frames the target character.
	/// </summary>
	Vector3				m_vFocusCamLocalPos		= new Vector3 (-0.76845402f, -0.05999301f, 3.968369f);
	Quaternion			m_qtFocusLocalRotate	= Quaternion.Euler(7.8541722f, 180.0f, 0.0f);

	protected override void Awake()
	{
		// The pool and scroll view are resolved before base.Awake. The scroll view is read from
		// the grid's parent, so the grid must sit directly under a UIScrollView.
		m_EquipIconObjectPool = ObjectSpawner.GetObjectPool("UIIcon_Character_Inven");

		m_ScrollView		= m_CharacterScrollBar.transform.parent.GetComponent<UIScrollView>() ;
		base.Awake();
	}

	void OnDisable()
	{
		// Releases the focus camera whenever the window is disabled.
		ClearCharacterInfo();
	}

	void Clear()
	{
		// Calls OnDeactive on each spawned icon before dropping the references to them.
		for (int i = 0; i < m_CharacterIconList.Count; ++i)
			m_CharacterIconList[i].OnDeactive();

		m_CharacterIconList.Clear();
	}

	// 캐릭터 리스트를 만들고 갱신한다
	public void UpdateCharacterList()
	{
		Clear();

		foreach (KeyValuePair<uint, DDPlayerCharacter> element in MonoSingleton<DDPlayer>.instance.characterList)
		{
			// Only purchased characters get an icon.
			if (element.Value.isPurchased == false)
				continue;

			UIIcon_Character_Inven CharacterIcon = m_EquipIconObjectPool.SpawnObject2D<UIIcon_Character_Inven>(m_CharacterScrollBar.transform, Vector3.zero);
			CharacterIcon.SetCharacter(element.Value);

			m_CharacterIconList.Add(CharacterIcon);
		}

		// 최초로 선택한 캐릭터가 리스트에 없으면 처음 캐릭터로
		if(m_TargetSelectCharacter == null)
		{
			// When there is no earlier choice, pick the icon whose id matches the leader slot.
			for(int i = 0; i < m_CharacterIconList.Count; ++i)
			{
				if(m_CharacterIconList[i].m_Character.m_iCharID == MonoSingleton<DDPlayer>.instance.m_charSlotNumber[(int)RESERVED_CHAR_TYPE.TYPE_LEADER])
				{
					m_TargetSelectCharacter = m_CharacterIconList[i].m_Character;
					break;
				}
			}
		}

		if(m_TargetSelectCharacter == null)
		{
			// Falls back to the first icon. This needs at least one purchased character, or the
			// index throws.
			m_TargetSelectCharacter = m_CharacterIconList[0].m_Character;
		}
			
		// Marks the icon and redraws the info panel before the grid is repositioned.
		SelectCharacter(m_TargetSelectCharacter);

		m_CharacterScrollBar.Reposition();
	}

	public void SelectCharacter(UIIcon_Character_Inven icon)
	{
		// Clicked-icon path: clears every selection mark, then marks only this icon.
		m_TargetSelectCharacter = icon.m_Character;

		for(int i = 0; i < m_CharacterIconList.Count; ++i)
		{
			m_CharacterIconList[i].m_SelectSpr.gameObject.SetActive(false);
		}

		icon.m_SelectSpr.gameObject.SetActive(true);

		UpdateCharacterInfo(icon.m_Character);
	}

	public void SelectCharacter(DDPlayerCharacter character)
	{
		m_TargetSelectCharacter = character;

		for(int i = 0; i < m_CharacterIconList.Count; ++i)
		{
			// Matching is by reference, so a character with no icon in the list leaves nothing
			// marked but still drives the info panel.
			m_CharacterIconList[i].m_SelectSpr.gameObject.SetActive(m_CharacterIconList[i].m_Character == character);
		}

		UpdateCharacterInfo(character);
	}

	/** 윈도우가 뜰떄 클래스 변수를 준비한다. 
	 * Focus3DCam을 끄고 캐릭터를 UnRef 시킨다.
	 */
	void ClearCharacterInfo()
	{
		// The camera is disabled only when a target was set; with no target this just keeps the
		// field null.
		if(m_TargetCharacter != null)
		{
			MonoSingleton<Focus3DCamera>.instance.DisableCamera(false);
		}

		m_TargetCharacter = null;
	}

	void SetCameraFocus()
	{
		// Needs m_TargetCharacter to be set; UpdateCharacterInfo assigns it before calling here.
		MonoSingleton<Focus3DCamera>.instance.FocusTarget(m_TargetCharacter.transform, m_vFocusCamLocalPos, m_qtFocusLocalRotate);
	}

	public void UpdateCharacterInfo(DDPlayerCharacter Character)
	{
		// Releasing first means the camera is disabled before it is refocused on the new
		// character.
		ClearCharacterInfo();
		
		m_TargetCharacter = Character;
		m_TargetSelectCharacter = Character;

		// 별을 등급수만큼
		for(int i = 0; i < m_StarSprList.Length; ++i)
		{
			m_StarSprList[i].gameObject.SetActive(m_TargetCharacter.m_CharacterInfo.grade > i);
		}

		m_AliasLabel.text = m_TargetCharacter.m_CharacterInfo.alias;
		m_NameLabel.text = m_TargetCharacter.m_CharacterInfo.name;
		m_LevelLabel.text = m_TargetCharacter.m_iLevel.ToString();
		// The max level is looked up from the grade and shown after a slash, e.g. /30.
		m_MaxLevelLabel.text = "/" + Singleton<DDGameDataParser>.instance.GetCharacterMaxLevel(m_TargetCharacter.m_CharacterInfo.grade);
		// 경험치
		m_ExpSlider.SmoothUp( m_TargetCharacter.GetExpValue(), 0.30f, 0.5f);

		// Every step below reads m_TargetCharacter, so it must be assigned above. UpdateClassSkill
		// fills this panel's icons, and _UpdateClassSkill refreshes the separate class skill
		// window.
		SetCameraFocus();
		UpdateEquip();
		m_DragCharacter.SetCharacter(Character);
		UpdateSetEquipInfo();
		UpdateStats();
		UpdateSpecifyWeaponSkillInfo();
		UpdateClassSkill();

		_UpdateClassSkill();
	}

	void _UpdateClassSkill()
	{
		UI_ClassSkill_Main.instance.UpdateSkillWindow(m_TargetCharacter);
	}

	void UpdateEquip()
	{
		// A null slot hides or clears its icon, depending on whether that icon has a collider.
		m_HeadEquipIcon.UpdateEquip(m_TargetCharacter.m_EquipSystem.m_Head);
		m_BodyEquipIcon.UpdateEquip(m_TargetCharacter.m_EquipSystem.m_Body);
		m_WeaponEquipIcon.UpdateEquip(m_TargetCharacter.m_EquipSystem.m_Weapon);
	}

	/// 캐릭터와 착용된 장비 셋트 정보를 출력한다
	public void UpdateSetEquipInfo()
	{
		// Among head, body and weapon, picks the set item (nonzero max set count) with the highest
		// mounted set count. The strict > keeps the earlier slot on a tie, so head 2, body 2,
		// weapon 1 picks head.
		int equipCount = 0;
		IEquip setEquip = null;
		IEquip checkEquip = m_TargetCharacter.m_EquipSystem.m_Head;
		if( checkEquip != null && checkEquip.GetMaxSetEquipCount() != 0)
		{
			if(checkEquip.GetCharacter_Mount_SetEquipCount() > equipCount)
			{
				equipCount = checkEquip.GetCharacter_Mount_SetEquipCount();
		    	setEquip = checkEquip;
			}
		}
		checkEquip = m_TargetCharacter.m_EquipSystem.m_Body;
		if( checkEquip != null && checkEquip.GetMaxSetEquipCount() != 0)
		{
			if(checkEquip.GetCharacter_Mount_SetEquipCount() > equipCount)
			{
				equipCount = checkEquip.GetCharacter_Mount_SetEquipCount();
		    	setEquip = checkEquip;
			}
		}
		checkEquip = m_TargetCharacter.m_EquipSystem.m_Weapon;
		if( checkEquip != null && checkEquip.GetMaxSetEquipCount() != 0)
		{
			if(checkEquip.GetCharacter_Mount_SetEquipCount() > equipCount)
			{
				equipCount = checkEquip.GetCharacter_Mount_SetEquipCount();
		    	setEquip = checkEquip;
			}
		}

		// 캐릭터에게 장착된 착용 아이탬중 셋트 아이템이 있고 현재 착용하는 셋트 아이템 개수가 맥스여부를 판단한다
		bool bActiveSet = true;

		if(!bActiveSet)
		{
			if(setEquip == null)
			{
				m_SetItemPivot.gameObject.SetActive(false);
			}
			else
			{
				m_SetItemPivot.gameObject.SetActive(true);

				m_SetEffIconSpr.spriteName = setEquip.m_SetEquipInfo.skillIcon;
				m_SetNameLabel.text = setEquip.m_SetEquipInfo.name;
				
				int maxSetEquipCount = setEquip.GetMaxSetEquipCount();
				bool bMax = maxSetEquipCount == equipCount;

				if(bMax)
				{
					m_SetEffIconSpr.color = m_ActiveColor;
					m_SetNameLabel.color = m_ActiveColor;
				}
				else
				{
					m_SetItemPivot.gameObject.SetActive(false);
					m_SetEffIconSpr.color = m_DisableColor;
					m_SetNameLabel.color = m_DisableColor;
				}
			}
		}
	}

	// 캐릭터가 착용 가능한 목록 장비 아이탬의 참조 쿼리를 바탕으로 캐릭터의 스텟 정보를 갱신해서 출력한다
	public void UpdateStats()
	{
		// Recomputes the stats before the labels below read GetFinalStat.
		m_TargetCharacter.UpdateStats_OnlyCharacter();

		// Each stat shows its base level value and, beside it, the difference to the final value,
		// which is blank when zero; base 100 and final 130 give 100 and +30.
		_SetTextToLabel(m_HpLabel, m_TargetCharacter.m_CharacterInfo.originalLevelStats.GetStat(DDSTAT_.Hp).ToString());
		int hp = m_TargetCharacter.GetFinalStat(DDSTAT_.Hp) - m_TargetCharacter.m_CharacterInfo.originalLevelStats.GetStat(DDSTAT_.Hp);
		_SetTextToLabel(m_AddHpLabel, hp == 0 ? string.Empty : "+" + hp.ToString());
	
		_SetTextToLabel(m_AttLabel, m_TargetCharacter.m_CharacterInfo.originalLevelStats.GetStat(DDSTAT_.MeleeAttack).ToString());
		int att = m_TargetCharacter.GetFinalStat(DDSTAT_.MeleeAttack) - m_TargetCharacter.m_CharacterInfo.originalLevelStats.GetStat(DDSTAT_.MeleeAttack);
		_SetTextToLabel(m_AddAttLabel, att == 0 ? string.Empty : "+" + att.ToString());

		_SetTextToLabel(m_RecoveryLabel, m_TargetCharacter.m_CharacterInfo.originalLevelStats.GetStat(DDSTAT_.Recovery).ToString());
		int recovery = m_TargetCharacter.GetFinalStat(DDSTAT_.Recovery) - m_TargetCharacter.m_CharacterInfo.originalLevelStats.GetStat(DDSTAT_.Recovery);
		_SetTextToLabel(m_AddRecoveryLabel, recovery == 0 ? string.Empty : "+" + recovery.ToString());
	}

	void _SetTextToLabel(UILabel label, string strText)
	{
		// Unchanged text returns early, so only labels whose text changes play the pop animation.
		if(label.text == strText)
			return;

		label.animation.Play("ItemIcon_EquipItem");
		label.text = strText;
	}

	// 클래스 스킬 정보를 출력한다
	public void UpdateClassSkill()
	{
		// Slot i unlocks at class skill step i*4+1, so slots 0 to 3 unlock at steps 1, 5, 9 and
		// 13. m_iActiveClassSkillNumber needs at least as many entries as there are icons.
		int classSkillStep = m_TargetCharacter.m_iClassSkillStep;
		for(int i = 0; i < m_ClassSkillIconList.Length; ++i)
		{
			// 해당 슬롯이 비어있으면 슬롯을 지워야 한다
			int equipSkillID = m_TargetCharacter.m_iActiveClassSkillNumber[i];
			if( equipSkillID == 0)
			{
				// 열렸으면 EmptySprite가 나와야 하고 열리지 않았으면 없어야 한다
				if(classSkillStep >= i*4 + 1)
					m_ClassSkillIconList[i].spriteName = "EmptySprite";
				else
					m_ClassSkillIconList[i].spriteName = string.Empty;

				continue;
			}
			
			// 현재 장착되있는 클래스 스킬의 아이콘을 출력한다
			m_ClassSkillIconList[i].spriteName = m_TargetCharacter.GetClassSkill(equipSkillID).m_AbilityInfo.iconSpriteName;
		}
	}

	public void UpdateSpecifyWeaponSkillInfo()
	{
		// 스킬이 없을 수도 있다
		if(m_TargetCharacter.m_EquipSystem.m_SpecifyWeaponAbility == null)
		{
			// With no weapon skill, hides the three widgets and forgets the ability, so
			// OpenSWSInfo returns at once.
			m_SWSNeedsWeaponNameLabel.gameObject.SetActive(false);
			m_SWSSkillIcon.gameObject.SetActive(false);
			m_SWSSkillNameLabel.gameObject.SetActive(false);

			m_SWSAbility = null;
			return;
		}

		m_SWSSkillIcon.gameObject.SetActive(true);
		m_SWSSkillNameLabel.gameObject.SetActive(true);
		m_SWSSkillNameLabel.color = Color.white;

		// Note 2014-07-21 : 밖에 있을 때 스킬 획득후 자동으로 슬롯에 등록되면 battlestyle쿼리가 꼬여서 문제가 된다
		// 일단 원래 이상태로 돌려놓는다. 현재 캐릭터가 착용하는 스킬과 원래 가지고 있는 캐릭터의 스킬이 다를때 알림이 문구를
		// 띠워준다
		m_SWSNeedsWeaponNameLabel.gameObject.SetActive((m_TargetCharacter.m_CharacterInfo.weaponSkillNumber != m_TargetCharacter.m_SpecifyWeaponSkill.m_AbilityInfo.id));
		// Icon and name come from the character's m_SpecifyWeaponSkill, while m_SWSAbility below
		// comes from the equipment. The as cast leaves it null when that ability is not an
		// Ability_WeaponSkill.
		m_SWSSkillIcon.spriteName = m_TargetCharacter.m_SpecifyWeaponSkill.m_AbilityInfo.iconSpriteName;
		m_SWSSkillNameLabel.text = m_TargetCharacter.m_SpecifyWeaponSkill.m_AbilityInfo.charName;

		m_SWSAbility = m_TargetCharacter.m_EquipSystem.m_SpecifyWeaponAbility as Ability_WeaponSkill;
		// 정보창 볼때
		if(MonoSingleton<UI_SpecifySkillInfo>.isCreated && MonoSingleton<UI_SpecifySkillInfo>.instance.gameObject.activeSelf)
		{
			// Refreshes the info window only when it already exists and is active, so this call
			// never creates it.
			MonoSingleton<UI_SpecifySkillInfo>.instance.UpdateSpecifySkillInfo(m_SWSAbility, m_TargetCharacter);	
		}
	}

	public void OpenSelectClassSkill()
	{
		MonoSingleton<UI_SelectClassSkill>.instance.UpdateSkillWindow(m_TargetCharacter);
	}

	public void OpenInventoryMain()
	{
		// If the inventory is already open, nothing changes. Otherwise the inventory is shown and
		// the class skill window is hidden.
		if(MonoSingleton<UI_Inventory_Main>.instance.gameObject.activeSelf)
			return;

		MonoSingleton<UI_Inventory_Main>.instance.gameObject.SetActive(true);
		MonoSingleton<UI_ClassSkill_Main>.instance.gameObject.SetActive(false);
	}

	public void OpenSWSInfo()
	{
		if(m_SWSAbility == null)
			return;
	}

	public void PrevPage()
	{
		// Scrolls one step back, then forces the scrollbars to match the new position.
		m_ScrollView.Scroll(-1.0f);
		m_ScrollView.UpdateScrollbars(true) ;
	}

	public void NextPage()
	{
		// Same as PrevPage, in the forward direction.
		m_ScrollView.Scroll(1.0f);			
		m_ScrollView.UpdateScrollbars(true) ;
	}

	/// <summary>
	/// Equal ids tie. The leader comes first. Characters in either support slot come next, support
	/// 1 before support 2, then held characters, then everyone else by ascending id. With leader 7,
	/// supports 3 and 9, and 2 and 5 in the same hold group, the order is 7, 3, 9, 2, 5.
	/// </summary>
	public class characterSortComparer : IComparer<DDPlayerCharacter>
	{
		public int Compare(DDPlayerCharacter char1, DDPlayerCharacter char2)
		{
			if( char1.m_iCharID == char2.m_iCharID)
				return 0;

			if( char1.m_iCharID == MonoSingleton<DDPlayer>.instance.m_charSlotNumber[(uint)RESERVED_CHAR_TYPE.TYPE_LEADER])
				return -1;

			if( char2.m_iCharID == MonoSingleton<DDPlayer>.instance.m_charSlotNumber[(uint)RESERVED_CHAR_TYPE.TYPE_LEADER])
				return 1;

			// 서포터1이 2라면 그냥 1로가고
			bool bSupporter1 = false;;
			if( char1.m_iCharID == MonoSingleton<DDPlayer>.instance.m_charSlotNumber[(int)RESERVED_CHAR_TYPE.TYPE_SUPPORT1] || char1.m_iCharID == MonoSingleton<DDPlayer>.instance.m_charSlotNumber[(int)RESERVED_CHAR_TYPE.TYPE_SUPPORT2])
				bSupporter1 = true ;

			bool bSupporter2 = false ;;
			if( char2.m_iCharID == MonoSingleton<DDPlayer>.instance.m_charSlotNumber[(int)RESERVED_CHAR_TYPE.TYPE_SUPPORT1] || char2.m_iCharID == MonoSingleton<DDPlayer>.instance.m_charSlotNumber[(int)RESERVED_CHAR_TYPE.TYPE_SUPPORT2])
				bSupporter2 = true ;

			if(bSupporter1 && !bSupporter2)
				return -1 ;

			if(bSupporter2 && !bSupporter1)
				return 1 ;

			// 둘다 지원이면 서포터1 이 우선
			if(bSupporter1 && bSupporter2)
			{
				// Two different supporters: one of them is support 1.
				if( char1.m_iCharID == MonoSingleton<DDPlayer>.instance.m_charSlotNumber[(int)RESERVED_CHAR_TYPE.TYPE_SUPPORT1])
					return -1 ;
				else
					return 1 ;
			}

			// For characters that are neither leader nor supporter, IsCharacterHold splits them
			// into two groups, and the held group sorts first.
			bool bChar1Group = MonoSingleton<DDPlayer>.instance.IsCharacterHold(char1.m_iCharID);
			bool bChar2Group = MonoSingleton<DDPlayer>.instance.IsCharacterHold(char2.m_iCharID);
			if(bChar1Group && !bChar2Group)
				return -1 ;

			if(bChar2Group && !bChar1Group)
				return 1 ;
			

			// Final tie-break on ascending character id.
			if( char1.m_iCharID < char2.m_iCharID)
				return -1;
			else if( char1.m_iCharID > char2.m_iCharID)
				return 1;

			return 0;
		}
	}
}
