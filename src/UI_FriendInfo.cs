/*
 * Shows a friend's hero in a panel by fetching it from GameServer as JSON and rebuilding it as a
 * local character with its items. UpdateUI stores the friend's login id, character id and name;
 * _BeginInfo then deserializes the answer into m_FriendHero, and _EndInfo hands over to
 * UpdateFriendInfo, which builds m_TargetCharacter and fills the name, grade, level, equipment,
 * stats and weapon-skill widgets. The later update methods all read m_TargetCharacter, so
 * UpdateFriendInfo has to run before them. Disabling the panel destroys both the temporary
 * character and the panel itself.
 */
using UnityEngine;
using System.Text.Json;
public class UI_FriendInfo : MonoSingleton<UI_FriendInfo> {

    public UITexture	m_PlayerIcon;
	public UILabel		m_PlayerLabel;

    public UILabel m_CharacterNicknameLabel;
    public UILabel m_CharacterNameLabel;
    public UISprite[] m_CharacterGradeSpr; // 오른쪽 상단에 보여지는 등급
    public UISprite m_CharacterIconSpr; // 오른쪽 상단의 캐릭터 아이콘

    public UILabel m_NowLevelLabel;
    public UILabel m_MaxLevelLabel;


    public Button_ItemIcon		m_HeadEquipIcon;
	public Button_ItemIcon		m_BodyEquipIcon;
	public Button_ItemIcon		m_WeaponEquipIcon;
    
    // 능력치
    public UILabel m_HpLabel;
    public UILabel m_AddHpLabel;
    public UILabel m_AttLabel;
    public UILabel m_AddAttLabel;
    public UILabel m_RecoveryLabel;
    public UILabel m_AddRecoveryLabel;

    public UILabel m_TitleInfo; // 칭호

    /// <summary>
    /// Character built from the friend's data by UpdateFriendInfo; this panel owns it and destroys
    /// it in OnDisable.
    /// </summary>
    DDPlayerCharacter m_TargetCharacter = null;

    string m_strLoginGUID;
    uint m_iChrID;
    string m_strPlayerName;

    // 스팩 시트
    public UISprite    m_SWSSkillIcon;
    public UILabel		m_SWSSkillNameLabel;

    public UISprite[] m_ClassSkillIconList = new UISprite[4];
    

    public GameObject m_SWSPowPivot;

    public GameObject m_SetItemPivot;

    public UISprite m_SetAbilIcon;
    public UILabel m_SetAbilNameLabel;

    public void Close()
	{
		gameObject.SetActive(false);
	}

    public bool IsFriendInfoActive
    {
        get { return gameObject.activeSelf; }
    }

    /// <summary>
    /// Registers this object as the singleton instance before loading, since the panel destroys
    /// itself on disable and a new instance may take its place.
    /// </summary>
    public void UpdateUI(string strLoginGUID, uint iChrID, string strPlayerName)
    {
        MonoSingleton<UI_FriendInfo>.instance = this;

        m_strLoginGUID = strLoginGUID;
        m_iChrID = iChrID;
        m_strPlayerName = strPlayerName;
        _BeginInfo();
    }

    /// <summary>
    /// Deserialized server answer; UpdateFriendInfo reads its id, level and items.
    /// </summary>
    CHR_INFO m_FriendHero;

    void _BeginInfo()
    {
        // IncludeFields is set because System.Text.Json skips public fields by default, so without
        // it the fields of CHR_INFO would stay unset.
        m_FriendHero = JsonSerializer.Deserialize<CHR_INFO>(GameServer.GetFriendHero(m_strLoginGUID, m_iChrID), new JsonSerializerOptions { IncludeFields = true });
        _EndInfo();
    }

    void _EndInfo()
    {
        UpdateFriendInfo();
    }

