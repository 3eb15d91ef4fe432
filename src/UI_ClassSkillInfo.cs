/*
 * Detail panel for one class skill of a character. UpdateSkillInfo fills in the icon, name,
 * tooltip and required level, then picks a single button state from the character's learned step,
 * active skills and level. Action carries out that state through DDPlayer. On success it refreshes
 * the class skill window and its buttons, this panel if it is still open, and the character
 * equipment view. The panel activates itself whenever it is updated.
 */
using UnityEngine;

public class UI_ClassSkillInfo : MonoSingleton<UI_ClassSkillInfo> {

    private DDPlayerCharacter m_TargetPlayer;
    private DDAbility m_TargetAbility;

    public UISprite m_SkillIconSprite;
    public UILabel m_SkillNameLabel;
    public UILabel m_SkillToolTipLabel;
    public UILabel m_SkillRequireLevel;

    public UILabel m_LearnCoinLabel;
    public UILabel m_LearnCashLabel;

    public UILabel m_LockedLabel;

    /// <summary>
    /// State chosen by the last UpdateSkillInfo; Action acts on it, so the two must stay in step.
    /// </summary>
    private SkillButtonState m_ButtonState;

    public UISprite[] m_FuncButtonList = new UISprite[4];

    public void UpdateSkillInfo(DDPlayerCharacter targetPlayer, DDAbility targetAbility)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        m_TargetPlayer = targetPlayer;
        m_TargetAbility = targetAbility;

        m_SkillIconSprite.spriteName = targetAbility.m_AbilityInfo.iconSpriteName;
        m_SkillNameLabel.text = targetAbility.m_AbilityInfo.charName;
        m_SkillToolTipLabel.text = GString.Append(targetAbility.m_AbilityInfo.toolTip, targetAbility.m_AbilityInfo.statValue);
        m_SkillRequireLevel.text = GString.Append("等级要求: Lv {0}", targetAbility.m_ClassSkillInfo.requireLevel);

        // 버튼 활성화 조건 체크
        int iCharacterSkillStep = m_TargetPlayer.m_iClassSkillStep;
        int[] iActiveClassSkillNumber = m_TargetPlayer.m_iActiveClassSkillNumber;
        int iAbilityStep = targetAbility.m_ClassSkillInfo.step;

        bool bEquiped = false;
        // A skill counts as equipped when its step number appears among the character's active
        // class skill numbers.
        for (int i = 0; i < iActiveClassSkillNumber.Length; i++)
        {
            // 장착중인 스킬번호와 스킬정보창의 번호가 같다. -> 시전중인 스킬이므로. 해제버튼이다.
            if (iActiveClassSkillNumber[i] == iAbilityStep)
            {
                bEquiped = true;
                break;
            }
        }

        // The checks run in order. Example with character step 2: a skill at step 2 or below is
        // Use. Step 3 is the next to learn, by coin when the character's level meets the
        // requirement and by cash otherwise. Step 4 or higher is None.
        SkillButtonState buttonState;
        if (bEquiped)
        {
            // case > release button
            buttonState = SkillButtonState.Release;
        }
        else if(iCharacterSkillStep >= iAbilityStep)
        {
            // case > use skill
            buttonState = SkillButtonState.Use;
        }
        else if(iAbilityStep > iCharacterSkillStep + 1)
        {
            // case > none button
            buttonState = SkillButtonState.None;
        }
        else if(targetAbility.m_ClassSkillInfo.requireLevel <= m_TargetPlayer.m_iLevel)
        {
            // case > buy skill by coin
            buttonState = SkillButtonState.LearnCoin;
        }
        else
        {
            // case > buy skill by cash
            buttonState = SkillButtonState.LearnCash;
        }

        m_ButtonState = buttonState;

        _ControlButtonActivate(buttonState, targetAbility.m_ClassSkillInfo.buyCoin, targetAbility.m_ClassSkillInfo.buyCash);
    }

    /// <summary>
    /// Prices are written only for the learn states. Only the button whose index equals the state's
    /// integer value is shown; when no index matches, the locked label is shown instead.
    /// </summary>
    void _ControlButtonActivate(SkillButtonState buttonState, int iBuyCoin,  int iBuyCash)
    {
        if (buttonState == SkillButtonState.LearnCoin)
        {
            m_LearnCoinLabel.text = iBuyCoin.ToString();
        }
        else if(buttonState == SkillButtonState.LearnCash)
        {
            m_LearnCashLabel.text = iBuyCash.ToString();
        }

        bool bActiveBlankButton = true;
        for (int i = 0; i < m_FuncButtonList.Length; i++)
        {
            m_FuncButtonList[i].gameObject.SetActive(i == (int)buttonState);
            if (i == (int)buttonState)
                bActiveBlankButton = false;
        }

        m_LockedLabel.gameObject.SetActive(bActiveBlankButton);
    }

    public void Action()
    {
        DDPlayer player = MonoSingleton<DDPlayer>.instance;
        // A failed learn or use returns early with no refresh; release does not check a result and
        // always refreshes.
        switch (m_ButtonState)
        {
        case SkillButtonState.LearnCoin:
            if (!player.LearnClassSkill(m_TargetPlayer, m_TargetAbility, CurrencyType.Gold))
                return;
            break;
        case SkillButtonState.LearnCash:
            if (!player.LearnClassSkill(m_TargetPlayer, m_TargetAbility, CurrencyType.Cash))
                return;
            break;
        case SkillButtonState.Use:
            if (!player.UseClassSkill(m_TargetPlayer, m_TargetAbility))
                return;
            // _OnUse and _OnRelease hide the panel, so _OnEndAction does not reopen it. After
            // learning, the panel stays open and is redrawn with its new state.
            _OnUse();
            break;
        case SkillButtonState.Release:
            player.ReleaseClassSkill(m_TargetPlayer, m_TargetAbility);
            _OnRelease();
            break;
        default:
            return;
        }
        _OnEndAction();
    }

    void _OnEndAction()
    {
        MonoSingleton<UI_ClassSkill_Main>.instance.UpdateSkillWindow(m_TargetPlayer);
        MonoSingleton<UI_ClassSkill_Main>.instance.ReUpdateSkillButtons();
        if(gameObject.activeSelf)
        {
            UpdateSkillInfo(m_TargetPlayer, m_TargetAbility);
        }

        MonoSingleton<UI_CharacterEquip>.instance.UpdateClassSkill();
        MonoSingleton<UI_CharacterEquip>.instance.UpdateStats();
    }

    void _OnUse()
    {
		gameObject.SetActive (false);
    }

    void _OnRelease()
    {
		gameObject.SetActive (false);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

}
