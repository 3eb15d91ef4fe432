// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs (namespace CodeStage.AntiCheat.ObscuredTypes, as in ACTk 1.x):
// saved values over UnityEngine.PlayerPrefs. The toolkit encrypts keys and values; here each value is kept under
// its own key as plain text, so a value written with PlayerPrefs.SetString(key, ...) is read back here.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		// "" when the key is missing, as PlayerPrefs gives.
		public static string GetString(string key)
		{
			return PlayerPrefs.GetString(key);
		}

		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
		}
	}
}
