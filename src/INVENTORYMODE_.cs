/// <summary>What the inventory list is picking items for.</summary>
public enum INVENTORYMODE_
{
	Normal_,
	Enchant_,
	Compose_,
}
