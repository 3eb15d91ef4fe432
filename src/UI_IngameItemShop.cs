/*
 * Pre-game item shop: on Awake it loads three consumable items and the boost offer from the
 * Reference database, and each time it is enabled it caches the player's coin, cash and
 * friendship. Toggling an item reapplies the cached totals to DDPlayer and then hands the cost of
 * each selected item to SubtractResources. OnDisable writes the cached totals back, so selections
 * only hold their cost while the shop is open. Start buttons play an effect and then start the
 * game through UI_ScrollStage after one second, or through UI_GameResult at once, guarded so one
 * start runs per opening.
 */
using UnityEngine;
using System.Collections;

public class UI_IngameItemShop : MonoSingleton<UI_IngameItemShop>
{
    /// <summary>
    /// Its depth places the UI_ScrollStage shadow one layer below the shop.
    /// </summary>
    public UIPanel m_Panel;
	/// <summary>
	/// Blocks a second start; only OnDisable clears it.
	/// </summary>
	private bool m_bGameStart = false;
    
	public UISprite m_GameStartSprite;
	public UILabel  m_GameStartLabel;

	public GameObject m_SelectFriendUI;
	public ParticleSystem m_GameStartEff;
	public ParticleSystem m_GameStartFriendUIEff;

    /// <summary>
    /// Player totals cached by UpdateUI or the public _UpdateResources; DDPlayer is reset to these
    /// before selected costs are taken off.
    /// </summary>
    private int m_iPlayerCoin;
    private int m_iPlayerCash;
	private int m_iPlayerFriendship;

	//----------
    private int[] m_iConsumeItemCostIndex;
	/// <summary>
	/// Parallel to m_iConsumeItemCostIndex and the static arrays below: index i holds the i-th
	/// Consume row of Item_Shop, used as DD_INGAME_CONSUME_ITEM value i.
	/// </summary>
	private CurrencyType[] m_iConsumePaymentIndex;
    /// <summary>
    /// These and the selection flags are static, so the getters work without the instance and
    /// selections carry over between openings, but the item data exists only after an Awake has
    /// run.
    /// </summary>
    private static uint[] st_iConsumeItemIDIndex;
    private static string[] st_iConsumItemNameIndex;
    private static string[] st_iConsumeItemIconArr;
    //-------------------------------------------------------------
    private static bool[] st_bConsumeItemUse_Arr = new bool[3];
	//-------------------------------------------------------------
	public UISprite[] m_ConsumeCheckSpr_Arr			= new UISprite[3];
	/// <summary>
	/// The UI arrays are indexed like the item data; the code walks indexes 0 to 2, so the Consume
	/// table must give at least three rows.
	/// </summary>
	public UILabel[]  m_ConsumeItemCostLabel_Arr	= new UILabel[3];
	public UILabel[]  m_ConsumeItemReleaseLabel_Arr = new UILabel[3];
	public UISprite[] m_ConsumeCurrencySpr_Arr		= new UISprite[3];

	//-------------------------------------------------------------
	public UILabel m_BuyBoostDescLabel;
	public UILabel m_BuyBoostCostLabel;
	public UISprite m_BuyBoostCurrencySpr;
	/// <summary>
	/// Price and currency of the first Boost row of Item_Shop.
	/// </summary>
	private int m_iBoostCost;
	private CurrencyType m_BoostCurrency; 

	//-------------------------------------------------------------
	// Info Data
	//-------------------------------------------------------------
	private System.Collections.Generic.Dictionary<int, string> m_RandomBoostDesc_Dic = new System.Collections.Generic.Dictionary<int, string>();
	/// <summary>
	/// Deactivating runs OnDisable, which restores the cached totals and returns the shadow.
	/// </summary>
	public void Close()
	{
		this.gameObject.SetActive(false);
	}

