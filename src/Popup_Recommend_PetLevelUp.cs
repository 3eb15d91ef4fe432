/*
 * Offers to level up a pet that has upgrade stacks, showing its icon, grade, class, level, stack
 * count and the cost looked up by grade and level. Upgrading goes through DDPlayer.UpgradePet. On
 * success the pet upgrade animation plays and its callback checks the same pet again, so the popup
 * refreshes until the stacks run out and then closes. Closing ends the game result scene unless
 * that screen's enchant check returns true.
 */
using UnityEngine;

public class Popup_Recommend_PetLevelUp : MonoBehaviour
{
    public UISprite m_PetSprite;

    public UISprite m_GradeSprite;
    public UISprite m_ClassSprite;

    public UILabel m_LevelLabel;
    public UILabel m_DescLabel;

    public UILabel m_StackCountLabel;

    public UILabel m_PriceLabel;

    public UISprite m_CurrencyIcon;

    private DDPetInfo m_Info;

    private int m_iPrice;

    private CurrencyType m_Currency = CurrencyType.Gold;

    public Popup_Recommend_Enchant m_RecommendEnchant_UI;

    /// <summary>
    /// Zero stacks close the popup, which may also end the result scene; any other count shows or
    /// refreshes it.
    /// </summary>
    public void CheckUpgradeable_CapturePet(DDPetInfo info)
    {
        if (info.upgradeStack == 0)
        {
            Close();
            return;
        }

        UpdateUI(info);
    }

    public void UpdateUI(DDPetInfo info)
    {
        gameObject.SetActive(true);

        m_PetSprite.spriteName = info.iconSpriteName;

        // Grades other than 1 and 2 leave the previous sprite in place.
        switch (info.grade)
        {
            case 1:
                m_GradeSprite.spriteName = "UI_Icon_Normal";
                break;
            case 2:
                m_GradeSprite.spriteName = "UI_Icon_Rare";
                break;
        }

        switch (info.petClass)
        {
            case PETCLASS_.Attacker_:
                m_ClassSprite.spriteName = "UI_Icon_Iteminfo_PetWarrior";
                break;
            case PETCLASS_.Helper_:
                m_ClassSprite.spriteName = "UI_Icon_Iteminfo_PetHelper";
                break;
        }

        m_LevelLabel.text = GString.Append("Lv. {0}", info.level);

        m_StackCountLabel.text = info.upgradeStack.ToString();

        // Details
        DDPetUpgradeInfo upgradeInfo = Singleton<DDGameDataParser>.instance.GetPetUpgradeInfo(info.grade, info.level);
        m_Currency = upgradeInfo.currency;
        m_iPrice = upgradeInfo.upgradeCost;

        m_PriceLabel.text = m_iPrice.ToString();
        m_CurrencyIcon.spriteName = Singleton<DDGameDataParser>.instance.GetCurrencyIconName(upgradeInfo.currency);

        m_Info = info;
    }

    void OpenGameResultCashShop()
    {
        MonoSingleton<MessageBoxController>.instance.m_CashShopUI.UpdateShop(UI_CashShop.ShopType.Gold);
    }

    public void ClickUpgradePet()
    {
        _BeginUpgradePet();
    }

    void _BeginUpgradePet()
    {
        // The animation starts only when UpgradePet reports success; otherwise the popup stays as
        // it is.
        if (MonoSingleton<DDPlayer>.instance.UpgradePet(m_Info))
            _EndUpgradePet();
    }

    void _EndUpgradePet()
    {
        Acting_PetUpgrade.StartPetUpgradeAct(m_Info, _EndActCallBack);
    }

    void _EndActCallBack()
    {
        CheckUpgradeable_CapturePet(m_Info);
    }

    public void Close()
    {
        gameObject.SetActive(false);

        // The scene ends only when the game result screen's enchant check returns false.
        if (!MonoSingleton<UI_GameResult>.instance.CheckEnchantAble())
            MonoSingleton<UI_GameResult>.instance.EndGameResultScene();
    }
}
