/*
 * Shows the details panel for one inventory item and routes the panel's buttons to inventory
 * actions. UpdateEquipInfo stores the item and fills in name, stars, level, class, stats, special
 * and set abilities, icon and frame. It also picks enabled or disabled sprites for mount, unmount,
 * enchant, compose and delete from the item's state. Mount, unmount and delete go through
 * DDInventory and then refresh the character and inventory UIs. Enchant and compose open their
 * panels with the stored item, and ReUpdate redraws with the stored item and the delete button
 * hidden.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////////////////////////
public class UI_Inventory_ItemInfo : MonoBehaviour {

    public UILabel			m_NameLabel;				//!< 이름
    public UISprite[]		m_StarGradeSprList;			//!< 별 등급 아이콘들
    public UILabel			m_LevelLabel;				//!< 레벨
    public UILabel			m_ClassLabel;				//!< 착용 클래스
    public UILabel			m_HpLabel;					//!< HP
    public UILabel			m_AttLabel;					//!< 기본공격력
    public UILabel			m_SkillAttackLabel;			//!< 마법공격력
    public UILabel          m_AbilityLabel;             //!< 특수능력
    public UISprite         m_AbilityIconSpr;           //!< 특수능력 아이콘
    public UILabel          m_SetCountLabel;            //!< 세트 장비 착용
    public UILabel          m_SetAbilityLabel;          //!< 세트 능력
    public UISprite         m_SetAbilityIconSpr;        //!< 세트능력 아이콘

    /// <summary>
    /// Most actions pair an enabled sprite with a disabled one, and UpdateEquipInfo activates one
    /// sprite of each pair.
    /// </summary>
    public UISprite			m_MountSprite;				//!< 장착
    public UISprite			m_UnmountSprite;			//!< 탈착
    public UISprite			m_EnchantSprite;			//!< 강화
    public UISprite			m_ComposeSprite;			//!< 합성
    public UISprite			m_DeleteSprite;				//!< 삭제
    
    public UISprite			m_EquipIconSpr;				//!< 아이템 아이콘
    public UISprite			m_EquipIconFrameSpr;		//!< 아이템 아이콘 프레임

    public UISprite         m_MountDisableSprite;       //!< 장착 비활성화
    public UISprite         m_ComposeDisableSprite;     //!< 합성 비활성화
    public UISprite         m_EnchantDisableSprite;     //!< 강화 비활성화
    public UISprite         m_DeleteDisableSprite;      //!< 삭제 비활성화
    public UISprite         m_ClassSprite;              //!< 장착 가능 클래스 스프라이트

    /// <summary>
    /// Set by UpdateEquipInfo. Every button action works on it, so that method must run before any
    /// of them.
    /// </summary>
    IEquip m_Item;											//!< 아이템
    /// <summary>
    /// Set visuals use full white when the set is complete and grey otherwise.
    /// </summary>
    readonly Color			m_ActiveColor   = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    readonly Color			m_DisableColor  = new Color(0.7f, 0.7f, 0.7f, 1.0f);

    public GameObject m_SetToolTipPivot;

    public UILabel m_SetNameLabel;
    public UISprite m_HeadIconSpr;
    public UILabel m_HeadNameLabel;
    public UISprite m_BodyIconSpr;
    public UILabel m_BodyNameLabel;
    public UISprite m_WeaponIconSpr;
    public UILabel m_WeaponNameLabel;

    public void ReUpdate()
    {
        // Passing true hides the delete button.
        UpdateEquipInfo( m_Item, true );
    }

    /// <summary>
    /// 장비정보 업데이트
    /// </summary>
    public void UpdateEquipInfo( IEquip item, bool bUp )
    {
        // Stored first so the button handlers and ReUpdate act on this item.
        m_Item = item;

        // 이름
        m_NameLabel.text = item.m_EquipInfo.name;

        // 등급
        for (int i = 0; i < m_StarGradeSprList.Length; i++)
        {
            // Example: grade 4 turns on stars 0 to 3.
            m_StarGradeSprList[i].gameObject.SetActive(item.m_EquipInfo.grade > i);
        }

        // 레벨
        int maxLevel = Singleton<DDGameDataParser>.instance.GetItemMaxLevel(item.m_EquipInfo.grade);
        // Max level shows "Max". Level 1 shows nothing. Otherwise the label is level minus one
        // with a plus sign, e.g. level 4 shows "+3".
        if (item.m_iLevel == maxLevel)
        {
            m_LevelLabel.text = "Max";
        }
        else
        {
            m_LevelLabel.text = (item.m_iLevel == 1) ? string.Empty : string.Format("+{0}", item.m_iLevel - 1);
        }

		// 착용클래스
		switch(item.m_EquipInfo.equipClass)
		{
		case DDCHARACTERCLASS_.FIGHTER_ :			m_ClassLabel.text = "骑士";				break;
		case DDCHARACTERCLASS_.ELF_ :				m_ClassLabel.text = "精灵";				break;
		case DDCHARACTERCLASS_.MAGE_ :				m_ClassLabel.text = "法师";				break;
		case DDCHARACTERCLASS_.DWARF_ :				m_ClassLabel.text = "矮人";				break;
		case DDCHARACTERCLASS_.THIEF_ :				m_ClassLabel.text = "盗贼";				break;
        case DDCHARACTERCLASS_.COMMON_:             m_ClassLabel.text = "平民";             break;
        // A class value not listed here shows "???".
        default:                                    m_ClassLabel.text = "???";              break;
		}

        // 능력치
        m_HpLabel.text              = string.Format("+{0}", item.m_EquipInfo.stats.GetStat(DDEQUIPSTAT_.Hp));
        m_AttLabel.text             = string.Format("+{0}", item.m_EquipInfo.stats.GetStat(DDEQUIPSTAT_.MeleeAttack));
        m_SkillAttackLabel.text     = string.Format("+{0}", item.m_EquipInfo.stats.GetStat(DDEQUIPSTAT_.SkillAttack));

        // 특수능력
        if (null != item.m_Ability )
        {
            m_AbilityLabel.gameObject.SetActive(true);
            m_AbilityIconSpr.gameObject.SetActive(true);
            // The ability's tooltip is used as a format string, with statValue filling {0}.
            m_AbilityLabel.text = string.Format(item.m_Ability.m_AbilityInfo.toolTip, item.m_Ability.m_AbilityInfo.statValue);
            m_AbilityIconSpr.spriteName = item.m_Ability.m_AbilityInfo.iconSpriteName;
        }
        else
        {
            m_AbilityLabel.gameObject.SetActive(false);
            m_AbilityIconSpr.gameObject.SetActive(false);
        }

        // 세트 능력
        if ( null != item.m_SetEquipInfo )
        {
            // The set tooltip is likewise a format string filled with skillStat.
            m_SetAbilityIconSpr.spriteName = item.m_SetEquipInfo.skillIcon;
            m_SetAbilityLabel.text = string.Format(item.m_SetEquipInfo.skillToolTip, item.m_SetEquipInfo.skillStat);
            int nMaxCount = item.GetMaxSetEquipCount();
            int nCharacterMountCount = item.GetCharacter_Mount_SetEquipCount();
            
            m_SetCountLabel.text = string.Format("({0}/{1})", nCharacterMountCount, nMaxCount);

            // Example: 2 of 3 set pieces mounted shows "(2/3)" in grey, and 3 of 3 shows white. A
            // max of 0 always stays grey.
            bool bActive = (nMaxCount != 0 && nMaxCount == nCharacterMountCount);
            if (bActive)
            {
                m_SetCountLabel.color = m_ActiveColor;
                m_SetAbilityLabel.color = m_ActiveColor;
                m_SetAbilityIconSpr.color = m_ActiveColor;
            }
            else
            {
                m_SetCountLabel.color = m_DisableColor;
                m_SetAbilityLabel.color = m_DisableColor;
                m_SetAbilityIconSpr.color = m_DisableColor;
            }

            m_SetAbilityLabel.gameObject.SetActive(true);
            m_SetAbilityIconSpr.gameObject.SetActive(true);
            m_SetCountLabel.gameObject.SetActive(true);
        }
        else
        {
            m_SetAbilityLabel.gameObject.SetActive(false);
            m_SetAbilityIconSpr.gameObject.SetActive(false);
            m_SetCountLabel.gameObject.SetActive(false);
        }

		// 장착/탈착
        if(item.mountCharacter)
        {
			// A mounted item offers unmount. An unmounted item whose class fits
			// UI_CharacterEquip's current target character offers mount. Any other item shows the
			// disabled mount sprite.
			m_MountSprite.gameObject.SetActive( false );
			m_UnmountSprite.gameObject.SetActive( true );
			m_MountDisableSprite.gameObject.SetActive( false );
        }
        else if(item.CheckClass(MonoSingleton<UI_CharacterEquip>.instance.m_TargetCharacter))
        {
			m_MountSprite.gameObject.SetActive( true );
			m_UnmountSprite.gameObject.SetActive( false );
			m_MountDisableSprite.gameObject.SetActive( false );
        }
        else
        {
			m_MountSprite.gameObject.SetActive( false );
			m_UnmountSprite.gameObject.SetActive( false );
			m_MountDisableSprite.gameObject.SetActive( true );
        }
        
        // 아이콘 이미지 변경
        m_EquipIconSpr.spriteName = item.m_EquipInfo.iconName;

        // 등급에 따른 프레임 변경
		string strFrameSprName = string.Empty;
		switch(item.m_EquipInfo.grade)
		{
		case 1 : strFrameSprName = "Itemicon_Border_Normal";     break;
		case 2 : strFrameSprName = "Itemicon_Border_Rare";       break;
		case 3 : strFrameSprName = "Itemicon_Border_SuperRare";  break;
		case 4 : strFrameSprName = "Itemicon_Border_Unique";     break;
		case 5 : strFrameSprName = "Itemicon_Border_SuperUnique";break;
		case 6 : strFrameSprName = "Itemicon_Border_UltraUnique";break;
		}
        m_EquipIconFrameSpr.spriteName = strFrameSprName;

		// 강화 가능여부
        int max = Singleton<DDGameDataParser>.instance.GetItemMaxLevel(item.m_EquipInfo.grade);

		// Enchanting is offered only below the grade's max level.
		if( item.m_iLevel == max )
		{
			m_EnchantSprite.gameObject.SetActive( false );
			m_EnchantDisableSprite.gameObject.SetActive( true );
		}
		else
		{
			m_EnchantSprite.gameObject.SetActive( true );
			m_EnchantDisableSprite.gameObject.SetActive( false );
		}

		// 합성 가능여부
        if (item.m_iLevel == max && (null == item.mountCharacter) && (IEquip.st_iMaxGrade != item.m_EquipInfo.grade))
        {
			// Compose is enabled only for an item at max level, not mounted, and of a grade other
			// than IEquip.st_iMaxGrade.
			m_ComposeSprite.gameObject.SetActive( true );
			m_ComposeDisableSprite.gameObject.SetActive( false );
        }
        else
        {
			m_ComposeSprite.gameObject.SetActive( false );
			m_ComposeDisableSprite.gameObject.SetActive( true );
        }

		// With bUp false, delete shows as enabled. With bUp true, the delete sprite is hidden and
		// the disabled sprite is left as it was.
		if(false == bUp)
		{
			m_DeleteSprite.gameObject.SetActive( true );
			m_DeleteDisableSprite.gameObject.SetActive( false );
		}
        else
        {
			m_DeleteSprite.gameObject.SetActive( false );
        }

        // When m_ClassSprite is null, the class icon step is skipped entirely.
        if (null != m_ClassSprite)
        {
            // CLASS_MAX_ hides the icon. COMMON_ shows the icon with an empty sprite name.
            if (DDCHARACTERCLASS_.CLASS_MAX_ == item.m_EquipInfo.equipClass)
            {
                m_ClassSprite.gameObject.SetActive(false);
            }
            else
            {
                m_ClassSprite.gameObject.SetActive(true);

                string classSpriteName = string.Empty;
                switch (item.m_EquipInfo.equipClass)
                {
                    case DDCHARACTERCLASS_.FIGHTER_: classSpriteName = "UI_Icon_Iteminfo_Knight"; break;
                    case DDCHARACTERCLASS_.ELF_: classSpriteName = "UI_Icon_Iteminfo_Archer"; break;
                    case DDCHARACTERCLASS_.DWARF_: classSpriteName = "UI_Icon_Iteminfo_Dwarf"; break;
                    case DDCHARACTERCLASS_.MAGE_: classSpriteName = "UI_Icon_Iteminfo_Magician"; break;
                    case DDCHARACTERCLASS_.THIEF_: classSpriteName = "UI_Icon_Iteminfo_Thief"; break;
                }

                m_ClassSprite.spriteName = classSpriteName;
            }
        }
    }

    public void CloseUI()
    {     
        gameObject.SetActive(false);
    }

    public void Mount()
    {
        // Mounts onto whichever character UI_CharacterEquip currently targets.
        MonoSingleton<DDInventory>.instance.Mount(m_Item, MonoSingleton<UI_CharacterEquip>.instance.m_TargetCharacter);
        _EndMount();
    }

    public void Unmount()
    {
        MonoSingleton<DDInventory>.instance.Unmount(m_Item);
        _EndUnmount();
    }

    public void Enchant()
    {
        // The panel is activated before updating, and UpdateEnchantUI hides it again when the item
        // is already at max level.
        MonoSingleton<UI_Enchant>.instance.gameObject.SetActive(true);
        MonoSingleton<UI_Enchant>.instance.UpdateEnchantUI(m_Item);
    }

    public void Compose()
    {
        MonoSingleton<UI_Compose>.instance.gameObject.SetActive(true);
        // EnableComposeUI resets the compose list and seeds it with this item.
        MonoSingleton<UI_Compose>.instance.EnableComposeUI(m_Item);
    }

    /// <summary>
    /// onPress 호출시, 장비 버리기 확인팝업을 띄웁니다.
    /// </summary>
    public void Release()
    {
        // Deletion happens only through the confirm callback of the message box.
        MonoSingleton<MessageBoxController>.instance.MessageBox(new global::EventDelegate.Callback(_ProcessRelease), string.Format("Are you sure you want to delete the '{0}'?", m_Item.m_EquipInfo.name));
    }

    void _ProcessRelease()
    {
        _BeginRelease();
    }

    void _BeginRelease()
    {
        // The order is remove, then close this panel, then refresh the inventory.
        MonoSingleton<DDInventory>.instance.RemoveEquip(m_Item);
        _EndRelease();
    }

    /// <summary>
    /// 버리기 처리
    /// </summary>
    void _EndRelease()
    {
        CloseUI();

        /// < 장착/탈착 장비 변경에 따른 UI 갱신
        if (MonoSingleton<UI_Inventory_Main>.isCreated )
        {
            if (MonoSingleton<UI_Inventory_Main>.instance.gameObject.activeSelf)
            {
                MonoSingleton<UI_Inventory_Main>.instance.UpdateInventory(INVENTORYMODE_.Normal_, null, true);
            }
        }
    }

    /// <summary>
    /// 장착 처리
    /// </summary>
    void _EndMount()
	{
		// Plays the sound first, then redraws the character list and the inventory.
		MonoSingleton<UI_CharacterEquip>.instance.PlayEquipSnd();

        /// < 장착한 캐릭터 UI 갱신합니다.
        MonoSingleton<UI_CharacterEquip>.instance.UpdateCharacterList();

        /// < 인벤토리 UI를 갱신합니다.
        MonoSingleton<UI_Inventory_Main>.instance.UpdateInventory(INVENTORYMODE_.Normal_, null, true);
    }

    void _ReUpdateAllInfoWindow()
    {
    }

    void _EndUnmount()
	{
		MonoSingleton<UI_CharacterEquip>.instance.PlayEquipSnd();

        /// < 장착 해제된 캐릭터 UI 갱신합니다.
        MonoSingleton<UI_CharacterEquip>.instance.UpdateCharacterList();

        /// < 인벤토리 UI를 갱신합니다.
        MonoSingleton<UI_Inventory_Main>.instance.UpdateInventory(INVENTORYMODE_.Normal_, null, true);
    }

    public void HideSetToolTip()
    {
        // OnDisable also calls this, so the set tooltip never stays open after the panel closes.
        m_SetToolTipPivot.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        HideSetToolTip();
    }
}
