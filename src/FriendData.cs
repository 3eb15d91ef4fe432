/// <summary>
/// One of the player's friends, as the game's server lists them.
/// </summary>
public class FriendData
{
	public string userId;
	public string name;
}
