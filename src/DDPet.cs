/// <summary>
/// The pet the player uses (DDPlayer.m_Pet).
/// </summary>
public class DDPet
{
	public DDPetInfo m_PetInfo;
}
