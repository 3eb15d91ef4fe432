/// <summary>
/// The battle camera; m_bYAxisChase = it follows the party's height.
/// </summary>
public class CameraControll : MonoSingleton<CameraControll>
{
	public bool m_bYAxisChase = true;

	public static CameraControll GetCamControl()
	{
		return instance;
	}
}
