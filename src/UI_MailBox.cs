/*
 * Drives the mailbox panel, with its point and gift tabs, and fetches mail totals from GameServer.
 * OpenMailbox starts _OpenMailBox on DDPlayer, which waits until m_bRecieveMailOK is set, then
 * shows the panel and refreshes the list. _BeginGetMail, called right after, parses the server's
 * mail array and sums ticket and friendship counts into DDPlayer before setting that flag.
 * Switching tabs swaps the tab sprites, shows one button pivot and lifts the chosen tab above the
 * other by depth, and the Item_ItemList rows decide whether a mail item needs a popup and which
 * mail item type it has.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

public class UI_MailBox : MonoSingleton<UI_MailBox> {
    /// <summary>
    /// SetDepth puts the selected tab's sprite, New mark and label at 21, 22 and 23 and the other
    /// tab's at 17, 18 and 19, so the selected tab always draws on top with its parts in the same
    /// order.
    /// </summary>
    private const int StandardDepth = 20;
	public delegate void completeFunc();

    public UISprite m_PointTapSprite;
    public UISprite m_GiftTapSprite;
    public enum MailboxTap
    {
        Point=0,
        Gift,
        Tap_Max
    }
    
	public MailboxTap m_MailTapType = MailboxTap.Point;
    public GameObject m_PointButtonPivot;
    public GameObject m_GiftButtonPivot;

    UISprite pointNew;
    UISprite giftNew;
    UILabel pointLabel;
    UILabel giftLabel;

    public UIScrollBar m_ScrollBar;
    public UIScrollView m_ScrollView;
    public UIGrid m_GridPivot;
    public UIPanel m_Panel;
    public UILabel m_EmptyLabel;

    IObjectPool m_MailButtonPool;

    bool m_bOpenMailbox;

    public UISprite m_PointNewSpr;
    public UISprite m_GiftNewSpr;


    /// <summary>
    /// Set by _EndGetMailList and consumed by GetMailList, which resets it after calling back.
    /// </summary>
    bool m_bMailOK = false;
    List<Button_Mail> m_UseMailButton_List = new List<Button_Mail>();

    public UILabel m_TotalTicketLabel;
    public UILabel m_TotalFriendshipLabel;


    bool m_bOpeningMail = false;


    string str_ItemName;
    UISprite spr_Tex;


    int m_iRecieveMailIndex;
    int m_iGachaItemIndex;

    public GameObject	m_PopupPivot;
	public Button_ItemIcon		m_PopupItemIcon;
	public UISprite		m_PopupResourceIcon;
	public UILabel		m_PopupSendNameLabel;
	public UILabel		m_PopupItemNameLabel;

    bool m_bRecieveMailOK = false;

    /// <summary>
    /// Caches the mail pool and each tab's New sprite and label by child name; both tab sprites
    /// need children named Sprite_New and Label, or Awake throws.
    /// </summary>
    protected override void Awake() 
	{
		base.Awake();

        m_MailButtonPool = ObjectSpawner.GetObjectPool("Button_Mail");
        pointNew = m_PointTapSprite.transform.FindChild("Sprite_New").GetComponent<UISprite>();
        pointLabel = m_PointTapSprite.transform.FindChild("Label").GetComponent<UILabel>();


        giftNew = m_GiftTapSprite.transform.FindChild("Sprite_New").GetComponent<UISprite>();
        giftLabel = m_GiftTapSprite.transform.FindChild("Label").GetComponent<UILabel>();
	}

    public void Close()
    {
	    gameObject.SetActive(false);
    }

    public void TakeAllTicket()
    {
        // Returns at once when no ticket mail is pending; 4 is the item id whose mail counts
        // _BeginGetMail sums into totalMailTicket, as 5 is for friendship.
        if(MonoSingleton<DDPlayer>.instance.totalMailTicket == 0)
        {
            return;
        }

        int iItemCode = 4;
    }

    public void TakeAllFriendShip()
    {
        if(MonoSingleton<DDPlayer>.instance.totalMailFriendship == 0)
        {
            return;
        }

        int iItemCode = 5;
    }


    /// <summary>
    /// The tab is stored first, since both the sprite update and the list update read
    /// m_MailTapType.
    /// </summary>
    public void ClickTapButton(MailboxTap mailType)
    {
        m_MailTapType = mailType;

        _UpdateTapSprite();

		UpdateMailList();
    }

    void _UpdateTapSprite()
    {
        switch(m_MailTapType)
        {
			case MailboxTap.Point:

                m_PointTapSprite.spriteName = "A_UI_Button_overroll_2";
                m_GiftTapSprite.spriteName = "A_UI_Button_overroll_3";

                m_PointButtonPivot.gameObject.SetActive(true);
                m_GiftButtonPivot.gameObject.SetActive(false);
                SetDepth();
                
				break;


			case MailboxTap.Gift:

                m_PointTapSprite.spriteName = "A_UI_Button_overroll_3";
                m_GiftTapSprite.spriteName = "A_UI_Button_overroll_2";

                m_PointButtonPivot.gameObject.SetActive(false);
                m_GiftButtonPivot.gameObject.SetActive(true);
                SetDepth();

				break;
        }
    }

    void SetDepth()
    {
        switch (m_MailTapType)
        {
            case MailboxTap.Point:
                m_PointTapSprite.depth = StandardDepth + 1;
                pointNew.depth = StandardDepth + 2;
                pointLabel.depth = StandardDepth + 3;

                m_GiftTapSprite.depth = StandardDepth - 3;
                giftNew.depth = StandardDepth - 2;
                giftLabel.depth = StandardDepth - 1;
                break;
            case MailboxTap.Gift:
                m_GiftTapSprite.depth = StandardDepth + 1;
                giftNew.depth = StandardDepth + 2;
                giftLabel.depth = StandardDepth + 3;

                m_PointTapSprite.depth = StandardDepth -3;
                pointNew.depth = StandardDepth -2;
                pointLabel.depth = StandardDepth -1;
                break;
        }
    }

    public void ClickPointTap()
    {
        ClickTapButton(MailboxTap.Point);
    }

    public void ClickGiftTap()
    {
        ClickTapButton(MailboxTap.Gift);
    }

    /// <summary>
    /// m_bOpenMailbox stops a second open while one is waiting for mail; _OpenMailBox clears it
    /// after showing the list.
    /// </summary>
    public void OpenMailbox()
    {
        if(m_bOpenMailbox)
        {
            return;
        }

        // Runs on DDPlayer, as the mailbox is hidden until the mail arrives.
        MonoSingleton<DDPlayer>.instance.StartCoroutine(_OpenMailBox());
        // This must follow StartCoroutine. The coroutine clears m_bRecieveMailOK before its first
        // yield and this call then sets it, so the panel opens on the next frame; in the other
        // order the flag would be cleared again and the coroutine would wait forever.
        _BeginGetMail();
    }

    IEnumerator _OpenMailBox()
    {
        m_bOpenMailbox = true;
        m_bRecieveMailOK = false;

		while( m_bRecieveMailOK == false )
		{
			yield return null;
		}

        gameObject.SetActive(true);
		UpdateMailList();
		m_bOpenMailbox = false;
    }


    void ClearMailButton()
    {
        for(int i=0; i<m_UseMailButton_List.Count; ++i)
        {
            m_UseMailButton_List[i].OnDeactive();
        }

        m_UseMailButton_List.Clear();
    }

    public void UpdateMailList()
    {
        UpdateMailList(true);
    }


    public void UpdateMailList(bool bScrollPosReset)
    {
        ClearMailButton();


    }

    /// <summary>
    /// Ignored while a mail is being opened; an empty name or a null sprite keeps the value stored
    /// before.
    /// </summary>
    public void OpenMail(int iMailIndex , string itemName = "" , UISprite tex = null)
	{
        if (m_bOpeningMail == true)
            return;

        if(!itemName.Equals(string.Empty))
            str_ItemName = itemName;

        if(tex != null)
            spr_Tex = tex;
	}

    public void SetGachaItemIndex(int iIndex)
    {
        m_iGachaItemIndex = iIndex;
    }

    /// <summary>
    /// Plays the gacha act for the inventory item at the stored index; _EndGacha, its callback,
    /// fades in with 0.7f and marks mail as received.
    /// </summary>
    void _BeginGacha()
    {
        MonoSingleton<Acting_Gacha>.instance.StartAct(MonoSingleton<DDInventory>.instance.indexInven[m_iGachaItemIndex], new EventDelegate.Callback(_EndGacha));
        
    }

    void _EndGacha()
    {
        MonoSingleton<FadeShadow>.instance.FadeIn(null, 0.7f);
        m_bRecieveMailOK = true;
    }
    public void CloseGetPopup()
	{
        m_PopupPivot.gameObject.SetActive(false);
	}
    void _BeginOpenMail()
    {
        CLogger.Log("SendRecv MailIndex: " + m_iRecieveMailIndex);
    }

    void _BeginGetMail()
    {
        DDPlayer player = MonoSingleton<DDPlayer>.instance;
        player.totalMailTicket = 0;
        player.totalMailFriendship = 0;
        // Totals are reset first, so a repeated fetch does not add to the last one; each mail with
        // itemId 4 adds its count to tickets, each with 5 to friendship, and others are ignored.
        // Mails (4,2), (5,10) and (4,3) give 5 tickets and 10 friendship.
        foreach (JsonNode mail in JsonNode.Parse(GameServer.GetMail()).AsArray())
        {
            if ((int)mail["itemId"] == 4) player.totalMailTicket += (int)mail["count"];
            if ((int)mail["itemId"] == 5) player.totalMailFriendship += (int)mail["count"];
        }
        _EndProcessMail();
    }

    void _EndProcessMail()
    {
        m_bRecieveMailOK = true;
        CLogger.Log("EndProcessMail." + m_bRecieveMailOK);

    }

    /// <summary>
    /// Reads the first row's category and type: gacha items and PlayToken or FriendShip resources
    /// need no popup, and every other item does.
    /// </summary>
    bool _CheckNeedGetPopup(int iItemID)
    {
        string category = string.Empty;
        string type = string.Empty;

        SQLiteQuery reader = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary(string.Format("SELECT * FROM Item_ItemList WHERE item_id={0}", iItemID));
        reader.Step();
        category = reader.GetString(reader.GetOrdinal("category"));
        type = reader.GetString(reader.GetOrdinal("type"));
        reader.Close();

		if(((category == "Gacha")) ||
            ((category == "Resource") && ((type == "PlayToken") || (type == "FriendShip"))))
        {
            return false;
        }

        return true;
    }

    public enum MailItemType
    {
        Point = 0,
        Gacha,
        Equipment,
        Booster,

        ItemType_Max,
    }

    /// <summary>
    /// Maps the category column to a mail item type; any category other than the four listed gives
    /// ItemType_Max.
    /// </summary>
    MailItemType _CheckMailItemType(int iItemID)
    {
        string category = string.Empty;


        SQLiteQuery reader = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference).GetQuary(string.Format("SELECT category FROM Item_ItemList WHERE item_id={0}", iItemID));
        reader.Step();
        category = reader.GetString(0);        
        reader.Close();

        switch (category)
        {
            case "Resource":
                return MailItemType.Point;
            case "Boost":
                return MailItemType.Booster;
            case "Gacha":
                return MailItemType.Gacha;
            case "Equipment":
                return MailItemType.Equipment;
        }

        return MailItemType.ItemType_Max;
    }

    

    /// <summary>
    /// Waits frame by frame until _EndGetMailList marks the list ready, then clears the flag so the
    /// next call waits again, and calls compFunc.
    /// </summary>
    public IEnumerator GetMailList(completeFunc compFunc)
    {
        while (m_bMailOK == false)
        {
            yield return null;
        }

        m_bMailOK = false;
        compFunc();
    }


    void _BeginGetMailList()
    {
    }

    void _EndGetMailList()
    {
        m_bMailOK = true;
    }


}