    void OnDisable()
    {
        // A destroyed Unity object compares false, so this check also skips a character that is
        // already gone.
        if(m_TargetCharacter)
        {
            Destroy(m_TargetCharacter.gameObject);
        }

        MonoSingleton<MessageBoxController>.instance.ApplyCameraEnable(false);

        // The panel destroys itself on every disable, so each showing needs a fresh instance.
        Destroy(gameObject);
    }



    void UpdateFriendInfo()
    {
        // The friend's hero wears the answer's items; it is in no list of the player's.
        m_TargetCharacter = MonoSingleton<DDPlayer>.instance.CreateCharacter(m_FriendHero.id, m_FriendHero.level);
        // Each item goes into the slot named by its part; a later item of the same part replaces
        // an earlier one, and any part other than head, body or weapon gets no slot.
        foreach (ItemData data in m_FriendHero.items)
        {
            IEquip item = new IEquip(data.index, data.id, data.level, data.exp);
            item.mountCharacter = m_TargetCharacter;
            switch (item.m_EquipInfo.part)
            {
            case DDEQUIPPART_.HEAD_: m_TargetCharacter.m_EquipSystem.m_Head = item; break;
            case DDEQUIPPART_.BODY_: m_TargetCharacter.m_EquipSystem.m_Body = item; break;
            case DDEQUIPPART_.WEAPON_: m_TargetCharacter.m_EquipSystem.m_Weapon = item; break;
            }
        }
        DDCharacterInfo info = m_TargetCharacter.m_CharacterInfo;
        m_PlayerLabel.text = m_strPlayerName;
        m_CharacterNicknameLabel.text = info.alias;
        m_CharacterNameLabel.text = info.name;
        m_CharacterIconSpr.spriteName = info.iconPath;
        // One sprite per grade step: with grade 3 and five sprites, indices 0 to 2 are shown and 3
        // and 4 hidden.
        for (int i = 0; i < m_CharacterGradeSpr.Length; ++i)
        {
            m_CharacterGradeSpr[i].gameObject.SetActive(info.grade > i);
        }
        m_NowLevelLabel.text = m_TargetCharacter.m_iLevel.ToString();
        m_MaxLevelLabel.text = "/" + Singleton<DDGameDataParser>.instance.GetCharacterMaxLevel(info.grade);
        UpdateEquip();
        UpdateStats();
        UpdateSpecifyWeaponSkillInfo();
    }

    void UpdateEquip()
    {
        m_HeadEquipIcon.UpdateEquip(m_TargetCharacter.m_EquipSystem.m_Head);
        m_BodyEquipIcon.UpdateEquip(m_TargetCharacter.m_EquipSystem.m_Body);
        m_WeaponEquipIcon.UpdateEquip(m_TargetCharacter.m_EquipSystem.m_Weapon);
    }

    /// <summary>
    /// Stats are recomputed first; each pair of labels then shows the level base value and the
    /// difference the final stat adds. Base Hp 500 with a final 620 gives "500" and "+120", and a
    /// difference of 0 empties the bonus label.
    /// </summary>
    public void UpdateStats()
    {
        m_TargetCharacter.UpdateStats_OnlyCharacter();

        _SetTextToLabel(m_HpLabel, m_TargetCharacter.m_CharacterInfo.originalLevelStats.GetStat(DDSTAT_.Hp).ToString());

        int iAddStat = m_TargetCharacter.GetFinalStat(DDSTAT_.Hp) - m_TargetCharacter.m_CharacterInfo.originalLevelStats.GetStat(DDSTAT_.Hp);
        _SetTextToLabel(m_AddHpLabel, iAddStat == 0 ? string.Empty : string.Format("+{0}",iAddStat.ToString()));

        _SetTextToLabel(m_AttLabel, m_TargetCharacter.m_CharacterInfo.originalLevelStats.GetStat(DDSTAT_.MeleeAttack).ToString());
        iAddStat = m_TargetCharacter.GetFinalStat(DDSTAT_.MeleeAttack) - m_TargetCharacter.m_CharacterInfo.originalLevelStats.GetStat(DDSTAT_.MeleeAttack);
        _SetTextToLabel(m_AddAttLabel, iAddStat == 0 ? string.Empty : string.Format("+{0}", iAddStat.ToString()));

        _SetTextToLabel(m_RecoveryLabel, m_TargetCharacter.m_CharacterInfo.originalLevelStats.GetStat(DDSTAT_.Recovery).ToString());
        iAddStat = m_TargetCharacter.GetFinalStat(DDSTAT_.Recovery) - m_TargetCharacter.m_CharacterInfo.originalLevelStats.GetStat(DDSTAT_.Recovery);
        _SetTextToLabel(m_AddRecoveryLabel, iAddStat == 0 ? string.Empty : string.Format("+{0}", iAddStat.ToString()));
    }

   

