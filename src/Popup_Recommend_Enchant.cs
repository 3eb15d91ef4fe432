/*
 * Looks for an equipment enchant to recommend and shows it in a popup. Items pushed through
 * CheckEnchantAble are tried one at a time as a material. For each one, an equipped item of the
 * same class and part and of a higher grade becomes the target, and unmounted low-grade inventory
 * items of that class bring the materials up to four. A found pair fills the popup through
 * UpdateUI, which also records the target's level and exp. The enchant button charges, enchants
 * and fades to the blacksmith animation; when it returns, the check runs again with the same
 * target first, and the popup closes and the result scene ends once nothing is left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Popup_Recommend_Enchant : MonoBehaviour
{
    /// <summary>
    /// Orders materials with the target part first, then lower grade before higher, then lower exp
    /// before higher. Example: eq1 on the target part at grade 2 against eq2 on another part at
    /// grade 1 gives partScore -1, so eq1 sorts first despite its higher grade.
    /// </summary>
    public class MaterialComparer : IComparer<IEquip>
    {
        DDEQUIPPART_ m_TargetPart = DDEQUIPPART_.EQUIP_MAX_;

        public MaterialComparer(DDEQUIPPART_ part)
        {
            m_TargetPart = part;
        }

        public int Compare(IEquip eq1, IEquip eq2)
        {
            int partScore = 0;

            if (eq2.m_EquipInfo.part == m_TargetPart)
                partScore += 1;
            if (eq1.m_EquipInfo.part == m_TargetPart)
                partScore -= 1;

            // Positive when eq1 has the higher grade, which places eq1 after eq2; the exp score
            // follows the same sign rule.
            int gradeScore = -eq2.m_EquipInfo.grade + eq1.m_EquipInfo.grade;
            int expScore = -eq2.m_iExp + eq1.m_iExp;

            if (partScore != 0)
                return partScore;

            if (gradeScore != 0)
                return gradeScore;

            return expScore;
        }
    }

    public Button_ItemIcon[] m_MaterialItemIcon_Arr = new Button_ItemIcon[4];

    public Button_ItemIcon m_TargetItemIcon;
    public UILabel m_TargetExpLabel;
    public UILabel m_ExpectedExpLabel;

    public UILabel m_CharacterNameLabel;
    public UISprite m_CharacterIconSpr;

    public UILabel m_EnchantGoldLabel;
    public UISprite m_CurrencyIcon;

    public UISlider m_ExpSlider;
    public UISlider m_ExpectedSlider;

    #region Check Field

    /// <summary>
    /// Items waiting to be tried as materials. They are popped last-in first-out and kept between
    /// calls, so items not reached yet are tried on a later check.
    /// </summary>
    private Stack<IEquip> m_CheckEquipStack = new Stack<IEquip>();

    /// <summary>
    /// Target chosen by the last successful check. EndEnchant sets it again so the next check tries
    /// the same item first; Close clears it.
    /// </summary>
    private IEquip m_TargetCheckEquip;
    /// <summary>
    /// Material candidates for m_TargetCheckEquip. Each _SearchMaterialEquipList call rebuilds the
    /// list, and a successful call trims it to four.
    /// </summary>
    private List<IEquip> m_MaterialEquipList = new List<IEquip>();


    #endregion

    // After Enchant
    private IEquip m_TargetEquip;
    /// <summary>
    /// Target and materials currently shown; BeginEnchant enchants exactly these.
    /// </summary>
    private IEquip[] m_MaterialEquip_Arr;

    /// <summary>
    /// Recorded at the end of UpdateUI, before enchanting, so the animation can show the exp gained
    /// and the level and gauge it started from.
    /// </summary>
    private int m_iTargetLevel;
    private int m_iLastExp;
    private float m_fLastExpRate;

    /// <summary>
    /// Cost shown and charged: the target's per-material coin cost times the number of materials.
    /// </summary>
    private ObscuredInt m_iEnchantCost;
    private int m_iEnchantTargetIndex;
    private CurrencyType m_Currency = CurrencyType.Gold;

    /// <summary>
    /// equip is pushed before equip2, so equip2 is tried first; null arguments are skipped. A true
    /// result means the popup was filled and stays open.
    /// </summary>
    public bool CheckEnchantAble(IEquip equip, IEquip equip2)
    {
        if (equip != null)
            m_CheckEquipStack.Push(equip);
        if (equip2 != null)
            m_CheckEquipStack.Push(equip2);

        bool bResult = CheckEnchantAble();
        
        if (!bResult)
        {
            return false;
        }
        // 강화 조건 체크가 성공했을경우는 팝업은 유지함.

        return true;
    }

    /// <summary>
    /// Tries the kept target first, using materials from the inventory alone, and leaves the stack
    /// untouched when that works. Otherwise it clears the target and pops stacked items until one
    /// yields a target and materials. Popped items that fail are gone from the stack, so a false
    /// result leaves it empty.
    /// </summary>
    public bool CheckEnchantAble()
    {
        bool bResult = false;

        // Recursion
        // 타겟 아이템이 있고 업그레이드 가능하며 재료가 충족되는 경우.
        if (m_TargetCheckEquip != null &&
            m_TargetCheckEquip.m_iLevel != Singleton<DDGameDataParser>.instance.GetItemMaxLevel(m_TargetCheckEquip.m_EquipInfo.grade) &&
            _SearchMaterialEquipList(null))
        {
            // target & materials 로 UI 갱신
            UpdateUI(m_TargetCheckEquip, m_MaterialEquipList.ToArray());
            return true;
        }

        // NOTE :: Target 이 없거나 강화할 수 없다면..
        // m_CheckEquipStack 안에있는 장비를 순회하면서 강화가능 아이템을 찾아야함.
        m_TargetCheckEquip = null;
        while (m_CheckEquipStack.Count != 0)
        {
            IEquip pick = m_CheckEquipStack.Pop();
            if (pick == null)
                continue;

            // _CheckCondition may set m_TargetCheckEquip; clearing it after a failure makes the
            // next item search for its own target.
            bResult = _CheckCondition(pick);

            if (bResult)
                return true;

            m_TargetCheckEquip = null;
        }

        return false;
    }

    /// <summary>
    /// Among characters of the material's class, takes the item equipped in the material's part
    /// that is below the max level for its grade. It keeps the highest grade and, within a grade,
    /// the highest exp; on equal exp the earlier one stays. Only head, body and weapon are looked
    /// up, so other parts find nothing. The search starts from whatever m_TargetCheckEquip holds;
    /// _CheckCondition calls it only when that is null.
    /// </summary>
    private void _FindTargetEnchantEquip(int iEquipGrade, DDEQUIPPART_ targetPart, DDCHARACTERCLASS_ targetClass)
    {
        // Uses the character root's list when it exists, otherwise the game result screen's list.
        DDPlayerCharacter[] charList = MonoSingleton<CharacterRoot>.isCreated ?
            MonoSingleton<CharacterRoot>.instance.m_CharacterList : MonoSingleton<UI_GameResult>.instance.characterList;
        List<IEquip> equipList = new List<IEquip>();

        for (int i = 0; i < charList.Length; i++)
        {
            if (charList[i] == null)
                continue;

            if (charList[i].m_CharacterInfo.charClass != targetClass)
                continue;

            equipList.Clear();

            IEquip pickEquip = null;

            switch (targetPart)
            {
                case DDEQUIPPART_.HEAD_:
                    pickEquip = charList[i].m_EquipSystem.m_Head;
                    break;
                case DDEQUIPPART_.BODY_:
                    pickEquip = charList[i].m_EquipSystem.m_Body;
                    break;
                case DDEQUIPPART_.WEAPON_:
                    pickEquip = charList[i].m_EquipSystem.m_Weapon;
                    break;
            }

            if (pickEquip == null)
                continue;

            // 아이템 최고레벨인 장비는 패스
            if (pickEquip.m_iLevel >= Singleton<DDGameDataParser>.instance.GetItemMaxLevel(pickEquip.m_EquipInfo.grade))
                continue;

            if (m_TargetCheckEquip == null)
            {
                // 타겟이 비어져 있을 경우.
                m_TargetCheckEquip = pickEquip;
                continue;
            }

            // 타겟과 비교하여 업데이트해준다.

            // 등급이 같은 경우
            if (m_TargetCheckEquip.m_EquipInfo.grade == pickEquip.m_EquipInfo.grade)
            {
                // Equal exp keeps the current target; lower exp falls through to the grade test
                // below, which fails and skips the item.
                if (m_TargetCheckEquip.m_iExp == pickEquip.m_iExp)
                    continue;

                if (m_TargetCheckEquip.m_iExp < pickEquip.m_iExp)
                {
                    m_TargetCheckEquip = pickEquip;
                    continue;
                }
            }

            // 등급이 더 높은 경우.
            if (m_TargetCheckEquip.m_EquipInfo.grade < pickEquip.m_EquipInfo.grade)
                m_TargetCheckEquip = pickEquip;
            else
                continue;
        }

        if (m_TargetCheckEquip == null)
        {
            return;
        }

        // 강화대상의 등급이 재료 장비보다 높지 않은 경우
        if (m_TargetCheckEquip.m_EquipInfo.grade < iEquipGrade + 1)
        {
            m_TargetCheckEquip = null;
        }
    }

    /// <summary>
    /// Builds four materials for m_TargetCheckEquip, which must already be set. getEquip, when
    /// given, goes first without passing the inventory filters. The rest are unmounted inventory
    /// items of grade 2 or lower that match the target's class, with duplicates skipped. With fewer
    /// than four it returns false and leaves the list partly filled.
    /// </summary>
    private bool _SearchMaterialEquipList(IEquip getEquip)
    {
        // 클리어
        m_MaterialEquipList.Clear();

        if (getEquip != null)
            m_MaterialEquipList.Add(getEquip);

        // 조건에 맞는 아이템 검색.
        DDEQUIPPART_ part = m_TargetCheckEquip.m_EquipInfo.part;
        DDCHARACTERCLASS_ targetClass = m_TargetCheckEquip.m_EquipInfo.equipClass;


        Dictionary<int, IEquip> invenDictionary = MonoSingleton<DDInventory>.instance.indexInven;
        foreach (KeyValuePair<int, IEquip> eqKvp in invenDictionary)
        {
            IEquip materialEquip = eqKvp.Value;

            // 장착되어 있는경우, 등급이 3등급 이상인경우.
            if (materialEquip.mountCharacter != null ||
                materialEquip.m_EquipInfo.grade > 2)
                continue;

            // 클래스가 맞지 않는경우.
            if (materialEquip.m_EquipInfo.equipClass != targetClass)
                continue;

            if (m_MaterialEquipList.Contains(materialEquip))
                continue;

            m_MaterialEquipList.Add(materialEquip);
        }

        // 4개가 채워지지 않을 경우.
        if (m_MaterialEquipList.Count < 4)
            return false;

        // 우선순위 파츠가 일치하는지 > 등급 > 경험치 순으로 비교한다.
        // getEquip stays first: only the candidates after it are sorted.
        int iFirst = getEquip != null ? 1 : 0;
        m_MaterialEquipList.Sort(iFirst, m_MaterialEquipList.Count - iFirst, new MaterialComparer(part));

        // After sorting, trims to getEquip and the best other candidates, four in all, so the
        // material icons line up one to one.
        while (m_MaterialEquipList.Count > 4)
        {
            m_MaterialEquipList.RemoveAt(m_MaterialEquipList.Count - 1);
        }

        return true;
    }

    /// <summary>
    /// Uses equip as the first material. It rejects null or grade 3 and above, finds a target when
    /// none is set, then gathers the other materials and fills the popup on success.
    /// </summary>
    private bool _CheckCondition(IEquip equip)
    {
        

        if (equip == null)
            return false;

        // 3등급 이상의 장비는 재료가 될 수 없음.
        if (equip.m_EquipInfo.grade >= 3)
            return false;

        DDCHARACTERCLASS_ targetClass = equip.m_EquipInfo.equipClass;
        DDEQUIPPART_ part = equip.m_EquipInfo.part;

        // 입력값으로 받은 장비를 재료로 쓸 강화대상 장비를 찾아옴.
        if (m_TargetCheckEquip == null)
        {
            // Target 장비를 찾아오는 중
            _FindTargetEnchantEquip(equip.m_EquipInfo.grade, part, targetClass);
        }

        if (m_TargetCheckEquip == null)
        {
            // Target 이 없음.
            return false;
        }

        // 재료장비를 찾아오고 Target 과 Material 을 검즘하는 작업.
        if (_SearchMaterialEquipList(equip))
        {
            // target & materials 로 UI 갱신
            UpdateUI(m_TargetCheckEquip, m_MaterialEquipList.ToArray());
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Expects materials to hold at least as many items as there are material icons, and the target
    /// to be mounted on a character, since the icon and name are read from mountCharacter.
    /// </summary>
    public void UpdateUI(IEquip target, IEquip[] materials)
    {
        m_TargetEquip = target;
        m_MaterialEquip_Arr = materials;

        gameObject.SetActive(true);

        // Target Info UI

        m_TargetItemIcon.UpdateEquip(target);

        for (int i = 0; i < m_MaterialItemIcon_Arr.Length; i++)
            m_MaterialItemIcon_Arr[i].UpdateEquip(materials[i]);

        m_CharacterIconSpr.spriteName = target.mountCharacter.m_CharacterInfo.iconPath;
        m_CharacterNameLabel.text = target.mountCharacter.m_CharacterInfo.name;

        // Exp is shown within the current level. Example: exp 150 with a previous requirement of
        // 100 and a next requirement of 300 gives 50/200.
        int itemCurExp = target.m_iExp - target.m_iLastReqExp;
        int maxExp = target.m_iReqExp - target.m_iLastReqExp;
        m_TargetExpLabel.text = GString.Append("{0}/{1}", itemCurExp, maxExp);

        // 비용
        m_iEnchantCost = target.m_iUseCoin * materials.Length;
        m_Currency = target.m_UpgradeCurrency;

        m_EnchantGoldLabel.text = m_iEnchantCost.ToString();
        m_CurrencyIcon.spriteName = Singleton<DDGameDataParser>.instance.GetCurrencyIconName(m_Currency);

        // 슬라이더
        m_ExpSlider.value = target.GetExpValue();

        // 강화시 증가되는 경험치량 합
        int iIncreaseExp = 0;
        // Each material adds the expected exp looked up for its grade.
        for (int i = 0; i < materials.Length; i++)
            iIncreaseExp += Singleton<DDGameDataParser>.instance.GetExpectedExp(materials[i].m_EquipInfo.grade);

        // 경험치 슬라이더 게이지의 value
        float fMaxExp = maxExp;
        float fExpectedExp = itemCurExp + iIncreaseExp;

        // Example: current 50, gain 120 and a level span of 200 give 170 / 200 = 0.85.
        m_ExpectedSlider.value = fExpectedExp / fMaxExp;

        m_ExpectedExpLabel.text = GString.Append("{0} 点", iIncreaseExp);

        m_iTargetLevel = m_TargetEquip.m_iLevel;
        m_iLastExp = m_TargetEquip.m_iExp;
        m_fLastExpRate = m_TargetEquip.GetExpValue();
    }

    void OpenGameResultCashShop()
    {
        MonoSingleton<MessageBoxController>.instance.m_CashShopUI.UpdateCrystalItem();
    }

    public void ClickEnchantButton()
    {
        // Stops before anything changes when the player cannot pay the cost in this currency.
        if (!MonoSingleton<DDPlayer>.instance.CheckAvailablePurchase((uint)m_Currency, m_iEnchantCost))
            return;

        // EndEnchant runs as soon as BeginEnchant returns and reads the inventory state the
        // enchant left behind.
        BeginEnchant();
        EndEnchant();
    }

    void BeginEnchant()
    {
        // Materials are fetched again from the inventory by index, so Enchant receives the
        // inventory's own entries for the shown items.
        int[] materialIndexList = new int[m_MaterialEquip_Arr.Length];

        for (int i = 0; i < m_MaterialEquip_Arr.Length; i++)
            materialIndexList[i] = m_MaterialEquip_Arr[i].m_EquipInfo.index;

        // The target's index is kept so that EndEnchant can read the target back from the
        // inventory afterwards.
        m_iEnchantTargetIndex = m_TargetEquip.m_EquipInfo.index;

        List<IEquip> materials = new List<IEquip>();
        for (int i = 0; i < materialIndexList.Length; i++)
            materials.Add(MonoSingleton<DDInventory>.instance.indexInven[materialIndexList[i]]);
        MonoSingleton<DDInventory>.instance.Enchant(m_TargetEquip, materials, m_Currency, m_iEnchantCost);
    }

    void EndEnchant()
    {
        // The target is read back by index after the enchant and then set as the check target, so
        // the next CheckEnchantAble tries this item first.
        m_TargetEquip = MonoSingleton<DDInventory>.instance.indexInven[m_iEnchantTargetIndex];

        // TargetCheck 정지
        m_TargetCheckEquip = m_TargetEquip;

        // _Acting is passed as the callback of the fade-out.
        MonoSingleton<FadeShadow>.instance.FadeOut(_Acting, 0.7f);
    }

    void _Acting()
    {
        // The exp gained is the new exp minus the value recorded by UpdateUI; ReturnFadeIn is
        // passed as the callback for when the animation ends.
        MonoSingleton<Acting_BlackSmith>.instance.StartActing(m_TargetEquip, MonoSingleton<DDInventory>.instance.m_MaterialEquipList,
            true, ReturnFadeIn, m_TargetEquip.m_iExp - m_iLastExp, m_iTargetLevel, m_fLastExpRate);
    }

    void ReturnFadeIn()
    {
        // Looks for another recommendation; a true result has already refilled the popup.
        if (!CheckEnchantAble())
        {
            gameObject.SetActive(false);

            // 강화 추천 팝업이 끝났을경우는 화면을 끌지 말아야함.
            if (MonoSingleton<UI_GameResult>.isCreated)
                MonoSingleton<UI_GameResult>.instance.StartCoroutine(_ChangeScene());
        }

        // The fade-in runs in both cases.
        MonoSingleton<FadeShadow>.instance.FadeIn(null, 0.7f);
    }

    /// <summary>
    /// Waits one second before ending the result scene.
    /// </summary>
    IEnumerator _ChangeScene()
    {
        yield return new WaitForSeconds(1.0f);

        // 씬을 끔
        if (MonoSingleton<UI_GameResult>.isCreated)
            MonoSingleton<UI_GameResult>.instance.EndGameResultScene();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        // Clearing both targets makes the next check start from the stacked items only.
        m_TargetCheckEquip = null;
        m_TargetEquip = null;
        // 터치에 의해서 Close 되었을경우 씬 정리.
        if (MonoSingleton<UI_GameResult>.isCreated)
            MonoSingleton<UI_GameResult>.instance.EndGameResultScene();
    }
}
