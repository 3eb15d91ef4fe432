/*
 * Checks the console host opening the credit screen, and the DDUtility helpers that turn an object
 * into bytes and back and hash a file as lowercase hex MD5.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Xunit;

public class FoundationTests : GameTest
{
	[Fact]
	public void HostOpensTheCreditScreenWhichScrollsOnEnable()
	{
		string output = RunHost("open UI_Credit\nframes 2\nshow\nquit\n", out int code);

		Assert.Equal(0, code);
		Assert.Contains("  m_ScrollView  pos=(0.0, 100.0, 0.0)", output);
		Assert.DoesNotContain("error", output);
	}

	[Serializable]
	class StoredResult
	{
		public int stage_id = 7;
		public byte stage_clear_rate = 3;
		public string name = "boss";
	}

	[Fact]
	public void DDUtilityRoundTripsSerializableDataAndHashesFiles()
	{
		// An object goes through StructToString and back through ByteToStruct, and the fields left
		// at their initializers (3 and "boss") must come back along with the changed stage_id.
		StoredResult result = (StoredResult)DDUtility.ByteToStruct(DDUtility.StructToString(new StoredResult { stage_id = 12 }));
		Assert.Equal(12, result.stage_id);
		Assert.Equal(3, result.stage_clear_rate);
		Assert.Equal("boss", result.name);
		Assert.Equal(5, (int)DDUtility.ByteToStruct(DDUtility.dataToString(5)));

		string file = Path.Combine(Folder, "dr.bytes");
		File.WriteAllBytes(file, new byte[] { 1, 2, 3, 200 });
		Assert.Equal(Convert.ToHexString(MD5.HashData(File.ReadAllBytes(file))).ToLowerInvariant(), DDUtility.GetMD5Checksum(file));
	}
}
