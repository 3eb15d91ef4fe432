/// <summary>
/// A currency, numbered as its Item_ItemList resource row: Cash and Gems are the one premium balance (cash), Energy
/// is the play ticket.
/// </summary>
public enum CurrencyType
{
	None = 0,
	Gold = 1,
	Cash = 2,
	Gems = 3,
	Energy = 4,
	Friendship = 5,
}
