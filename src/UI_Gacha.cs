/*
 * Runs the gacha screen. It offers three tiers, indexed by PAYMENTMETHOD_, each with a grade-range
 * label, a description and a sub-panel. Price data keyed by item id is loaded once from the
 * reference database's Gacha shop rows. StartGacha blocks re-entry with m_bGachaProcess, checks
 * and subtracts the price, adds a random item from the shown tier's grade range, saves, then fades
 * out, plays the draw animation and fades back in. The flag is cleared only at the end of that
 * chain or when the player cannot pay.
 */
using UnityEngine;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////////////////////////////////////
public class UI_Gacha : MonoSingleton<UI_Gacha>
{
    /// <summary>
    /// Indexed by (int)PAYMENTMETHOD_, so it needs one entry per tier opened.
    /// </summary>
    public GameObject[]			m_GachaUIList;
    public GameObject[]			m_CurrencyCheckSprArr;      //!< 재화 타입에 따른 체크버튼 배열
    public UILabel				m_GradeLabel;				//!< 뽑기 등급
    public UILabel				m_GachaDescLabel;			//!< 뽑기 설명

    /// <summary>
    /// Entries follow PAYMENTMETHOD_ order. _DrawItemID parses the grade range out of these labels,
    /// so the "min~max suffix" form must be kept.
    /// </summary>
    string[]					m_strGradeArr = { "2~5 级", "1~4 级", "1~3 级" };
    string[]					m_strDescArr = { "稀有抽取!", "普通抽取.", "友情抽取." };
    
    bool						m_bLoadGachaPay;			//!< 뽑기 결제 데이터 로드 여부
    /// <summary>
    /// Set by StartGacha and cleared only by _EndEvent. Further StartGacha calls are ignored while
    /// it is set.
    /// </summary>
    bool						m_bGachaProcess;			//!< 뽑기중 여부
    int							m_iGachaNumber;				//!< 뽑기 Number

    /// <summary>
    /// Keyed by item_id from Item_Shop. A number passed to StartGacha that is not a key makes the
    /// lookup in _SendGachaNumber throw KeyNotFoundException.
    /// </summary>
    Dictionary<int, GachaPayData> m_GachaPayData = new Dictionary<int, GachaPayData>();		//!< 뽑기 정보

    public Popup_Recommend_Enchant m_RecommendEnchantPopup;
    public GameObject   m_EmotionPivot;     //!< 뽑기 타입 변경 애니메이션용 Object    

    public void Close() 
    {
        gameObject.SetActive(false);
    }

    protected override void Awake()
    {
        base.Awake();
        // Loading runs in both Awake and OnEnable, and m_bLoadGachaPay turns the second call into
        // a no-op.
        _LoadGachaPay();
    }

    public Dictionary<int, GachaPayData> gachapaydata
    {
        get { return m_GachaPayData; }
    }

    void _LoadGachaPay()
    {
        if (m_bLoadGachaPay) return;
        m_bLoadGachaPay = true;

        // Every Gacha row of Item_Shop becomes one GachaPayData keyed by its item_id.
        SQLiteQuery dbQuery = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("SELECT * FROM Item_Shop WHERE shop_code='Gacha'");

        while (dbQuery.Step())
        {
            int itemId              = dbQuery.GetInt32(dbQuery.GetOrdinal("item_id"));  // ID : id
            string itemCode         = dbQuery.GetString(dbQuery.GetOrdinal("rg_item_code"));    // item_code  
            
			GachaPayData info = new GachaPayData();
			info.gachaNumber = itemId;
			info.payment = CurrencyType.Gold;
			info.pay = 123;

            // Dictionary.Add throws on a duplicate item_id.
            m_GachaPayData.Add( itemId, info );
        }
        dbQuery.Close();
    }

    public void StartGacha( int iGachaNumber )
    {
        // A call made while a draw is running is dropped without effect.
        if (m_bGachaProcess )
        {
            return;
        }

        m_bGachaProcess = true;
        m_iGachaNumber = iGachaNumber;
        _SendGachaNumber();
    }

