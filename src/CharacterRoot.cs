/// <summary>The lobby's party: the heroes of the party slots (DDPlayer.m_charSlotNumber), null for an empty slot.</summary>
public class CharacterRoot : MonoSingleton<CharacterRoot>
{
	public DDPlayerCharacter[] m_CharacterList = new DDPlayerCharacter[3];

	protected override void Awake()
	{
		base.Awake();
		for (int i = 0; i < m_CharacterList.Length; ++i)
		{
			DDPlayerCharacter character = null;
			MonoSingleton<DDPlayer>.instance.characterList.TryGetValue(MonoSingleton<DDPlayer>.instance.m_charSlotNumber[i], out character);
			m_CharacterList[i] = character;
		}
	}
}
