// Stand-in for the Android Java plug-in class com.melletra.DND.mi.AssetCopyer: copies a file out of the app's
// packaged assets. The packaged assets are a folder here: the environment variable GAME_ASSETS_PATH, default
// "assets" under the working folder. Reached through UnityEngine.AndroidJavaClass by its Java name.
using System;
using System.IO;

namespace AndroidPlugins
{
	public static class AssetCopyer
	{
		const string AssetsPathVariable = "GAME_ASSETS_PATH";

		// Progress of the last copy, 0..1; read from other threads while a copy runs.
		static volatile float s_Percent;

		static string AssetsFolder
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable(AssetsPathVariable);
				if (string.IsNullOrEmpty(folder))
				{
					folder = "assets";
				}
				return Path.GetFullPath(folder);
			}
		}

		// Copies the named asset to destPath, replacing it, and returns true; returns false when the
		// asset is missing or cannot be written. Blocks until the copy ends.
		public static bool copyFile(string asset, string destPath)
		{
			s_Percent = 0f;
			try
			{
				using (FileStream input = File.OpenRead(Path.Combine(AssetsFolder, asset)))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(destPath)));
					using (FileStream output = File.Create(destPath))
					{
						long total = input.Length;
						long copied = 0;
						byte[] buffer = new byte[64 * 1024];
						int read;
						while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
						{
							output.Write(buffer, 0, read);
							copied += read;
							s_Percent = (float)copied / total;
						}
					}
				}
				s_Percent = 1f;
				return true;
			}
			catch (IOException)
			{
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
		}

		public static float GetPercent()
		{
			return s_Percent;
		}
	}
}
