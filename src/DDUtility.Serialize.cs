/*
 * Holds a click-flag component plus static helpers. The helpers hash a file to lowercase hex MD5,
 * turn an object into Base64 text through BinaryFormatter, and turn that text back into an object.
 * Each serialize or deserialize helper sets MONO_REFLECTION_SERIALIZER to "yes" before the
 * formatter call and to "no" after it, so the variable ends as "no" whatever it was before.
 */
using UnityEngine;

using System; 
using System.IO; 
using System.Runtime.Serialization.Formatters.Binary; 
using System.Security.Cryptography; 
using System.Text;

public class ButtonClickCheck : MonoBehaviour
{
	public	bool IsButtonClick = false;
	void Start () 
	{
		
	}	
	void Update () 
	{
		
	}
	void	OnPress()
	{
	}

	void OnClick()
	{
		// The OnClick message sets this flag, and nothing in this class clears it, so whoever
		// reads it must reset it.
		IsButtonClick = true;
	}
	
}

public class DDUtility : MonoSingleton<DDUtility> 
{
	#region Some_Cypto
	public DDUtility()
	{
	}

	/// <summary>
	/// FileMode.Open makes a missing path throw. The 16 hash bytes become 32 hex characters through
	/// "x2", e.g. byte 0x0A gives "0a".
	/// </summary>
	public static string GetMD5Checksum(string strFilePath)
	{
		FileStream fs = new FileStream(strFilePath, FileMode.Open);
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] bytes = md5.ComputeHash(fs);
		fs.Close();
		System.Text.StringBuilder sb = new StringBuilder();
		for (int Idx = 0; Idx < bytes.Length; Idx++)
		{
			sb.Append(bytes[Idx].ToString("x2"));
		}
		return sb.ToString();
	}
	#endregion
	
	
	#region Data Serialize, Deserialize
	/// <summary>
	/// Does the same as dataToString but accepts only reference types; ByteToStruct reverses the
	/// Base64 result.
	/// </summary>
	public static string StructToString <T> (T data) where T : class
	{
		Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
		
		string str = string.Empty;
		
		BinaryFormatter _serializer = new BinaryFormatter ();
		
		MemoryStream memoryStream = new MemoryStream ();
		_serializer.Serialize (memoryStream, data);
		
		str = Convert.ToBase64String (memoryStream.ToArray ());

		Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "no");
		
		return str;
	}

	public static string dataToString<T>(T data)
	{
		Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");

		string str = string.Empty;

		BinaryFormatter _serializer = new BinaryFormatter ();

		MemoryStream memoryStream = new MemoryStream ();
		_serializer.Serialize (memoryStream, data);

		str = Convert.ToBase64String (memoryStream.ToArray ());
		
		Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "no");

		return str;
	}	

	/// <summary>
	/// Reverses StructToString and dataToString by decoding Base64 and then deserializing; the
	/// caller casts the returned object. Text that is not valid Base64 makes
	/// Convert.FromBase64String throw FormatException.
	/// </summary>
	public static object ByteToStruct(string data)
	{
		Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");

		object obj = null;		
		
		BinaryFormatter _deserializer = new BinaryFormatter ();
		
		MemoryStream memoryStream = new MemoryStream (Convert.FromBase64String(data));
		obj = _deserializer.Deserialize (memoryStream);
		
		Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "no");

		return obj;
	}	
	#endregion

}
