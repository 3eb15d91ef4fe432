/*
 * Exercises the gacha, the cash shop and the in-game item shop against an account written for each
 * test, checking both the player in memory and the saved file. The gacha's busy flag and the item
 * shop's static selection array are private, so they are read or reset through reflection. In
 * these tests the item shop takes consumable prices from memory when picked. They are expected to
 * reach the file only at stage start, and to be handed back on close if the stage never starts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Baseline account: 1000 coin, 25 cash, 30 friendship, no tickets, and one item 21307 worn by
	/// the knight.
	/// </summary>
	const string Account = @"{ ""userId"": ""guest-0801"", ""coin"": 1000, ""cash"": 25, ""friendShip"": 30, ""ticket"": 0, ""party"": [11004, 0, 0],
		""heroes"": [ {""id"": 11004, ""level"": 3, ""exp"": 0, ""skillStep"": 0, ""activeSkills"": [0, 0, 0, 0]} ],
		""items"": [ {""index"": 1, ""id"": 21307, ""level"": 1, ""exp"": 0, ""hero"": 11004} ] }";

	DDPlayer Player { get { return MonoSingleton<DDPlayer>.instance; } }
	MessageBoxController Box { get { return MonoSingleton<MessageBoxController>.instance; } }

	void Load(string account = Account)
	{
		File.WriteAllText(AccountFile, account);
		// The previous test's Reset disabled its cash shop, whose OnDisable made a message box after the clean-up.
		MonoSingleton<MessageBoxController>.instance = Engine.Build<MessageBoxController>();
		Player.LoadData();
		MonoSingleton<DDGame>.instance.LoadSystemParam();
	}

	UI_Gacha OpenGacha()
	{
		// Turning the object off and on runs its disable and enable path, after which the first
		// tab shows with its 2~5 grade range.
		UI_Gacha gacha = Engine.Build<UI_Gacha>(new Dictionary<string, int> { { "m_GachaUIList", 3 }, { "m_CurrencyCheckSprArr", 3 } });
		gacha.m_EmotionPivot.AddComponent<Animation>();
		gacha.gameObject.SetActive(false);
		gacha.gameObject.SetActive(true);
		return gacha;
	}

	bool Busy(UI_Gacha gacha)
	{
		// Reads the private flag that is set while a draw is in process.
		return (bool)typeof(UI_Gacha).GetField("m_bGachaProcess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gacha);
	}

	[Fact]
	public void GachaDrawPaysAddsAnItemOfTheShownTierPlaysTheActAndAllowsTheNextDraw()
	{
		Load();
		UI_Gacha gacha = OpenGacha();
		Assert.Equal("2~5 级", gacha.m_GradeLabel.text);
		Assert.True(gacha.m_GachaUIList[0].activeSelf);

		// The friendship window narrows the grade range to 1~3 and checks only the third currency
		// mark.
		gacha.OpenFriendshipGachaWindow();
		Assert.Equal("1~3 级", gacha.m_GradeLabel.text);
		Assert.Equal("友情抽取.", gacha.m_GachaDescLabel.text);
		Assert.True(gacha.m_CurrencyCheckSprArr[2].activeSelf && !gacha.m_CurrencyCheckSprArr[0].activeSelf);

		// The second call arrives while the first draw is still in process and is ignored. One
		// draw costs 123 coin (1000 → 877) and adds one item, so the inventory holds two.
		gacha.StartGacha(70003);
		gacha.StartGacha(70003);
		Assert.Equal(877, (int)Saved()["coin"]);
		JsonArray items = Saved()["items"].AsArray();
		Assert.Equal(2, items.Count);
		DDEquipInfo drawn = Singleton<DDGameDataParser>.instance.GetEquipInfo((int)items[1]["id"]);
		Assert.InRange(drawn.grade, 1, 3);
		// At 1.2 s the act shows the drawn item and the draw is still busy. By 2.7 s it has ended
		// and the fade has cleared, so the next call draws again: coin 877 → 754 and three items.
		Engine.RunFor(1.2f);
		Assert.True(MonoSingleton<Acting_Gacha>.instance.m_ActObject.activeSelf);
		Assert.Equal((int)items[1]["id"], MonoSingleton<Acting_Gacha>.instance.m_Item.m_EquipInfo.id);
		Assert.True(Busy(gacha));
		Engine.RunFor(1.5f);
		Assert.False(Busy(gacha));
		Assert.Equal(0f, MonoSingleton<FadeShadow>.instance.m_fAlpha);

		gacha.StartGacha(70003);
		Assert.Equal(754, (int)Saved()["coin"]);
		Assert.Equal(3, Saved()["items"].AsArray().Count);
	}

	[Fact]
	public void GachaDrawThePlayerCannotPayChangesNothing()
	{
		// With 100 coin, draw 70001 is refused before anything starts. The gacha is not busy, coin
		// and inventory are unchanged, and the account file text stays the same.
		Load(Account.Replace("\"coin\": 1000", "\"coin\": 100"));
		string before = File.ReadAllText(AccountFile);
		UI_Gacha gacha = OpenGacha();
		gacha.StartGacha(70001);
		Assert.False(Busy(gacha));
		Assert.Equal(100, Player.coin);
		Assert.Single(MonoSingleton<DDInventory>.instance.indexInven);
		Assert.Equal(before, File.ReadAllText(AccountFile));
	}

	UI_CashShop OpenCashShop()
	{
		UI_CashShop shop = Engine.Build<UI_CashShop>();
		// The message box keeps this shop in m_CashShopUI, and the boost test later reads the shop
		// from there.
		Box.m_CashShopUI = shop;
		return shop;
	}

	List<Button_LobbyShop> Buttons(UI_CashShop shop)
	{
		// Each listing waits two frames before collecting the grid's buttons.
		Engine.RunFrames(2);
		return shop.m_Grid.GetComponentsInChildren<Button_LobbyShop>().ToList();
	}

	[Fact]
	public void CashShopListsTheTabsRowsAndBuysThroughTheStoreOnlyWhenPaid()
	{
		Load();
		UI_CashShop shop = OpenCashShop();
		Assert.True(Box.m_Camera.enabled);
		shop.UpdateTicketItem();
		// The ticket tab lists one row priced at 10. The first tab button is active and the second
		// is shown disabled.
		Button_LobbyShop ticket = Buttons(shop).Single();
		Assert.Equal("Ticket", ticket.m_NameLabel.text);
		Assert.Equal("10", ticket.m_PriceLabel.text);
		Assert.True(shop.m_ActiveButton_Arr[0].gameObject.activeSelf && shop.m_DisableButton_Arr[1].gameObject.activeSelf);

		shop.UpdateCrystalItem();
		List<Button_LobbyShop> crystals = Buttons(shop);
		Assert.Equal(new[] { "4.99", "19.99" }, crystals.Select(b => b.m_PriceLabel.text).OrderBy(s => s.Length));
		Button_LobbyShop crystal = crystals.First(b => b.m_PriceLabel.text == "4.99");
		// Without st_bAnswerPaid the click saves nothing. With it, each click adds 60 cash (25 →
		// 85 → 145) and shows the success message. The flag is static, so finally clears it for
		// later tests.
		UICamera.Click(crystal.gameObject);
		Assert.Equal(25, (int)Saved()["cash"]);

		Billing.InAppBilling.st_bAnswerPaid = true;
		try
		{
			UICamera.Click(crystal.gameObject);
			Assert.Equal(85, (int)Saved()["cash"]);
			Assert.Equal("购买成功!", Box.m_MessageLabel.text);
			UICamera.Click(crystal.gameObject);
			Assert.Equal(145, (int)Saved()["cash"]);
		}
		finally { Billing.InAppBilling.st_bAnswerPaid = false; }

		// With the config flag set, the crystal tab lists no rows. Close turns the message box
		// camera back off.
		MonoSingleton<DDGameConfig>.instance.m_bRemoveGoogleBillingButton = true;
		shop.UpdateCrystalItem();
		Assert.Empty(Buttons(shop));
		shop.Close();
		Assert.False(Box.m_Camera.enabled);
	}

	[Fact]
	public void CashShopBuysWithTheAccountsCurrencyOnlyWhenItSuffices()
	{
		Load(Account.Replace("\"cash\": 25", "\"cash\": 15"));
		UI_CashShop shop = OpenCashShop();
		shop.UpdateTicketItem();
		Button_LobbyShop ticket = Buttons(shop).Single();
		// With 15 cash, one click buys the ticket row: 10 cash for 5 tickets, which read back as
		// the Energy currency. At 5 cash the second click changes nothing.
		UICamera.Click(ticket.gameObject);
		Assert.Equal(5, (int)Saved()["cash"]);
		Assert.Equal(5, (int)Saved()["ticket"]);
		UICamera.Click(ticket.gameObject);
		Assert.Equal(5, (int)Saved()["cash"]);
		Assert.Equal(5, Player.GetCurrencyValue(CurrencyType.Energy));
	}

	UI_IngameItemShop OpenItemShop()
	{
		// The chosen-consumable flags are static and outlive a test, so they are reset to three
		// false entries. Opening and closing a cash shop first sets Box.m_CashShopUI.
		typeof(UI_IngameItemShop).GetField("st_bConsumeItemUse_Arr", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new bool[3]);
		OpenCashShop().Close();
		UI_IngameItemShop shop = Engine.Build<UI_IngameItemShop>();
		shop.OpenIngameItemShop();
		return shop;
	}

	[Fact]
	public void ItemShopPreviewsBoostCostsAndTheStageStartPaysThemAndATicket()
	{
		// The account gets one ticket and a boost ID, and the stage map selects stage 2 so that
		// the start has a target.
		Load(Account.Replace("\"ticket\": 0", "\"ticket\": 1, \"boostItemID\": 60010"));
		Engine.Build<UI_ScrollStage>().m_iSelectStageID = 2;
		UI_IngameItemShop shop = OpenItemShop();
		Assert.Equal("开始", shop.m_GameStartLabel.text);
		Assert.Equal(new[] { "500", "5", "20" }, shop.m_ConsumeItemCostLabel_Arr.Select(l => l.text));
		Assert.Equal("UI_Icon_Friendship", shop.m_ConsumeCurrencySpr_Arr[2].spriteName);
		Assert.Equal("1000", shop.m_BuyBoostCostLabel.text);
		Assert.Equal(new[] { "One random boost for the stage", "UI_Icon_Gold" }, new[] { shop.m_BuyBoostDescLabel.text, shop.m_BuyBoostCurrencySpr.spriteName });

		// Health, attack and cooldown cost 500 coin, 5 cash and 20 friendship, taken from memory
		// at once: 1000/25/30 → 500/20/10. Clicking attack again unchecks it and hands back the 5
		// cash. The cooldown pick survives a close and reopen.
		shop.ClickHealthConsumeButton();
		shop.ClickAttackConsumeButton();
		shop.ClickReduceCooldownButton();
		Assert.Equal(new[] { 500, 20, 10 }, new[] { Player.coin, Player.cash, Player.m_PlayerInfo.friendShip });
		Assert.True(shop.m_ConsumeCheckSpr_Arr[1].gameObject.activeSelf);
		shop.ClickAttackConsumeButton();
		Assert.Equal(25, Player.cash);
		Assert.False(shop.m_ConsumeCheckSpr_Arr[1].gameObject.activeSelf);
		shop.Close();
		shop.OpenIngameItemShop();
		Assert.True(shop.m_ConsumeCheckSpr_Arr[2].gameObject.activeSelf);

		// The stage starts between 0.5 s and 1.2 s after the click. Only then are the ticket, coin
		// and friendship saved (0, 500, 10), and closing after the start keeps the spent values.
		shop.ClickGameStart();
		Engine.RunFor(0.5f);
		Assert.Equal(0, MonoSingleton<DDGame>.instance.m_iStageID);
		Engine.RunFor(0.7f);
		Assert.Equal(2, MonoSingleton<DDGame>.instance.m_iStageID);
		shop.Close();
		Assert.Equal(new[] { 500, 25, 10 }, new[] { Player.coin, Player.cash, Player.m_PlayerInfo.friendShip });
		Assert.Equal(new[] { 0, 500, 10 }, new[] { (int)Saved()["ticket"], (int)Saved()["coin"], (int)Saved()["friendShip"] });
	}

	[Fact]
	public void ItemShopStopsWithoutATicketOrWithAFullInventoryAndKeepsTheGoldBoughtForTheBoost()
	{
		// With 600 coin, the health pick leaves 100, which can't pay the 1000-coin random boost,
		// so a notice box offers the gold shop. Its single row turns 20 cash into 5000 coin. The
		// saved values are 5600 coin, since the 500 for health is still unsaved, and 5 cash.
		Load(Account.Replace("\"coin\": 1000", "\"coin\": 600"));
		UI_IngameItemShop shop = OpenItemShop();
		shop.ClickHealthConsumeButton();
		Assert.Equal(100, Player.coin);
		shop.ClickRandomBoostItem();
		Assert.Equal("提示", Box.m_TitleLabel.text);
		Box.ClickAccept();
		Engine.RunFrames(2);
		Assert.Equal(UI_CashShop.ShopType.Gold, Box.m_CashShopUI.shoptype);
		Assert.True(Box.m_CashShopUI.gameObject.activeSelf);
		UICamera.Click(Buttons(Box.m_CashShopUI).Single().gameObject);
		Assert.Equal(new[] { 5600, 5 }, new[] { (int)Saved()["coin"], (int)Saved()["cash"] });

		// The first start has no ticket. The second has one ticket but 49 more copies of item
		// 21307, and the stage still doesn't start or play its effect. Close hands back the
		// unsaved 500, so memory matches the saved 5600 coin and 5 cash.
		shop.ClickGameStart();
		Player.AddItem((int)CurrencyType.Energy, 1);
		Player.AddItem(21307, 49);
		shop.ClickGameStart();
		Engine.RunFor(0.5f);
		Assert.Equal(0, MonoSingleton<DDGame>.instance.m_iStageID);
		Assert.False(shop.m_GameStartEff.isPlaying);
		shop.Close();
		Assert.Equal(new[] { 5600, 5 }, new[] { Player.coin, Player.cash });
	}
}
