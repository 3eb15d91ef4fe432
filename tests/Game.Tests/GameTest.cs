using System;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: a fresh engine, with persistentDataPath and the server folder in a new temp folder.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Folder, "data"));
		Environment.SetEnvironmentVariable("GAME_SERVER_PATH", Path.Combine(Folder, "server"));
		Directory.CreateDirectory(Path.Combine(Folder, "server"));
		Engine.Reset();
		// What a new process starts with: no reference DB yet, no config object yet, the LoadScene scene registered.
		typeof(Singleton<GameDB>).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(DDGameConfig).GetField("_index", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		LoadingScene.RegisterScene();
	}

	/// <summary>The server stand-in's account file.</summary>
	protected string AccountFile { get { return Path.Combine(Folder, "server", "account.json"); } }

	/// <summary>The account as the server stand-in keeps it.</summary>
	protected JsonObject Saved()
	{
		return JsonNode.Parse(File.ReadAllText(AccountFile)).AsObject();
	}

	/// <summary>Runs host commands and gives back what the host printed.</summary>
	protected static string RunHost(string commands, out int exitCode)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { exitCode = Host.Run(new StringReader(commands)); }
		finally { Console.SetOut(old); }
		return output.ToString();
	}

	public void Dispose()
	{
		Engine.Reset();
		try { Directory.Delete(Folder, true); } catch (IOException) { }
	}
}
