using UnityEngine;

/// <summary>One pooled cash shop entry: name, icon and price; a click buys it through UI_CashShop.</summary>
public class Button_LobbyShop : Actor
{
	public UILabel m_NameLabel;
	public UISprite m_IconSpr;
	public UILabel m_PriceLabel;
	public bool m_bIsSell;
	public LobbyShopButtonInfo m_Info;

	public void UpdateButton(LobbyShopButtonInfo info)
	{
		m_Info = info;
		m_NameLabel.text = info.itemName;
		m_IconSpr.spriteName = info.iconName;
		m_PriceLabel.text = info.price.ToString();
	}

	void OnClick()
	{
		if (m_bIsSell)
			MonoSingleton<UI_CashShop>.instance.BuyItem(m_Info.purchaseCode, m_Info);
	}
}