    void _SendGachaNumber()
    {
		GachaPayData data = m_GachaPayData[m_iGachaNumber];
		DDPlayer player = MonoSingleton<DDPlayer>.instance;
		// When the player cannot pay, the flag is cleared and nothing is deducted.
		if (player.IsResourcesEnough(data.payment, data.pay) == false)
		{
			_EndEvent();
			return;
		}
		// Deducting, adding the item and saving all happen before any fade or animation starts.
		player.SubtractResources(data.payment, data.pay);
		m_GachaItem = MonoSingleton<DDInventory>.instance.AddEquip(_DrawItemID());
		player.SaveData();
		_EndGacha();
    }

    void _EndGacha()
    {
        CLogger.SpeakShort("UI_Gacha::GachaSuccess.");

		// The chain runs: fade out, _StartGacha plays the animation, _EndGachaAct fades in, and
		// _EndEvent clears the flag.
		MonoSingleton<FadeShadow>.instance.FadeOut(new global::EventDelegate.Callback(_StartGacha), 0.7f);
    }  

    void _StartGacha()
    {
		MonoSingleton<Acting_Gacha>.instance.StartAct(m_GachaItem, new global::EventDelegate.Callback(_EndGachaAct));
    }

    void _EndGachaAct()
    {
		MonoSingleton<FadeShadow>.instance.FadeIn(new global::EventDelegate.Callback(_EndEvent), 0.7f);
    }

    void _EndEvent()
    {
        m_bGachaProcess = false;
    }

    void CloseAllSubUI()
    {
        for (int i = 0; i < m_GachaUIList.Length; i++)
        {
            m_GachaUIList[i].gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        _LoadGachaPay();
        // Opening the screen always shows the Cash tier.
        OpenSubUI(PAYMENTMETHOD_.Cash_);
    }

    void OnDisable()
    {

    }

    public void OpenSubUI( PAYMENTMETHOD_ ui )
    {
        // The change animation plays on every tier switch, including the one in OnEnable.
        m_EmotionPivot.animation.Play("ChangeCurrency_Emotion");
        // The remembered tier decides the grade range of the next draw.
        m_ShowTier = ui;
        ShowCheckCurrencySpr(ui);
        // The enum value is used directly as an index into both label arrays and the sub-panel
        // list.
        m_GradeLabel.text = m_strGradeArr[(int)ui];
        m_GachaDescLabel.text = m_strDescArr[(int)ui];

        CloseAllSubUI();
        m_GachaUIList[(int)ui].gameObject.SetActive(true);
    }

    void ShowCheckCurrencySpr(PAYMENTMETHOD_ currency)
    {
        for (int i = 0; i < m_CurrencyCheckSprArr.Length; i++)
        {
            // Only the checkbox matching the shown tier is active.
            m_CurrencyCheckSprArr[i].gameObject.SetActive(i == (int)currency);
        }
    }

    public void OpenCashGachaWindow()
    {
        OpenSubUI( PAYMENTMETHOD_.Cash_ );
    }

    public void OpenGoldGachaWindow()
    {
        OpenSubUI( PAYMENTMETHOD_.Gold_ );
    }

    public void OpenFriendshipGachaWindow()
    {
        OpenSubUI( PAYMENTMETHOD_.Friendship_ );
    }

	PAYMENTMETHOD_ m_ShowTier;		//!< the tier shown, whose grade range a draw takes
	IEquip m_GachaItem;				//!< the item of the last draw

	/// <summary>A random Item_EquipList id within the shown tier's grade range (its label, "2~5 级").</summary>
	int _DrawItemID()
	{
		// Example: "2~5 级" splits on the space to "2~5", then on '~' to "2" and "5". Both bounds
		// are inclusive.
		string[] range = m_strGradeArr[(int)m_ShowTier].Split(' ')[0].Split('~');
		List<int> ids = new List<int>();
		foreach (DDEquipInfo info in Singleton<DDGameDataParser>.instance.GetEquipInfoList())
			if (info.grade >= int.Parse(range[0]) && info.grade <= int.Parse(range[1]))
				ids.Add(info.id);
		// Random.Range with ints excludes the upper bound, so each id is equally likely. An empty
		// list makes ids[0] throw.
		return ids[Random.Range(0, ids.Count)];
	}
}
