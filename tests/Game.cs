using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection { }

/// <summary>
/// Runs the game as the example program does: its scenes, the stand-in's frames and its commands, in a save
/// folder of its own. The game keeps its state in statics, so every test class that uses this is in "game".
/// </summary>
public static class Game
{
	public static string SaveDir;

	/// <summary>A new save folder, then the title scene, which loads the saved stage.</summary>
	public static void Start(int seed = 1)
	{
		SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Restart(seed);
	}

	/// <summary>Starts the program again on the same save folder, as a new run would.</summary>
	public static void Restart(int seed = 1)
	{
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
		EngineHost.Reset();
		foreach (var type in typeof(CommonCanvas).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition) continue;
			foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
			}
		}
		typeof(SavableSingleton<SaveData>).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		UnityEngine.Random.InitState(seed);
		Scenes.Register();
		EngineHost.LoadFirstScene("Title");
		EngineHost.Frame();
	}

	/// <summary>Typed commands, as the example reads them; returns what they and the game printed.</summary>
	public static string Run(params string[] lines)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (var line in lines) Commands.Run(line, output);
		}
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static SaveData Save => SavableSingleton<SaveData>.Instance;
}