	//-------------------------------------------------------------
	public void OpenIngameItemShop()
	{
		// Activating runs OnEnable first, so UpdateUI has refreshed totals and items before the
		// shadow is set.
		this.gameObject.SetActive(true);
		
		if(MonoSingleton<UI_ScrollStage>.isCreated)
		{
			// Close is passed as the shadow's callback, at a depth one below the shop panel.
			MonoSingleton<UI_ScrollStage>.instance.UpdateShadow(new EventDelegate.Callback(Close), m_Panel.depth - 1);
		}

		// The start label follows the same Facebook check that ClickGameStart uses to open the
		// friend picker.
		if(MonoSingleton<DDPlayer>.instance.usingFacebook)
		{
			m_GameStartLabel.text = "下一个";
		}
		else
		{
			m_GameStartLabel.text = "开始";
		}
	}
	//-------------------------------------------------------------
	public void ClickGameStart()
	{
		// A failed purchase check ends the click with no start.
		if (MonoSingleton<DDPlayer>.instance.CheckAvailablePurchase(4u, 1f) == false)
			return;


		if(MonoSingleton<DDPlayer>.instance.usingFacebook)
		{
			m_SelectFriendUI.gameObject.SetActive(true);
		}
		else
		{
			GameStart();
		}
	}
	//-------------------------------------------------------------
	public void GameStart()
    {
		// A full inventory also stops the start, before any effect plays.
		if(m_bGameStart == true) return;
        if(DDPlayer.IsInventoryFull() == true)
        {
            string[] strButtonName = { "Ignore", "Inventory", "Expend"};			
            
            return;
        }
		
		// Which effect plays depends on whether the friend picker is showing.
		if(m_SelectFriendUI.activeSelf)
		{
			m_GameStartFriendUIEff.Play();
		}
		else
		{
			m_GameStartEff.Play();
		}
		
        // With a scroll stage map the start waits one second in a coroutine, which Unity stops if
        // this object is deactivated in that time; otherwise UI_GameResult starts at once.
        if(MonoSingleton<UI_ScrollStage>.isCreated)
        {
            StartCoroutine(DelayGameStart());
        }
        else
        {
			MonoSingleton<UI_GameResult>.instance.GameStart();
        }
		// Set right after the coroutine starts, so a click during the one-second wait is already
		// blocked.
		m_bGameStart = true;
    }

