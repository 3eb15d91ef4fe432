/// <summary>One cash shop entry (a System_ChargeList row).</summary>
public class LobbyShopButtonInfo
{
	public string itemName;
	public string iconName;
	public string purchaseCode;
	public LobbyShopExpensionFunc expension;
	public float price;
	public int paymentID;
	public int chargeCnt;
}
