/// <summary>
/// The database slots of GameDB.
/// </summary>
public enum DDDBLIST_
{
	Reference,
}