    IEnumerator DelayGameStart()
    {
        yield return new WaitForSeconds(1.0f);
        MonoSingleton<UI_ScrollStage>.instance.GameStart();
    }
	//-------------------------------------------------------------
	//탑 이벤트에서만 쓰임
	public void DelegateGameStart()
	{
		// Same steps as GameStart, except the full-inventory check is not made.
		if(m_bGameStart == true) return;
		
		if(m_SelectFriendUI.activeSelf)
		{
			m_GameStartFriendUIEff.Play();
		}
		else
		{
			m_GameStartEff.Play();
		}
		
		if(MonoSingleton<UI_ScrollStage>.isCreated)
		{
			StartCoroutine(DelayGameStart());
		}
		else
		{
			MonoSingleton<UI_GameResult>.instance.GameStart();
		}
		m_bGameStart = true;
	}
	//-------------------------------------------------------------
	protected override void Awake()
    {
        // The base MonoSingleton Awake runs before the tables load.
        base.Awake();
        _InitConsumeData();
        _InitRandomBoostData();
    }
	//-------------------------------------------------------------
	// INIT DATA SET FUNCTIONS
	//-------------------------------------------------------------	
	private void _InitConsumeData()
	{
		// Rows come in query order with no ORDER BY, and that order fixes which enum value each
		// item maps to.
		SQLiteQuery query = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("SELECT * FROM Item_Shop WHERE shop_code='Consume' ");
        System.Collections.Generic.List<int> nPriceIndex = new System.Collections.Generic.List<int>(); 
        System.Collections.Generic.List<uint> nIDIndex = new System.Collections.Generic.List<uint>(); 
        System.Collections.Generic.List<string> strNameIndex = new System.Collections.Generic.List<string>(); 
		System.Collections.Generic.List<CurrencyType> nFuncRGTypeIndex = new System.Collections.Generic.List<CurrencyType>();
        System.Collections.Generic.List<string> nIconIndex = new System.Collections.Generic.List<string>(); 
		while(query.Step())
		{	
			string strCol_1	= query.GetString(query.GetOrdinal("rg_item_code"));//골드이외에 캐쉬, 우정포인트 중에서 선택함.
			nPriceIndex.Add(query.GetInt32(query.GetOrdinal("price")));
			nIDIndex.Add((uint)query.GetInt32(query.GetOrdinal("item_id")));
			// rg_item_code must spell a CurrencyType name exactly, or Enum.Parse throws and the
			// arrays below are never assigned.
			nFuncRGTypeIndex.Add((CurrencyType)System.Enum.Parse(typeof(CurrencyType), strCol_1));
		}
		query.Close();
		m_iConsumeItemCostIndex = nPriceIndex.ToArray();
        st_iConsumeItemIDIndex = nIDIndex.ToArray();
        m_iConsumePaymentIndex = nFuncRGTypeIndex.ToArray();
		
        // One Item_ItemList lookup per item ID fills name and icon at the same index; the Step
        // result is not checked, so each ID needs a row there.
        for (int i = 0; i < nIDIndex.Count; i++)
        {
            query = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary(string.Format("SELECT * FROM Item_ItemList WHERE item_id = {0}", nIDIndex[i].ToString()));
            query.Step();
            strNameIndex.Add(query.GetString(query.GetOrdinal("name")));
            nIconIndex.Add(query.GetString(query.GetOrdinal("icon_name"))); 
            query.Close();
        }

        st_iConsumItemNameIndex = strNameIndex.ToArray();
        st_iConsumeItemIconArr = nIconIndex.ToArray();
	}
	//-------------------------------------------------------------
	// UPDATE FUNCTIONS
	//-------------------------------------------------------------		
	void OnEnable()
	{
		UpdateUI();
	}
	//-------------------------------------------------------------
	public void UpdateUI()
	{
		// On a reopen these are the totals OnDisable restored, before any selection is charged
		// again.
		m_iPlayerCoin			= MonoSingleton<DDPlayer>.instance.coin;
		m_iPlayerCash			= MonoSingleton<DDPlayer>.instance.cash;
		m_iPlayerFriendship 	= (int)MonoSingleton<DDPlayer>.instance.m_PlayerInfo.friendShip;
		
		// Walks items 0 to 2, each one rechecking affordability and reapplying all selected costs.
		for(int i = 0; i < 3;++i)
		{
			UpdateConsumeItem((DD_INGAME_CONSUME_ITEM)i);
		}

		UpdateRandomBoostItem();
	}
	//-------------------------------------------------------------
	// 임시로 리소스 바를 가진 플레이어로부터 값을 가져와서 업데이트 한다.
	// 원래는 임시 리소스값을 가져 그 값을 이용해서, 연산을 해줌.
	// 하지만 코인, 캐시, 호감도 바 중간에 인게임에서 값이 변경될 수있기 때문에, 중간에 방해를하지 않n다.
	private void _UpdateResources()
	{
		// Resetting to the cached totals first means costs come off the cache once and never
		// stack; e.g. 1000 cached coin and one selected 300-coin item leave 700 however often this
		// runs.
		MonoSingleton<DDPlayer>.instance.UpdateCoin(m_iPlayerCoin);
		MonoSingleton<DDPlayer>.instance.UpdateCash(m_iPlayerCash);
		MonoSingleton<DDPlayer>.instance.UpdateFriendship(m_iPlayerFriendship);
		//아이템으로 소비하는 가격 소모 리소스는 항상 꺼준다.
		for(int i=0; i < 3; i++)
		{
			// Each selected item's cost is charged in that item's own currency.
			if(st_bConsumeItemUse_Arr[(int)i] == true)
			{
				CurrencyType functionType = m_iConsumePaymentIndex[(int)i];
				MonoSingleton<DDPlayer>.instance.SubtractResources(functionType, m_iConsumeItemCostIndex[(int)i]);
			}
		}
	}
	//-------------------------------------------------------------
	// UI에서 잠시 연산된임시 리소스 값을 가져와서, 아이템 사용 비용을 처리함. 디스에이블 될 때까지는 실제로 값을 수정하지 않는다.
	//-------------------------------------------------------------
	public void _UpdateResources(int iCoin, int iCash, int iFriendship)
	{
		// Replaces the cache, so the restore in OnDisable later uses these values.
		m_iPlayerCoin			= iCoin;
		m_iPlayerCash			= iCash;
		m_iPlayerFriendship 	= iFriendship;
		_UpdateResources();
	}
	//-------------------------------------------------------------
	void OnDisable()
	{
		// Lets the next opening start a game.
		m_bGameStart = false;
		if(MonoSingleton<UI_ScrollStage>.isCreated)
		{
			MonoSingleton<UI_ScrollStage>.instance.ReturnShadow();
		}
		
		// Writes back the cached totals without the selected costs; the static selections stay and
		// are charged again on the next enable.
		MonoSingleton<DDPlayer>.instance.UpdateCoin(m_iPlayerCoin);
		MonoSingleton<DDPlayer>.instance.UpdateCash(m_iPlayerCash);
		MonoSingleton<DDPlayer>.instance.UpdateFriendship(m_iPlayerFriendship);
	}
	//-------------------------------------------------------------
	public int GetConsumeItemCost(DD_INGAME_CONSUME_ITEM item)
    {
        // These getters index by enum value; a value outside the loaded range throws
        // IndexOutOfRangeException.
        return m_iConsumeItemCostIndex[(int)item];
    }
    //-------------------------------------------------------------
	public CurrencyType GetCunsumeCurrency(DD_INGAME_CONSUME_ITEM item)
	{
		return m_iConsumePaymentIndex[(int)item];	
	}
	//-------------------------------------------------------------
    public static uint GetConsumeItemID(DD_INGAME_CONSUME_ITEM item)
    {
        return st_iConsumeItemIDIndex[(int)item];
    }
    //-------------------------------------------------------------
    public static bool GetCheckConsumeItem(DD_INGAME_CONSUME_ITEM item)
    {
        return st_bConsumeItemUse_Arr[(int)item];
    }
    //-------------------------------------------------------------
    public static string GetCheckConsumItemName(DD_INGAME_CONSUME_ITEM item)
    {
        return st_iConsumItemNameIndex[(int)item];
    }
    //-------------------------------------------------------------
    public static string GetCheckConsumeItemIcon(DD_INGAME_CONSUME_ITEM item)
    {
        return st_iConsumeItemIconArr[(int)item];
    }
	//-------------------------------------------------------------
	public void UpdateConsumeItem(DD_INGAME_CONSUME_ITEM item)
	{
		_CheckUseConsumeItem(item);
		int nArrIndex = (int)item;
		
		// A selected item shows its check mark and release label; an unselected one shows its cost
		// label.
		m_ConsumeCheckSpr_Arr[nArrIndex].gameObject.SetActive(st_bConsumeItemUse_Arr[nArrIndex]);
		m_ConsumeItemCostLabel_Arr[nArrIndex].gameObject.SetActive(st_bConsumeItemUse_Arr[nArrIndex] == false);
		m_ConsumeItemReleaseLabel_Arr[nArrIndex].gameObject.SetActive(st_bConsumeItemUse_Arr[nArrIndex]);
		if(st_bConsumeItemUse_Arr[nArrIndex] == false)
		{
			m_ConsumeItemCostLabel_Arr[nArrIndex].text = m_iConsumeItemCostIndex[nArrIndex].ToString();
		}
		
		m_ConsumeCurrencySpr_Arr[nArrIndex].spriteName = Singleton<DDGameDataParser>.instance.GetCurrencyIconName(m_iConsumePaymentIndex[nArrIndex]);
		
		// Passes the cache back in unchanged, which just reapplies the totals and the selected
		// costs.
		_UpdateResources(m_iPlayerCoin, m_iPlayerCash, m_iPlayerFriendship);
	}
	//-------------------------------------------------------------
	private void _CheckUseConsumeItem(DD_INGAME_CONSUME_ITEM item)
	{
		// Unselected items need no check.
		if(st_bConsumeItemUse_Arr[(int)item] == false)
		{
			return;
		}
		CurrencyType iPayRGF = m_iConsumePaymentIndex[(int)item];
		// The enough-check runs on the cached totals with every selected cost taken off, this one's
		// included: a selection the player can pay leaves its currency at zero or more.
		_UpdateResources();
		if(MonoSingleton<DDPlayer>.instance.IsResourcesEnough(iPayRGF, 0) == false)
		{
			// Deselecting drops this cost from later deductions; e.g. 500 cached coin with two
			// 300-coin items selected gives 500 − 600 here, so the checked item is turned off and
			// the reapply leaves 200.
			st_bConsumeItemUse_Arr[(int)item] = false;
		}
	}
	//-------------------------------------------------------------
	// CLICK EVENT FUNCTION
	//-------------------------------------------------------------	
	public void ClickConsumeButton(DD_INGAME_CONSUME_ITEM item)
	{	
		bool value = true;
		// Only selecting needs the purchase check; deselecting is always allowed.
		if (st_bConsumeItemUse_Arr[(int)item] == false)
		{
			//구매가능상황이지 체크. 안되면 코인이나 캐시 상점으로 이동시켜준다
			if (MonoSingleton<DDPlayer>.instance.CheckAvailablePurchase((uint)m_iConsumePaymentIndex[(int)item], (int)m_iConsumeItemCostIndex[(int)item]) == false) return;
		}
		// XOR with true flips the flag.
		st_bConsumeItemUse_Arr[(int)item] = st_bConsumeItemUse_Arr[(int)item] ^ value;
		UpdateConsumeItem(item);
	}
	//-------------------------------------------------------------
	public void ClickHealthConsumeButton()
	{
		ClickConsumeButton(DD_INGAME_CONSUME_ITEM.HEALTH_UP_);
	}
	//-------------------------------------------------------------
	public void ClickAttackConsumeButton()
	{
		ClickConsumeButton(DD_INGAME_CONSUME_ITEM.ATTACK_UP_);
	}
	//-------------------------------------------------------------
	public void ClickReduceCooldownButton()
	{
		ClickConsumeButton(DD_INGAME_CONSUME_ITEM.COOLDOWN_);
	}


