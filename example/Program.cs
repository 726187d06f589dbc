// The start: does the engine's part. It builds the scenes (Scenes.cs), loads the first one, runs a frame and then
// reads commands (Commands.cs) from standard input, one a line, until quit, the end of input or Application.Quit.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		EngineHost.SceneLoaded += name => Console.WriteLine("[scene] " + name);
		Scenes.Register();
		EngineHost.LoadFirstScene("Title");
		EngineHost.Frame();
		string line;
		while (!EngineHost.QuitCalled && (line = Console.ReadLine()) != null && Commands.Run(line, Console.Out))
		{
		}
	}
}
