/// <summary>
/// String building helper.
/// </summary>
public static class GString
{
	public static string Append(string format, params object[] args)
	{
		return string.Format(format, args);
	}
}
