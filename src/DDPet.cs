/// <summary>
/// The pet the player uses (DDPlayer.m_Pet).
/// </summary>
public class DDPet
{
	public DDPetInfo m_PetInfo;

	/// <summary>The pet collects the item a monster dropped.</summary>
	public void OnMonsterKill_DropItem(DDItem item)
	{
		CLogger.Log("DDPet::OnMonsterKill_DropItem - pet " + m_PetInfo.petID + " collects " + item.m_ItemType);
		item.PickUp();
	}
}
