/*
 * Runs the enchant screen for a single target item. It shows the target's name, stars, level,
 * experience, frame and class, collects up to four material items, and previews the experience and
 * cost they bring. UpdateEnchantUI sets the target and switches the inventory to Enchant mode, or
 * hides the panel if the item is already at max level. AddMaterial and RemoveMaterial edit the
 * list and redraw through UpdateMaterialUI, which recomputes cost and the preview from the target.
 * On start it fades out, snapshots the target's experience state and calls DDInventory.Enchant. It
 * then reloads the UI with the upgraded item and plays the blacksmith animation with the
 * experience gained, fading back in at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

///////////////////////////////////////////////////////////////////////////////////////////////////
public class UI_Enchant : MonoSingleton<UI_Enchant> {

	/// <summary>
	/// Set by UpdateEnchantUI and set back to null by Clear. UpdateMaterialUI and EndTweenScreen
	/// read it, so they expect a target to be set.
	/// </summary>
	IEquip				m_Target;						//!< 강화 대상

    public UILabel		m_NameLabel;
    public UISprite[]	m_GradeStarSprList;
    public UILabel		m_LevelLabel;
    public UILabel		m_ExpLabel;
    public UILabel		m_MaxExpLabel;
    public UISlider		m_ExpSlider;
    public UISprite		m_ItemFrameSpr;
    public UISprite		m_ItemIconSpr;
    public UISprite		m_ClassSprite;
    public UISlider		m_ExpectedExpSlider;
    public UILabel		m_ExpectedExpLabel;
    /// <summary>
    /// Slot i shows material i, so the array needs at least four entries to match AddMaterial's
    /// cap.
    /// </summary>
    public Button_ItemIcon[] m_MaterialIconList;
    public UILabel m_GoldLabel;
    public UISprite m_CurrencyIcon;
    public UISprite m_EnchantStartLabel;
    public UISprite m_EnchantDisableLabel;
    public GameObject	m_PopupConfirmWindow;

    /// <summary>
    /// Up to four materials, emptied by Clear each time a target is set.
    /// </summary>
    List<IEquip>  m_MaterialEquipList = new List<IEquip>();

    /// <summary>
    /// These three are snapshots taken just before Enchant, so _EndEnchant can pass the experience
    /// gained and the previous level and rate to the animation.
    /// </summary>
    int		m_EquipEnchantLastExp;
    int		m_EquipEnchantLastLev;
    float	m_EquipEncahntLastExpRate;

    /// <summary>
    /// Recomputed by UpdateMaterialUI as material count times the target's m_iUseCoin.
    /// </summary>
    ObscuredInt m_iGold = 0;						//!< 강화 재화 양
    CurrencyType m_Currency = CurrencyType.Gold;	//!< 강화 재화 종류

    protected override void Awake()
    {
        base.Awake();
    }

    public void OnEnable()
    {
        MonoSingleton<UI_Inventory_Main>.instance.SortDefault();
    }

    /// <summary>
    /// UI 업데이트
    /// </summary>
    /// <param name="target"></param>
    public void UpdateEnchantUI(IEquip target)
    {
        // A target already at max level clears and hides the panel and returns before m_Target or
        // the inventory mode is set. Because _EndEnchant calls this method with the upgraded item,
        // reaching max level closes the panel.
        if (Singleton<DDGameDataParser>.instance.GetItemMaxLevel(target.m_EquipInfo.grade) == target.m_iLevel)
        {
            Clear();
            gameObject.SetActive(false);
            return;
        }

        // Clear sets m_Target to null, so the assignment has to come after it.
        Clear();
        m_Target = target;

        m_NameLabel.text = target.m_EquipInfo.name;

        for (int i = 0; i < m_GradeStarSprList.Length; i++)
        {
            // Example: grade 3 turns on stars 0 to 2 and hides the rest.
            m_GradeStarSprList[i].gameObject.SetActive(target.m_EquipInfo.grade > i);
        }

        // 레벨
        m_LevelLabel.text = (target.m_iLevel == 1) ? string.Empty : string.Format("+{0}", target.m_iLevel - 1);

        // Experience
        m_ExpLabel.text = (target.m_iExp - target.m_iLastReqExp).ToString();
        // Experience is shown relative to the start of the current level. Example: m_iExp 150,
        // m_iLastReqExp 100 and m_iReqExp 300 show "50" and "/200".
        m_MaxExpLabel.text = string.Format("/{0}", target.m_iReqExp - target.m_iLastReqExp);
        m_ExpSlider.value = target.GetExpValue();
        // The preview is reset here, and UpdateMaterialUI fills it once materials are added.
        m_ExpectedExpSlider.value = 0;
        m_ExpectedExpLabel.text = string.Empty;
        m_GoldLabel.text = "0";

        // 아이콘 변경
        m_ItemIconSpr.spriteName = target.m_EquipInfo.iconName;

        // 등급에 따른 프레임 변경
        string strFrameSprName = string.Empty;
        // Grades outside 1 to 6 leave the frame sprite name empty.
        switch (target.m_EquipInfo.grade)
        {
            case 1: strFrameSprName = "Itemicon_Border_Normal"; break;
            case 2: strFrameSprName = "Itemicon_Border_Rare"; break;
            case 3: strFrameSprName = "Itemicon_Border_SuperRare"; break;
            case 4: strFrameSprName = "Itemicon_Border_Unique"; break;
            case 5: strFrameSprName = "Itemicon_Border_SuperUnique"; break;
            case 6: strFrameSprName = "Itemicon_Border_UltraUnique"; break;
        }
        m_ItemFrameSpr.spriteName = strFrameSprName;

        // 직업 변경
        string classSpriteName = string.Empty;
        // Classes not listed here, such as COMMON_, get an empty class sprite name.
        switch (target.m_EquipInfo.equipClass)
        {
            case DDCHARACTERCLASS_.FIGHTER_: classSpriteName = "UI_Icon_Iteminfo_Knight"; break;
            case DDCHARACTERCLASS_.ELF_: classSpriteName = "UI_Icon_Iteminfo_Archer"; break;
            case DDCHARACTERCLASS_.DWARF_: classSpriteName = "UI_Icon_Iteminfo_Dwarf"; break;
            case DDCHARACTERCLASS_.MAGE_: classSpriteName = "UI_Icon_Iteminfo_Magician"; break;
            case DDCHARACTERCLASS_.THIEF_: classSpriteName = "UI_Icon_Iteminfo_Thief"; break;
        }
        m_ClassSprite.spriteName = classSpriteName;

        // Passes the target so the inventory can show its Enchant-mode view.
        MonoSingleton<UI_Inventory_Main>.instance.UpdateInventory(INVENTORYMODE_.Enchant_, target, false);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        MonoSingleton<UI_Inventory_Main>.instance.UpdateInventory(INVENTORYMODE_.Normal_, null, false);
    }

    /// <summary>
    /// 강화 정보 초기화
    /// </summary>
    void Clear()
    {
        m_Target = null;

        // Resets icons, the start button and the list, but not the gold label or the preview,
        // which UpdateEnchantUI sets after calling this.
        for (int i = 0; i < m_MaterialIconList.Length; i++)
        {
            m_MaterialIconList[i].gameObject.SetActive(false);
        }

        m_EnchantDisableLabel.gameObject.SetActive(true);
        m_EnchantStartLabel.gameObject.SetActive(false);
        m_MaterialEquipList.Clear();
    }

	/// <summary>
	/// Returns the live material list, not a copy.
	/// </summary>
	public List<IEquip> enchantMaterials { get { return m_MaterialEquipList; } }
	public bool AddMaterial( IEquip equip )
	{
		// A fifth material is refused with false and the list stays as it was.
		if( 4 <= m_MaterialEquipList.Count )
		{
			return	false;
		}

		m_MaterialEquipList.Add( equip );
		UpdateMaterialUI();
		return	true;
	}
		
	public void RemoveMaterial( IEquip equip )
	{
		m_MaterialEquipList.Remove( equip );
		UpdateMaterialUI();
	}

	public void UpdateMaterialUI( )
	{
        // Starting becomes possible with at least one material.
        if (0 == m_MaterialEquipList.Count)
        {
            m_EnchantDisableLabel.gameObject.SetActive(true);
            m_EnchantStartLabel.gameObject.SetActive(false);
        }
        else
        {
            m_EnchantDisableLabel.gameObject.SetActive(false);
            m_EnchantStartLabel.gameObject.SetActive(true);
        }

		for( int i = 0; i < m_MaterialIconList.Length; ++i )
		{
			m_MaterialIconList[i].gameObject.SetActive( false );
		}

		for( int i = 0; i < m_MaterialEquipList.Count; ++i )
		{
			m_MaterialIconList[i].gameObject.SetActive( true );
			m_MaterialIconList[i].UpdateEquip( m_MaterialEquipList[i] );
		}

        // 골드 정보를 갱신합니다.
        m_iGold = ( m_MaterialEquipList.Count * m_Target.m_iUseCoin );
        // Example: three materials with an m_iUseCoin of 100 give a cost of 300. Currency comes
        // from the target, not the materials.
        m_GoldLabel.text = m_iGold.ToString();
        m_Currency = m_Target.m_UpgradeCurrency;
        m_CurrencyIcon.spriteName = Singleton<DDGameDataParser>.instance.GetCurrencyIconName(m_Currency);

        // Example: a span of 200 with 50 already earned, plus two materials giving 100 each, sets
        // the preview slider to (200 + 50) / 200 = 1.25.
        int reqExp = m_Target.m_iReqExp - m_Target.m_iLastReqExp;
        int curExp = m_Target.m_iExp - m_Target.m_iLastReqExp;
        int addExp = 0;

        for (int i = 0; i < m_MaterialEquipList.Count; ++i )
        {
            // Each material adds the expected experience for its grade from the data parser,
            // whatever its own level or experience.
            addExp += Singleton<DDGameDataParser>.instance.GetExpectedExp(m_MaterialEquipList[i].m_EquipInfo.grade);
        }

        float fReqMaxExp = (float)reqExp;
        float fCurMaxExp = addExp + curExp;

        m_ExpectedExpSlider.value = fCurMaxExp / fReqMaxExp;
        m_ExpectedExpLabel.text = string.Format("{0} 点", addExp);
	}

    public void PopupConfirm()
    {
        // With no materials, nothing opens.
        if (0 == m_MaterialEquipList.Count)
            return;

        // Checks the amount and currency stored by the last UpdateMaterialUI.
        bool bBuy = MonoSingleton<DDPlayer>.instance.CheckAvailablePurchase
        (
            (uint)m_Currency,
            m_iGold
        );
        if (false == bBuy)
            return;

        m_PopupConfirmWindow.SetActive(true);
    }

    public void StartEnchant()
    {
		// The enchant runs in EndTweenScreen, after the 0.7-second fade-out.
		MonoSingleton<FadeShadow>.instance.FadeOut(new global::EventDelegate.Callback(EndTweenScreen), 0.7f);
    }

    public void EndTweenScreen()
    {
        // Taken before Enchant so the experience difference can be computed afterwards from
        // m_UpgradeEquip.
        m_EquipEnchantLastExp = m_Target.m_iExp;
        m_EquipEnchantLastLev = m_Target.m_iLevel;
        m_EquipEncahntLastExpRate = m_Target.GetExpValue();
        MonoSingleton<DDInventory>.instance.Enchant(m_Target, m_MaterialEquipList, m_Currency, m_iGold);
        _EndEnchant();
    }      

    void _EndEnchant()
    {
        // The target is replaced with DDInventory's m_UpgradeEquip. UpdateEnchantUI then either
        // refreshes the panel with it or hides the panel at max level.
        m_Target = MonoSingleton<DDInventory>.instance.m_UpgradeEquip;
        UpdateEnchantUI(m_Target);

        MonoSingleton<Popup_EnchantConfirm>.instance.Close();
        if (null == m_Target)
        {
            MonoSingleton<UI_Inventory_Main>.instance.UpdateInventory(INVENTORYMODE_.Normal_, null, false);
        }
        MonoSingleton<UI_CharacterEquip>.instance.UpdateCharacterList();

        // Experience gained is new experience minus the snapshot, e.g. 420 after and 150 before
        // gives 270. The flag here is true, where UI_Compose passes false.
        MonoSingleton<Acting_BlackSmith>.instance.StartActing
        (
            MonoSingleton<DDInventory>.instance.m_UpgradeEquip,
            MonoSingleton<DDInventory>.instance.m_MaterialEquipList,
            true,
            new global::EventDelegate.Callback(EndActingEnchant),
            MonoSingleton<DDInventory>.instance.m_UpgradeEquip.m_iExp - m_EquipEnchantLastExp,
            m_EquipEnchantLastLev, m_EquipEncahntLastExpRate
        );
    }

    public void EndActingEnchant()
    {
        // Fades back in once the animation ends, with no further callback.
        MonoSingleton<FadeShadow>.instance.FadeIn(null, 0.7f);
    }
}
