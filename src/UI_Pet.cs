/*
 * Pet collection screen: a grid with one button per pet ID, where button i-1 shows pet ID i, plus
 * a detail panel for the selected pet with mount, remove and upgrade actions. The selected button,
 * the selected number and the scroll position are static, so they outlive disabling and new
 * instances. Awake sets them only when nothing is selected yet and scrolls near that pet's row.
 * OnDisable saves the scroll state, and OnEnable redraws the buttons and the details. Every action
 * ends by redrawing the buttons and the same pet's details.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 
///  펫 보는곳
///  
///  구조
///  UI
///   - ScrollView
///   - 보유 하고 있는 펫 리스트.
///   
/// </summary>
public class UI_Pet : MonoSingleton<UI_Pet>
{
    public UIScrollView m_PetScrollView;

    /// <summary>
    /// Taken from the scroll view on the first CalculatePosition call.
    /// </summary>
    private UIPanel m_ScrollViewPanel;

    public Button_Pet[] m_ButtonList;

    /// <summary>
    /// Static, so the selection outlives this component; once it is set, CalculatePosition
    /// reapplies the saved scroll state instead of computing a new one.
    /// </summary>
    static Button_Pet m_SelectedButton;

    static Vector3 m_vScrollViewPos;
    static Vector2 m_vScrollViewOffset;

    public UISprite m_SprUnknown;
    public UILabel m_PetIDLabel;

    public UISprite m_IconSprite;
    public UILabel m_PetNameLabel;

    public UISprite m_ClassSprite;
    public UILabel m_ClassLabel;

    public UISprite m_GradeSpr;

    public UILabel m_LevelLabel;
    public UILabel m_StackLabel;
    public UISprite[] m_StackSprites;
    public Transform m_StackSpritesPivot;

    public UISprite m_EquipSprite;

    public UILabel m_CatchDescriptionLabel;
    public UILabel m_AttackDescriptionLabel;
    public UILabel m_ComboAttackDescriptionLabel;

    public UISprite m_UpgradeCurrencyIcon;
    public UILabel m_PriceLabel;

    public UISprite m_UseButtonSprite;
    public UILabel m_UseButtonLabel;

    public UITweener m_LevelUpTweener;

    private DDPetInfo m_PetInfo;
    private ObscuredInt m_iUpgradeCost;
    private CurrencyType m_UpgradeCurrency = CurrencyType.Gold;

    private bool m_bEquiped;

    /// <summary>
    /// One-based number of the selected pet, matching pet IDs; -1 until a selection is made.
    /// </summary>
    static int m_iSelectedPetNumber = -1;

    protected override void Awake()
    {
        CalculatePosition();
    }

    /// <summary>
    /// Picks the starting selection and returns its zero-based button index. The order is: the
    /// mounted pet; else the last pet ID flagged new; else the highest level, with the lowest ID
    /// winning ties; else the first button. Pet IDs must lie between 1 and the button count.
    /// </summary>
    int _SetSelectedButton()
    {
        DDPlayer player = MonoSingleton<DDPlayer>.instance;
        if (player.m_Pet != null)
        {
            int iPetID = player.m_Pet.m_PetInfo.petID;

            // 캐릭터에 펫이 장착되어 있을경우 장착되어있는 펫 표시
            m_SelectedButton = m_ButtonList[iPetID - 1];
            return iPetID - 1;
        }
        else
        {
            // 펫이 없을경우 새로 먹은 펫 -> 가장 높은 레벨의 펫으로 표시.
            int iMaxLength = m_ButtonList.Length;


            // 새로 먹은 펫과, 레벨을 가장 높은 펫을 찾아두기.
            // 새로 먹은 펫 
            int iNewPetIndex = 0;

            // 레벨이 가장 높은 펫
            int iHighestLevelPetIndex = 0;
            int iHighestLevel = 0;

            // Runs over pet IDs 1 to the button count, so a later new pet replaces an earlier one.
            for (int i = 1; i <= iMaxLength; i++)
            {
                DDPetInfo petInfo = Singleton<DDGameDataParser>.instance.GetPetInfo_PetID(i);

                if (petInfo == null)
                    continue;

                if (petInfo.checkNew)
                    iNewPetIndex = i;

                if (petInfo.level > iHighestLevel)
                {
                    iHighestLevel = petInfo.level;
                    iHighestLevelPetIndex = i;
                }
            }

            if (iNewPetIndex != 0)
            {
                m_SelectedButton = m_ButtonList[iNewPetIndex - 1];
                return iNewPetIndex - 1;
            }
            else if (iHighestLevelPetIndex != 0)
            {
                m_SelectedButton = m_ButtonList[iHighestLevelPetIndex - 1];
                return iHighestLevelPetIndex - 1;
            }
            else
            {
                // 그냥 0번.
                m_SelectedButton = m_ButtonList[0];
                return 0;
            }
        }

    }

    public void CalculatePosition()
    {
        if (m_ScrollViewPanel == null)
        {
            m_ScrollViewPanel = m_PetScrollView.GetComponent<UIPanel>();
        }

        // Scroll values are computed only when there is no selection; otherwise the static values
        // saved by OnDisable are applied again.
        if (m_SelectedButton == null)
        {
            int iPetNumber = _SetSelectedButton();

            m_iSelectedPetNumber = iPetNumber + 1;

            // Four pets per row, with row 0 clamped to 1 and row 7 to 6 before stepping back one
            // row. Example: index 9 is row 2, which gives a step of 1, a scroll y of 157 and a
            // clip offset y of -89. Index 0 gives a step of 0, y 27 and offset 41.
            int iPetRow = iPetNumber / 4;

            if (iPetRow == 0)
                iPetRow = 1;
            else if (iPetRow == 7)
                iPetRow = 6;

            iPetRow -= 1;

            float yDist = 130.0f;

            Vector3 shiftPos = new Vector3(0.0f, yDist, 0.0f);
            Vector2 shiftVector = new Vector2(0.0f, yDist);

            // Position and clip offset move by the same amount in opposite directions.
            m_vScrollViewPos = new Vector3(0.0f, 27.0f, 0.0f) + (iPetRow * shiftPos);
            m_vScrollViewOffset = new Vector2(0.0f, 41.0f) - (iPetRow * shiftVector);
        }

        m_PetScrollView.transform.localPosition = m_vScrollViewPos;
        m_ScrollViewPanel.clipOffset = m_vScrollViewOffset;

        m_PetScrollView.UpdatePosition();
    }

    void OnEnable()
    {
        UpdateButtons();

        // Relies on Awake having set m_SelectedButton, and redraws using the stored number.
        UpdatePetInfo(m_iSelectedPetNumber, m_SelectedButton.petInfo);
    }

    void OnDisable()
    {
        // Saves where the user scrolled so that reopening the screen restores it.
        m_vScrollViewOffset = m_ScrollViewPanel.clipOffset;
        m_vScrollViewPos = m_PetScrollView.transform.localPosition;
    }

    public void UpdateButtons()
    {
        int iLength = m_ButtonList.Length;

        for (int i = 1; i <= iLength; i++)
        {
            // Button i-1 gets pet ID i and that ID's info, which may be null.
            m_ButtonList[i - 1].UpdateIcon(i, Singleton<DDGameDataParser>.instance.GetPetInfo_PetID(i));
        }
    }

    /// <summary>
    /// Moves the highlight from the old button to button iPetNumber-1, since the number is
    /// one-based. Pets with no info or at level 0 get the unknown layout and stop here; when info
    /// is missing, the button's placeholder name is used.
    /// </summary>
    public void UpdatePetInfo(int iPetNumber, DDPetInfo petInfo)
    {
        m_PetInfo = petInfo;

        // 기존 선택되어있던 버튼을 없애줌
        if (m_SelectedButton != null) m_SelectedButton.m_SelectSpr.gameObject.SetActive(false);
        m_SelectedButton = m_ButtonList[iPetNumber - 1];
        m_SelectedButton.m_SelectSpr.gameObject.SetActive(true);

        m_iSelectedPetNumber = iPetNumber;

        if (petInfo == null || petInfo.level == 0)
        {
            // 못먹은 펫
            string name = petInfo == null ? m_SelectedButton.m_strTempPetName : petInfo.name;
            UpdateEmptyPetInfo(iPetNumber, name);
            
            return;
        }

        m_SprUnknown.gameObject.SetActive(false);
        m_IconSprite.gameObject.SetActive(true);
        m_IconSprite.spriteName = petInfo.iconSpriteName;

        // The {0:000} format pads to three digits, for example pet 7 shows as No. 007.
        m_PetIDLabel.text = GString.Append("No. {0:000}", iPetNumber);

        m_PetNameLabel.text = petInfo.name;

        m_ClassLabel.gameObject.SetActive(true);
        m_ClassSprite.gameObject.SetActive(true);
        switch(petInfo.petClass)
        {
            case PETCLASS_.Attacker_:
                m_ClassLabel.text = "攻击类型";
                m_ClassSprite.spriteName = "UI_Icon_Iteminfo_PetWarrior";
                break;
            case PETCLASS_.Helper_:
                m_ClassLabel.text = "辅助";
                m_ClassSprite.spriteName = "UI_Icon_Iteminfo_PetHelper";
                break;
        }

        m_LevelLabel.gameObject.SetActive(true);
        m_LevelLabel.text = petInfo.level.ToString();

        bool bEquiped = false;
        // Equipped means the player's pet holds this same info object.
        if (MonoSingleton<DDPlayer>.instance.m_Pet != null && MonoSingleton<DDPlayer>.instance.m_Pet.m_PetInfo == petInfo)
        {
            bEquiped = true;
        }

        m_EquipSprite.gameObject.SetActive(bEquiped);

        if (petInfo.upgradeStack != 0)
        {
            m_StackLabel.gameObject.SetActive(true);
            m_StackSpritesPivot.gameObject.SetActive(true);

            // Shows the first upgradeStack sprites with the pet's icon and hides the rest.
            // Example: 2 stacks with 5 sprites show sprites 0 and 1.
            for (int i = 0; i < m_StackSprites.Length; i++)
            {
                m_StackSprites[i].gameObject.SetActive(i < petInfo.upgradeStack);

                if (i < petInfo.upgradeStack)
                {
                    m_StackSprites[i].spriteName = petInfo.iconSpriteName;
                }
            }
        }

        else
        {
            // The count label stays visible at zero stacks; only the sprite row hides.
            m_StackLabel.gameObject.SetActive(true);
            m_StackSpritesPivot.gameObject.SetActive(false);
        }

        m_StackLabel.text = petInfo.upgradeStack.ToString();

        m_CatchDescriptionLabel.text = petInfo.catchDescription;
        m_AttackDescriptionLabel.text = GString.Append(petInfo.attackDescription, petInfo.finalStat, petInfo.finalActCycle);
        m_ComboAttackDescriptionLabel.text = GString.Append(petInfo.comboAttackDescription, petInfo.finalStat, petInfo.finalActCycle);


        m_UseButtonSprite.gameObject.SetActive(true);
        m_UseButtonLabel.text = bEquiped ? "卸下宠物" : "装备宠物";

        // Detail
        DDPetUpgradeInfo upgradeInfo = Singleton<DDGameDataParser>.instance.GetPetUpgradeInfo(petInfo.grade, petInfo.level);
        // Level 9 or zero stacks hides the price. Otherwise the level-up tween plays and the cost
        // and currency from the grade and level table are shown.
        if (petInfo.level == 9 || petInfo.upgradeStack == 0)
        {
            m_PriceLabel.gameObject.SetActive(false);
        }
        else
        {
            m_PriceLabel.gameObject.SetActive(true);

            m_LevelUpTweener.PlayForward();

            m_iUpgradeCost = upgradeInfo.upgradeCost;
            m_UpgradeCurrency = upgradeInfo.currency;

            m_PriceLabel.text = m_iUpgradeCost.ToString();
            m_UpgradeCurrencyIcon.spriteName = Singleton<DDGameDataParser>.instance.GetCurrencyIconName(m_UpgradeCurrency);
        }

        // ClickUseButton reads this to choose between removing and mounting.
        m_bEquiped = bEquiped;

        // Grade
        m_GradeSpr.gameObject.SetActive(true);
        switch (petInfo.grade)
        {
            case 1:
                m_GradeSpr.spriteName = "UI_Icon_Normal";
                break;
            case 2:
                m_GradeSpr.spriteName = "UI_Icon_Rare";
                break;
        }
    }

    public void ClickUpgradeButton()
    {
        // The screen is redrawn only when UpgradePet reports success.
        if (MonoSingleton<DDPlayer>.instance.UpgradePet(m_PetInfo))
            _EndProcess();
    }

    public void ClickUseButton()
    {
        if (m_bEquiped)
            _BeginRemove();
        else
            _BeginMount();
    }

    void _BeginMount()
    {
        MonoSingleton<DDPlayer>.instance.UsePet(m_PetInfo);
        _EndProcess();
    }

    void _BeginRemove()
    {
        // Passing null removes the current pet.
        MonoSingleton<DDPlayer>.instance.UsePet(null);
        _EndProcess();
    }

    void _EndProcess()
    {
        // Redraws from the kept number and info so the same pet stays selected.
        UpdateButtons();
        UpdatePetInfo(m_iSelectedPetNumber, m_PetInfo);
    }

    /// <summary>
    /// Layout for a pet not yet caught: unknown icon, number and name only, with the stats, price
    /// and use button hidden.
    /// </summary>
    public void UpdateEmptyPetInfo(int iPetNumber, string strTempPetName)
    {
        
        m_SprUnknown.gameObject.SetActive(true);
        m_IconSprite.gameObject.SetActive(false);

        m_PetIDLabel.text = GString.Append("No. {0:000}", iPetNumber);

        m_PetNameLabel.text = strTempPetName;

        m_ClassSprite.gameObject.SetActive(false);
        m_ClassLabel.gameObject.SetActive(false);
        m_GradeSpr.gameObject.SetActive(false);

        m_LevelLabel.gameObject.SetActive(false);

        m_StackLabel.gameObject.SetActive(false);
        m_StackSpritesPivot.gameObject.SetActive(false);

        m_EquipSprite.gameObject.SetActive(false);

        m_CatchDescriptionLabel.text = "???";
        m_AttackDescriptionLabel.text = string.Empty;
        m_ComboAttackDescriptionLabel.text = "???";

        m_PriceLabel.gameObject.SetActive(false);

        m_UseButtonSprite.gameObject.SetActive(false);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
