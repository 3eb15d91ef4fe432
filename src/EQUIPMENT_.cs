/// <summary>An item's grade (Item_EquipList.grade 1..6).</summary>
public enum EQUIPMENT_
{
	NORMAL = 1,
	RARE,
	SUPERRARE,
	UNIQUE,
	SUPERUNIQUE,
	ULTRAUNIQUE,
}
