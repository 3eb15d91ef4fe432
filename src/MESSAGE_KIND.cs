/// <summary>
/// The kinds of one-button message box.
/// </summary>
public enum MESSAGE_KIND
{
	CASH_CHARGE,
	WANT_CHARGE,
}