    /// <summary>
    /// Assigns only when the text differs, so an unchanged label is not written again.
    /// </summary>
    void _SetTextToLabel(UILabel label, string strText)
    {
        if (label.text == strText)
            return;

        label.text = strText;
    }


    public void UpdateClassSkill()
    {
    }

    /// <summary>
    /// With no specify-weapon ability, the icon and name are hidden. Otherwise they show the
    /// character's weapon skill, and the power pivot appears only when that skill's id differs from
    /// the character's own weaponSkillNumber.
    /// </summary>
    public void UpdateSpecifyWeaponSkillInfo()
    {
        if (m_TargetCharacter.m_EquipSystem.m_SpecifyWeaponAbility == null)
        {
            m_SWSSkillNameLabel.gameObject.SetActive(false);
            m_SWSSkillIcon.gameObject.SetActive(false);
        }
        else
        {
            m_SWSSkillIcon.gameObject.SetActive(true);
            m_SWSSkillNameLabel.gameObject.SetActive(true);
            m_SWSSkillNameLabel.color = Color.white;
            m_SWSPowPivot.gameObject.SetActive(m_TargetCharacter.m_CharacterInfo.weaponSkillNumber != m_TargetCharacter.m_SpecifyWeaponSkill.m_AbilityInfo.id);
            
            m_SWSSkillIcon.spriteName = m_TargetCharacter.m_SpecifyWeaponSkill.m_AbilityInfo.iconSpriteName;
            m_SWSSkillNameLabel.text = m_TargetCharacter.m_SpecifyWeaponSkill.m_AbilityInfo.charName;
        }
    }

    /// <summary>
    /// Takes the largest mounted set count among the three slots, skipping empty slots and items
    /// whose max set count is 0; the set pivot is then hidden.
    /// </summary>
    public void UpdateSetEquipInfo()
    {
        int iMaxSetEquipCount = 0;
        IEquip equip = m_TargetCharacter.m_EquipSystem.m_Head;
        if(equip != null)
        {
            if(equip.GetMaxSetEquipCount() != 0)
            {
                if(equip.GetCharacter_Mount_SetEquipCount() > iMaxSetEquipCount)
                {
                    iMaxSetEquipCount = equip.GetCharacter_Mount_SetEquipCount();
                }
            }
        }

        equip = m_TargetCharacter.m_EquipSystem.m_Body;
        if (equip != null)
        {
            if (equip.GetMaxSetEquipCount() != 0)
            {
                if (equip.GetCharacter_Mount_SetEquipCount() > iMaxSetEquipCount)
                {
                    iMaxSetEquipCount = equip.GetCharacter_Mount_SetEquipCount();
                }
            }
        }

        equip = m_TargetCharacter.m_EquipSystem.m_Weapon;
        if (equip != null)
        {
            if (equip.GetMaxSetEquipCount() != 0)
            {
                if (equip.GetCharacter_Mount_SetEquipCount() > iMaxSetEquipCount)
                {
                    iMaxSetEquipCount = equip.GetCharacter_Mount_SetEquipCount();
                }
            }
        }

        m_SetItemPivot.gameObject.SetActive(false);
        
    }
}
