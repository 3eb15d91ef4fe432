/// <summary>A pet's class (Pet_PetList.class 'Attacker' / 'Helper').</summary>
public enum PETCLASS_
{
	Attacker_,
	Helper_,
}
