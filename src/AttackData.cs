/// <summary>
/// One hit: its damage, whether a hero dealt it, whether it is critical or melee, and the extra knockback.
/// </summary>
public struct AttackData
{
	public int iDamage;
	public bool bCharacterAttack;
	public bool bCritical;
	public bool bMeleeAttack;
	public float fAddKnockbackForce;
}
