/*
 * Runs the compose screen, which holds up to two chosen equipment items, shows their icons, cost
 * and currency, and performs the compose once it is confirmed. EnableComposeUI empties the list,
 * adds the starting item and switches the inventory into compose mode. Later picks arrive through
 * AddComposeUI and RemoveComposeUI, and each one redraws through UpdateComposeUI, which takes cost
 * and currency from the first listed item. PopupConfirm opens the warning only when the player can
 * pay. StartCompose fades out, calls DDInventory.Compose with both items, closes the panels and
 * plays the blacksmith animation, whose callback fades the screen back in.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

///////////////////////////////////////////////////////////////////////////////////////////////////
public class UI_Compose : MonoSingleton<UI_Compose> {

    /// <summary>
    /// UpdateComposeUI fills slot i with the i-th listed item, so this array needs at least two
    /// entries to cover the two-item cap.
    /// </summary>
    public Button_ItemIcon[]	m_EquipIconList;		//!< 장비 아이콘 리스트
    public UILabel				m_GoldLabel;			//!< 골드 라벨
    public UISprite				m_CurrencyIcon;			//!< 재화 아이콘
    public UISprite				m_StartComposeSpr;		//!< 합성하기 : 활성화
    public UISprite				m_DisableStartComposeSpr;//!< 합성하기 : 비활성화
    public GameObject           m_ConfirmPopup;         //!< 승급 경고창

    /// <summary>
    /// Set only by UpdateComposeUI from the first listed item, or Gold when the list is empty.
    /// </summary>
    CurrencyType		        m_Currency;				//!< 합성 재화 종류
    /// <summary>
    /// Ordered picks, capped at two by AddComposeUI. Index 0 sets cost and currency and is passed
    /// to Compose first.
    /// </summary>
    List<IEquip>				m_ComposeEquipList = new List<IEquip>();			//!< 합성 장비 리스트
    /// <summary>
    /// Like m_Currency, this reflects the list as of its last redraw, and PopupConfirm and
    /// _BeginCompose read it.
    /// </summary>
    ObscuredInt	 				m_iGold = 0;			//!< 합성 재화 양

    /// <summary>
    /// Returns the live list, so a caller's changes to it skip the redraw.
    /// </summary>
    public List<IEquip> composeEquipList
    { get { return m_ComposeEquipList; } }

    public void PopupConfirm()
    {
        // Uses the currency and amount stored at the last redraw. When the purchase check fails,
        // nothing opens and no message is shown here.
        bool bBuy = MonoSingleton<DDPlayer>.instance.CheckAvailablePurchase
        (
            (uint)m_Currency,
            m_iGold
        );
        if (false == bBuy)
            return;

        m_ConfirmPopup.SetActive(true);
    }

    public bool AddComposeUI(IEquip target)
    {
        // A third pick is refused with false and the list stays as it was.
        if (2 <= m_ComposeEquipList.Count)
        {
            return false;
        }
        
        m_ComposeEquipList.Add(target);
        UpdateComposeUI();

        return true;
    }

    public void RemoveComposeUI(IEquip target)
    {
        // Removing an item that is not listed leaves the list unchanged, but the redraw still
        // runs.
        m_ComposeEquipList.Remove(target);
        UpdateComposeUI();
    }

    /// <summary>
    /// 예외처리 때문에 강제로 CLEAR
    /// </summary>
    public void Clear()
    {
        // Hides the icons and empties the list without resetting cost or buttons. EnableComposeUI
        // relies on the AddComposeUI call that follows to redraw them.
        for (int i = 0; i < m_EquipIconList.Length; i++)
        {
            m_EquipIconList[i].gameObject.SetActive(false);
        }

        m_ComposeEquipList.Clear();
    }

    /// <summary>
    /// 합성 업데이트
    /// </summary>
    /// <param name="target"></param>
    public void EnableComposeUI(IEquip target)
    {
        Clear();
        // The list was just emptied, so this add always succeeds and puts target at index 0, where
        // it sets cost and currency.
        AddComposeUI(target);

        MonoSingleton<UI_Inventory_Main>.instance.UpdateInventory(INVENTORYMODE_.Compose_, target, false);
    }

    public void UpdateComposeUI()
    {
        // The start sprite shows only with exactly two picks. With zero or one pick the disabled
        // sprite shows instead.
        if (2 == m_ComposeEquipList.Count)
        {
            m_DisableStartComposeSpr.gameObject.SetActive(false);
            m_StartComposeSpr.gameObject.SetActive(true);
        }
        else
        {
            m_DisableStartComposeSpr.gameObject.SetActive(true);
            m_StartComposeSpr.gameObject.SetActive(false);
        }

        // Example: an empty list gives cost 0 and Gold. With picks, the cost is the first item's
        // m_iUseCoin whatever the second item is.
        int useCoin = (m_ComposeEquipList.Count == 0) ? 0 : (int)m_ComposeEquipList[0].m_iUseCoin;
        m_Currency = (m_ComposeEquipList.Count == 0) ? CurrencyType.Gold : m_ComposeEquipList[0].m_UpgradeCurrency;
        m_iGold = useCoin;
        m_GoldLabel.text = useCoin.ToString();
        m_CurrencyIcon.spriteName = Singleton<DDGameDataParser>.instance.GetCurrencyIconName(m_Currency);

        // Hiding every slot first keeps icons left over from a longer earlier list from staying
        // visible.
        for (int i = 0; i < m_EquipIconList.Length; i++)
        {
            m_EquipIconList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_ComposeEquipList.Count; i++)
        {
            m_EquipIconList[i].gameObject.SetActive(true);
            m_EquipIconList[i].UpdateEquip(m_ComposeEquipList[i]);
        }
    }

    public void Close()
    {
        // Also returns the inventory to Normal mode with no target.
        gameObject.SetActive(false);
        MonoSingleton<UI_Inventory_Main>.instance.UpdateInventory( INVENTORYMODE_.Normal_, null, false );
    }

    public void StartCompose()
    {
		// The compose itself runs only in the callback, after the 0.7-second fade-out ends.
		MonoSingleton<FadeShadow>.instance.FadeOut(new global::EventDelegate.Callback(_StartCompose), 0.7f);
    }

    void _StartCompose()
    {
        _BeginCompose();
    }

    void _BeginCompose()
    {
        // Reads indexes 0 and 1 directly, so it expects the two-pick state in which
        // UpdateComposeUI shows the start sprite.
        MonoSingleton<DDInventory>.instance.Compose(m_ComposeEquipList[0], m_ComposeEquipList[1], m_Currency, m_iGold);
        _EndCompose();
    }

    void _EndCompose()
    {
        CLogger.SpeakShort("UI_Compose::_EndCompose] Success.");

        // Close already puts the inventory in Normal mode, and the call after the confirm popup
        // closes does so again.
        Close();

        MonoSingleton<Popup_ComposeConfirm>.instance.Close();
        MonoSingleton<UI_Inventory_Main>.instance.UpdateInventory( INVENTORYMODE_.Normal_, null, false );

        // The animation takes DDInventory's m_UpgradeEquip and m_MaterialEquipList as Compose left
        // them. The trailing zeros sit where UI_Enchant passes experience gained, previous level
        // and previous rate.
        MonoSingleton<Acting_BlackSmith>.instance.StartActing
        (
            MonoSingleton<DDInventory>.instance.m_UpgradeEquip,
            MonoSingleton<DDInventory>.instance.m_MaterialEquipList,
            false,
            new global::EventDelegate.Callback(EndActingCompose),
            0, 0, 0.0f
        );
    }

    void EndActingCompose()
    {
        // Fades back in once the animation ends, mirroring the fade-out in StartCompose.
        MonoSingleton<FadeShadow>.instance.FadeIn(null, 0.7f);
    }

    public void OnEnable()
    {
        // Re-sorts the inventory every time the panel is shown.
        MonoSingleton<UI_Inventory_Main>.instance.SortDefault();
    }
}
