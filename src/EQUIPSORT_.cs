/// <summary>The inventory ordering an equipment slot asks for when it opens the inventory.</summary>
public enum EQUIPSORT_
{
	DEFAULT_,
	HEAD_,
	BODY_,
	WEAPON_,
}
