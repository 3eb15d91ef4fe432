/// <summary>
/// One of the player's friends, as the game's server lists them.
/// </summary>
public class FriendData
{
	public string userId;
	public string name;
	/// <summary>The friend's heroes with the items they wear, as the server answers them (GetFriendHero).</summary>
	public System.Collections.Generic.List<CHR_INFO> heroes;
}
