/// <summary>
/// Where an item is worn (Item_EquipList.part + "_").
/// </summary>
public enum DDEQUIPPART_
{
	HEAD_,
	BODY_,
	WEAPON_,
	EQUIP_MAX_,
}
