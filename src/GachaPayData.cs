/// <summary>One gacha draw offered (an Item_Shop 'Gacha' row): its number, currency and price.</summary>
public class GachaPayData
{
	public int gachaNumber;
	public CurrencyType payment;
	public int pay;
}
