/// <summary>The price of a pet's next level (a Pet_UpgradeList row).</summary>
public class DDPetUpgradeInfo
{
	public int upgradeCost;
	public CurrencyType currency;
}
