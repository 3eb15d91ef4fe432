/// <summary>
/// A pet (a Pet_PetList row) and the account's state of it: level 0 = not caught, upgradeStack = stacked copies,
/// checkNew = not yet seen. DDGameDataParser keeps one object per pet id.
/// </summary>
public class DDPetInfo
{
	public int petID;
	public int level;
	public int upgradeStack;
	public bool checkNew;
	public string name;
	public string iconSpriteName;
	public PETCLASS_ petClass;
	public int grade;
	public string catchDescription;
	public string attackDescription;
	public string comboAttackDescription;
	public int finalStat;
	public float finalActCycle;
}
