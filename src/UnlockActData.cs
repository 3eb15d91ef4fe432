using UnityEngine;

/// <summary>
/// One unlock announcement: a character (mainDesc = name, subDesc = nickname, spriteName = icon) or a difficulty
/// (mainDesc = name, spriteColor = its colour).
/// </summary>
public class UnlockActData
{
	public UnlockActType actType;
	public string mainDesc;
	public string subDesc;
	public string spriteName;
	public Color spriteColor;
}
