/// <summary>
/// The hero classes (Character_ChrList.class + "_"); COMMON_ items fit every class, CLASS_MAX_ is no class.
/// </summary>
public enum DDCHARACTERCLASS_
{
	FIGHTER_,
	ELF_,
	MAGE_,
	DWARF_,
	THIEF_,
	COMMON_,
	CLASS_MAX_,
}
