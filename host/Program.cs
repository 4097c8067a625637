// The host: plays the engine's part for the game scripts. It builds the scene named on the
// command line (menu by default), then reads commands from standard input, one a line.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = "menu";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--screen" && i + 1 < args.Length)
			{
				string[] size = args[++i].Split('x');
				Screen.SetResolution(int.Parse(size[0]), int.Parse(size[1]), false);
			}
			else scene = args[i];
		}
		var player = new Player(Console.WriteLine);
		player.Load(scene);
		string line;
		while (!player.Ended && (line = Console.ReadLine()) != null)
			if (!player.Run(line)) break;
		return 0;
	}
}
