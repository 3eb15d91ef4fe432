/// <summary>
/// Plain (non-MonoBehaviour) singleton: the instance is created on first use.
/// </summary>
public class Singleton<T> where T : new()
{
	private static T s_Instance;

	public static T instance
	{
		get
		{
			if (s_Instance == null)
				s_Instance = new T();
			return s_Instance;
		}
	}
}