	//-------------------------------------------------------------
	// INIT DATA SET FUNCTIONS
	//-------------------------------------------------------------	
	public void UpdateRandomBoostItem()
	{
		m_BuyBoostCostLabel.text = m_iBoostCost.ToString();
		// ID 0 shows the generic description and leaves the currency sprite as it is; any other ID
		// must be a Random item loaded in Awake, or the dictionary lookup throws
		// KeyNotFoundException.
		if(MonoSingleton<DDPlayer>.instance.boostItemID == 0)
		{
			m_BuyBoostDescLabel.text 	= "购买特殊道具，\n可以提高你的战斗力，血量，减少切换角色的冷却时间，并且可以获取更多技能点。";
		}
		else
		{
			m_BuyBoostDescLabel.text 	= m_RandomBoostDesc_Dic[MonoSingleton<DDPlayer>.instance.boostItemID];
			m_BuyBoostCurrencySpr.spriteName = Singleton<DDGameDataParser>.instance.GetCurrencyIconName(m_BoostCurrency);
		}
		
	}
	private void _InitRandomBoostData()
	{
		//부스트 정보
		{

			SQLiteQuery query = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("SELECT * FROM Item_ItemList WHERE category='Random'");
			while (query.Step())
			{
				int     iID 	= query.GetInt32(query.GetOrdinal("item_id"));
				string  strDesc = query.GetString(query.GetOrdinal("description"));

				// A duplicate item_id would make Add throw ArgumentException.
				m_RandomBoostDesc_Dic.Add(iID, strDesc);
			}
			query.Close();
		}
		
		//부스트 아이템 상점 정보
		{
			SQLiteQuery query = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary("SELECT * FROM Item_Shop WHERE shop_code='Boost'");
			// Only the first Boost row is read, and the Step result is not checked.
			query.Step();

			string strCurrency  	= query.GetString(query.GetOrdinal("rg_item_code"));	
			m_BoostCurrency = (CurrencyType)System.Enum.Parse(typeof(CurrencyType), strCurrency);
			m_iBoostCost = query.GetInt32(query.GetOrdinal("price"));

			query.Close();
		}
	}

	//-------------------------------------------------------------
	public void ClickRandomBoostItem()
	{
		// The boost cost is compared with coin; when it is higher, a charge prompt opens whose
		// callback shows the cash shop's gold items.
		if(m_iBoostCost > MonoSingleton<DDPlayer>.instance.coin)
		{
			MonoSingleton<MessageBoxController>.instance.MessageBox(MESSAGE_KIND.WANT_CHARGE, new EventDelegate.Callback(MonoSingleton<MessageBoxController>.instance.m_CashShopUI.UpdateGoldItem), "你没有足够多的金币.\n你想要购买金币吗?", 0, (UISprite)null, "确定", "提示");
			return;
		}
	}
	
}
