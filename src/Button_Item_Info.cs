/// <summary>A displayed item that is not an owned equip: level, grade, icon, class, stack and name.</summary>
public class Button_Item_Info
{
	public int level;
	public int grade;
	public string iconPath;
	public DDCHARACTERCLASS_ equipClass = DDCHARACTERCLASS_.CLASS_MAX_;
	public int stack;
	public string itemName;
}
