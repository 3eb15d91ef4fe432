/// <summary>What a cash shop button does when clicked.</summary>
public enum LobbyShopExpensionFunc
{
	PURCHASE,
}
