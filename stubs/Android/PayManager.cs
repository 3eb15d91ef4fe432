// Stand-in for the Android channel SDK class com.game.Ourplam.PayManager (sign-in and payment). Sign-in is not
// rebuilt. Reached through UnityEngine.AndroidJavaClass by its Java name.
namespace AndroidPlugins
{
	public static class PayManager
	{
		// The SDK would show its sign-in screen and answer the game later. Here no screen is shown and
		// no answer is sent back.
		public static void ToLogin()
		{
		}
	}
}
