/*
 * Builds the cash shop's product list for one tab at a time and carries a purchase through to
 * delivery. UpdateShop runs _UpdateShop as a coroutine on DDPlayer. That coroutine records the
 * tab, shows the panel and toggles the tab sprites. It then deactivates the previous buttons and
 * spawns one pooled Button_LobbyShop for each listed System_ChargeList row whose type matches the
 * tab name. A purchase starts at BuyItem, which looks up the item id; _BeginBuyItem then charges
 * through in-app billing or from the player's resources, and _EndBuyItem grants the items and
 * saves, with m_BuyInfo, m_iBuyItemID and m_bBuyingItem carrying the purchase between these steps.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;

public class UI_CashShop : MonoSingleton<UI_CashShop>
{
    public UIPanel	m_Panel;
    public UIScrollView m_ScrollView;
    public UIGrid m_Grid;
    public UILabel m_CashShopDisableLabel;

    /// <summary>
    /// Buttons spawned by the last refresh; _ClearButton deactivates and empties this list before
    /// each rebuild so no button from the previous tab remains.
    /// </summary>
    List<Button_LobbyShop> m_UseButtonList = new List<Button_LobbyShop>();
    /// <summary>
    /// Order matters: _ControlButtons walks the values from Ticket up to Type_Max, and Type_Max
    /// sizes both sprite arrays, so each tab needs a sprite at its own index in both arrays; the
    /// value's name is also the type string matched in System_ChargeList.
    /// </summary>
    public enum ShopType
    {
        Ticket = 0,
        Gold,
        Crystal,
        Functionality,
        Type_Max
    }
    public UISprite[] m_ActiveButton_Arr = new UISprite[(int)ShopType.Type_Max];
    public UISprite[] m_DisableButton_Arr = new UISprite[(int)ShopType.Type_Max];

    /// <summary>
    /// Tab last shown, starting at Functionality; UpdateShop() with no argument rebuilds this tab.
    /// </summary>
    ShopType m_ShopType = ShopType.Functionality;

    public void Close()
    {
	    gameObject.SetActive(false);
    }

    void OnDisable()
    {        
        MonoSingleton<MessageBoxController>.instance.ApplyCameraEnable(false);
        RemoveVideoZone_WatchVideo();
    }

    /// <summary>
    /// Paired with OnDisable so that showing the shop turns the message box camera on and hiding it
    /// turns the camera off.
    /// </summary>
    void OnEnable()
    {
        MonoSingleton<MessageBoxController>.instance.ApplyCameraEnable(true);
        SetVideoZone_WatchVideo();
    }
    



    protected override void Awake() 
	{
		base.Awake();
    }

    public ShopType shoptype
    {
        get { return m_ShopType; }
    }

    void _ClearButton()
    {
        for(int i=0; i<m_UseButtonList.Count; ++i)
        {
            m_UseButtonList[i].OnDeactive();
        }

        m_UseButtonList.Clear();

    }

    public void UpdateShop()
    {
        UpdateShop(m_ShopType);
    }

    /// <summary>
    /// For each tab, shows the active sprite only for m_ShopType and the disabled sprite for the
    /// rest; with Gold selected, index 1 shows its active sprite and indices 0, 2 and 3 show their
    /// disabled ones. It must run after m_ShopType is set.
    /// </summary>
    void _ControlButtons()
    {
        for(ShopType i=ShopType.Ticket; i<ShopType.Type_Max; ++i)
        {
            int iShopType = (int)i;
            m_ActiveButton_Arr[iShopType].gameObject.SetActive(m_ShopType == i);
            m_DisableButton_Arr[iShopType].gameObject.SetActive( m_ShopType != i);
        }
    }

    /// <summary>
    /// Starts the rebuild on DDPlayer rather than on this panel, since the panel may still be
    /// inactive here and Unity cannot start a coroutine on an inactive object; _UpdateShop itself
    /// activates the panel.
    /// </summary>
    public void UpdateShop(ShopType shopType)
    {
        MonoSingleton<DDPlayer>.instance.StartCoroutine(_UpdateShop(shopType));
    }

    IEnumerator _UpdateShop(ShopType shopType)
    {
        if (shopType == ShopType.Crystal)
        {
            bool bGetSkuDetails = false;
            bool bCheck = false;
            if (bCheck)
            {
                MonoSingleton<MessageBoxController>.instance.SetNetworkWaitImage(true);

                while (!bGetSkuDetails)
                {
                    yield return null;
                }
                MonoSingleton<MessageBoxController>.instance.SetNetworkWaitImage(false);
            }
        }

        m_CashShopDisableLabel.gameObject.SetActive(false);

		// The tab is stored before the buttons are toggled and the rows are queried, because
		// _ControlButtons and the query both read it.
		m_ShopType = shopType;
		gameObject.SetActive(true);

        _ControlButtons();
        _ClearButton();

		// The query below filters on type = strShopType, the tab's name.
		string		strShopType = shoptype.ToString();

		List<LobbyShopButtonInfo> infoList = new List<LobbyShopButtonInfo>();


        // Rows are collected into infoList first and spawned only after the reader is closed.
        SQLiteQuery reader = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary(string.Format("SELECT * FROM System_ChargeList WHERE type='{0}'" , strShopType));
        while (reader.Step())
        {
            LobbyShopButtonInfo  info;

            info = new LobbyShopButtonInfo();
            
            string RgItemName = reader.GetString(reader.GetOrdinal("rg_item_code"));
            // Currency tabs label every row with that currency's display name from
            // DDGameDataParser; only Functionality rows use their own item_name column.
            if( shoptype != ShopType.Functionality)
            {
                string strItemName = string.Empty;

                switch(shoptype)
                {
                case ShopType.Ticket:
                    strItemName = Singleton<DDGameDataParser>.instance.GetCurrencyName(CurrencyType.Energy);
                    break;
                case ShopType.Crystal:
                    strItemName = Singleton<DDGameDataParser>.instance.GetCurrencyName(CurrencyType.Gems);
                    break;
                case ShopType.Gold:
                    strItemName = Singleton<DDGameDataParser>.instance.GetCurrencyName(CurrencyType.Gold);
                    break;
                }
                info.itemName = strItemName;
            }
            else
            {
                info.itemName = reader.GetString(reader.GetOrdinal("item_name"));
            }

            info.iconName = reader.GetString(reader.GetOrdinal("item_icon_name"));
            
            info.purchaseCode = reader.GetString(reader.GetOrdinal("purchase_code"));
            info.expension = LobbyShopExpensionFunc.PURCHASE;
            // The price is stored as text and parsed with the invariant culture, so "0.99" reads
            // as 0.99 whatever the device locale.
            info.price = float.Parse(reader.GetString(reader.GetOrdinal("price")), System.Globalization.CultureInfo.InvariantCulture);
            info.paymentID = reader.GetInt32(reader.GetOrdinal("payment_id"));
            info.chargeCnt = reader.GetInt32(reader.GetOrdinal("charge_cnt"));


            // With m_bRemoveGoogleBillingButton on, Crystal rows are read but not added, so that
            // tab shows no products.
            if(shoptype == ShopType.Crystal && MonoSingleton<DDGameConfig>.instance.m_bRemoveGoogleBillingButton)
            {
            }
            else
            {
                infoList.Add(info);
            }
        }

        reader.Close();


        IObjectPool pool = ObjectSpawner.GetObjectPool("Button_LobbyShop");

        for (int i = 0; i < infoList.Count; ++i)
        {
            // Buttons spawn under the grid at the origin; the grid's Reposition at the end lays
            // them out.
            Button_LobbyShop button = pool.SpawnObject2D<Button_LobbyShop>(m_Grid.transform , UnityEngine.Vector3.zero);

            button.m_bIsSell = true;

            m_UseButtonList.Add(button);

            button.UpdateButton(infoList[i]);            
        }
        infoList.Clear();

        // Done once all buttons exist, so the list opens at its top with its final spacing.
        m_ScrollView.ResetPosition();
        m_Grid.Reposition();
    }

    /// <summary>
    /// These four methods each open one tab without taking an argument.
    /// </summary>
    public void UpdateTicketItem()
    {
        UpdateShop(ShopType.Ticket);
    }

    public void UpdateGoldItem()
    {
        UpdateShop(ShopType.Gold);
    }

    public void UpdateCrystalItem()
    {
        UpdateShop(ShopType.Crystal);
    }

    public void UpdateFunctionalityItem()
    {
        UpdateShop(ShopType.Functionality);
    }
    /// <summary>
    /// The purchase in progress: set by BuyItem and read by the later steps; m_bBuyingItem makes
    /// further BuyItem calls return until _EndBuyItem or EndBuy clears it.
    /// </summary>
    LobbyShopButtonInfo     m_BuyInfo;
    bool                    m_bBuyingItem;
    /// <summary>
    /// ObscuredInt from the anti-cheat library keeps the item id encoded in memory and converts
    /// implicitly to and from int.
    /// </summary>
    ObscuredInt m_iBuyItemID =0;

    /// <summary>
    /// Finds the Item_ItemList row whose type equals the purchase code, takes its item_id and
    /// starts the charge; only the first matching row is read.
    /// </summary>
    public void BuyItem(string strPurchaseCode , LobbyShopButtonInfo buyInfo)
    {
        if( m_bBuyingItem == true)
            return;

        m_BuyInfo = buyInfo;

        m_bBuyingItem = true;


        // Single quotes are doubled so a code such as it's stays one SQL string literal; a null
        // code becomes the empty string.
        string strSafePurchaseCode = strPurchaseCode == null ? string.Empty : strPurchaseCode.Replace("'", "''");
		SQLiteQuery reader = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary(string.Format("SELECT * FROM Item_ItemList WHERE type='{0}' ", strSafePurchaseCode));
		reader.Step();

        int itemID = reader.GetInt32(reader.GetOrdinal("item_id"));
        string category = reader.GetString(reader.GetOrdinal("category"));
		reader.Close();

        m_iBuyItemID = itemID;
        _BeginBuyItem();
    }

    void _BeginBuyItem()
    {
        // The price doubles as the resource cost, truncated to int: a price of 150.7 charges 150
        // of the payment currency.
        int iItemID = m_iBuyItemID;
        float fPrice = m_BuyInfo.price;
        int iChargeCount = (int)fPrice;
        int iPaymentType = m_BuyInfo.paymentID;

        // Cash is real money, charged by the store; any other currency is paid from the account.
        DDPlayer player = MonoSingleton<DDPlayer>.instance;
        if ((CurrencyType)iPaymentType == CurrencyType.Cash)
        {
            // The store answers through this callback; until it runs, m_bBuyingItem stays set. A
            // paid result finishes the purchase, while any other result releases the lock through
            // EndBuy(false).
            Billing.InAppBilling.Purchase(m_BuyInfo.purchaseCode, fPrice, bPaid => { if (bPaid) _EndBuyItem(); else EndBuy(false); });
        }
        else if (player.IsResourcesEnough((CurrencyType)iPaymentType, iChargeCount))
        {
            player.SubtractResources((CurrencyType)iPaymentType, iChargeCount);
            _EndBuyItem();
        }
        else
        {
            EndBuy(false);
        }
    }

    /// <summary>
    /// Clears the lock, grants chargeCnt of the looked-up item and saves right away, then raises
    /// the success alert.
    /// </summary>
    void _EndBuyItem()
    {
		m_bBuyingItem = false;

        CLogger.Log("UI_CashShop::_EndBuyItem()");

        MonoSingleton<DDPlayer>.instance.AddItem(m_iBuyItemID, m_BuyInfo.chargeCnt);
        MonoSingleton<DDPlayer>.instance.SaveWithItemShop();

        SendRGA_PurchaseInfo();

		MonoSingleton<MessageBoxController>.instance.AlertPop("购买成功!");

    }

    /// <summary>
    /// Releases the purchase lock; the purchase steps call it with false when billing or the
    /// balance check fails.
    /// </summary>
    public void EndBuy(bool bSuccess)
    {
        m_bBuyingItem = false;

        CLogger.Log("UI_CashShop::EndBuy() " + bSuccess.ToString());

        if (bSuccess)
        {
            SendRGA_PurchaseInfo();
        }        
    }

    /// <summary>
    /// For a Cash purchase the count taken is chargeCnt and the balance is read from Gems; for any
    /// other currency the count is the truncated price and the balance is that currency's.
    /// </summary>
    void SendRGA_PurchaseInfo()
    {
        float fPrice = m_BuyInfo.price;
        int iChargeCount = (int)fPrice;
        int iPaymentType = m_BuyInfo.paymentID;
        CurrencyType currencyType = (CurrencyType)iPaymentType;
        int iCurrencyValue = MonoSingleton<DDPlayer>.instance.GetCurrencyValue(currencyType);

        if (currencyType == CurrencyType.Cash)
        {
            iChargeCount = (int)m_BuyInfo.chargeCnt;
            iCurrencyValue = MonoSingleton<DDPlayer>.instance.GetCurrencyValue(CurrencyType.Gems);
        }
    }

    public void OnClickWatchVideoButton()
    {
    }

    public void WatchVideo()
    {
    }
    public UIButton m_WatchVideoButton;
    public UISprite m_WatchVideoSprite;
    public BoxCollider m_WatchVideoCollider;
    public UILabel m_WatchVideoLabel;
    const string m_strWatchVideoZoneKey = "WatchVideo_GetCrystal";

    public void SetVideoZone_WatchVideo()
    {
    }

    public void RemoveVideoZone_WatchVideo()
    {
    }


    /// <summary>
    /// On success, shows the reward popup through a coroutine and logs the name; a failed result
    /// does nothing.
    /// </summary>
    void OnV4VCResult(bool bSuccess, string strName, int iAmount)
    {

        if (bSuccess)
        {
            StartCoroutine(PopupV4VCBattery(iAmount));

            CLogger.Log("OnV4VCResult - Name: " + strName);
        }

    }

    IEnumerator PopupV4VCBattery(int iAmount)
    {

        // The alert is raised one frame after the result arrives.
        yield return null;

        MonoSingleton<MessageBoxController>.instance.AlertPop( iAmount == 1 ? string.Format("谢谢观看视频.\n你获得了 {0} 钻石!" , iAmount) : string.Format("谢谢观看视频.\n你获得了 {0} 钻石!" , iAmount), null, "观看视频");




    }

    void OnWatchVideoAvailableChange(bool bAvailable, string strZoneID)
    {
    }

    public void OnClickCheckOffer()
    {
    }
}
