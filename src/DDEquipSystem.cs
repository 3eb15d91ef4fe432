/// <summary>
/// What a hero wears: one item per part (null = empty) and the skill its weapon gives (null = none).
/// </summary>
public class DDEquipSystem
{
	public IEquip m_Head;
	public IEquip m_Body;
	public IEquip m_Weapon;
	public DDAbility m_SpecifyWeaponAbility;
}
