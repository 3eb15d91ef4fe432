/// <summary>The gacha tier by what it is paid with; indexes the gacha screen's tier arrays.</summary>
public enum PAYMENTMETHOD_
{
	Cash_,
	Gold_,
	Friendship_,
}
