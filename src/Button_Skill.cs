/*
 * Drives one skill slot button. UpdateSkillButton caches the ability and its owner, hides the slot
 * when no ability is given, and otherwise fills in the name, required level, icon and mounted
 * marker; ReUpdate repeats this from the cached pair. A click goes to an enclosing
 * UI_SelectClassSkill window when there is one, and otherwise to the class skill main and info
 * singletons.
 */
using UnityEngine;

public class Button_Skill : MonoBehaviour {

    public UISprite m_IconSprite;

    public UILabel m_LvLabel;
    public UILabel m_SkillNameLabel;

    public UISprite m_LockSprite;

    private DDAbility m_TargetAbility;
    private DDPlayerCharacter m_Player;

    public GameObject m_SelectedSymbol;

    public GameObject m_ActivateSymbol;

    public void UpdateSkillButton(DDAbility ability, DDPlayerCharacter player)
    {
        // Both references are stored before the null check, so a later ReUpdate with a null
        // ability keeps the slot hidden.
        m_Player = player;
        m_TargetAbility = ability;
        gameObject.SetActive(ability != null);

        if (ability == null)
            return;

        DDAbilityInfo abilityInfo = ability.m_AbilityInfo;
        DDClassAbilityInfo classAbilityInfo = ability.m_ClassSkillInfo;

        if (m_SkillNameLabel != null)
        {
            m_SkillNameLabel.text = abilityInfo.charName;
        }

        if (m_LvLabel != null)
        {
            m_LvLabel.text = GString.Append("Lv. {0}", classAbilityInfo.requireLevel);
        }

        m_IconSprite.spriteName = abilityInfo.iconSpriteName;
        // The icon's UIButton normal sprite is set as well, keeping it in step with the displayed
        // sprite.
        m_IconSprite.GetComponent<UIButton>().normalSprite = abilityInfo.iconSpriteName;
        // The lock marker is always hidden here; nothing in this method shows it.
        m_LockSprite.gameObject.SetActive(false);

        if (m_ActivateSymbol != null)
        {
            m_ActivateSymbol.gameObject.SetActive(ability.mounted);
        }
    }

    public void SetSelectedSymbol(bool bSelect)
    {
        m_SelectedSymbol.SetActive(bSelect);
    }

    public void ReUpdate()
    {
        UpdateSkillButton(m_TargetAbility, m_Player);
    }

    public void OnClick()
    {
        // A parent selection window takes priority and ends the click there; only without one are
        // the two singletons updated, the main window first with this button's transform.
        UI_SelectClassSkill selectWindow = GetComponentInParent<UI_SelectClassSkill>();
        if (selectWindow != null)
        {
            selectWindow.UpdateSkillInfo(m_TargetAbility);
            return;
        }
        MonoSingleton<UI_ClassSkill_Main>.instance.OnSelectSkill(transform);
        MonoSingleton<UI_ClassSkillInfo>.instance.UpdateSkillInfo(m_Player, m_TargetAbility);
    }

    public void SetActivateSymbol(bool bSelect)
    {
        m_ActivateSymbol.gameObject.SetActive(bSelect);
    }

	
}
