/// <summary>
/// The party slots: index into DDPlayer.m_charSlotNumber.
/// </summary>
public enum RESERVED_CHAR_TYPE
{
	TYPE_LEADER = 0,
	TYPE_SUPPORT1,
	TYPE_SUPPORT2,
}
