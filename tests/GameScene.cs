using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the player's own scene builder, in a fresh data folder, and acts as
// the person at the screen through the player's commands.
public static class GameScene
{
	public static string NewDataFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "helix-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("PLAYER_DATA_DIR", folder);
		return folder;
	}

	// a launch of the app: the engine and the game's singletons start empty, the data folder stays
	public static CInGame Launch(SystemLanguage language = SystemLanguage.English)
	{
		Host.Reset();
		Application.systemLanguage = language;
		foreach (Type type in new[] { typeof(CPlayerDataMgr), typeof(CTable_LoadMgr), typeof(CPfMgr), typeof(CEffectMgr), typeof(CBgmMgr) })
		{
			type.GetField("mpInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
		Player.Start();
		Player.Wait(4);
		Assert.Empty(Host.Errors);
		return InGame;
	}

	public static CInGame StartNew()
	{
		NewDataFolder();
		return Launch();
	}

	public static CInGame InGame { get { return Host.FindAll<CInGame>()[0]; } }
	public static CMainUI MainUI { get { return InGame.mpMainUI; } }
	public static CPlayerSaveData Save { get { return CPlayerDataMgr.GetInst().mPlayerSaveData; } }

	// runs the commands and returns what they printed, the stand-ins' prints included
	public static string Do(params string[] lines)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (string line in lines)
			{
				Player.Execute(line, output);
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Empty(Host.Errors);
		return output.ToString();
	}
}
