using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh start of the host for one test: its own preferences file, the scene built by the host's
// scene builder, the player's commands, and what was printed.
public class Game : IDisposable
{
	public readonly List<string> Printed = new List<string>();
	public readonly Player Player;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	public Game(string scene, int frames = 6)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		UnityEngine.Random.InitState(1);
		Engine.Reset();
		// A player reaches a mission through the menu, which saves the language.
		if (scene.StartsWith("scene")) PlayerPrefs.SetString("lang", "eng");
		Player = new Player(Printed.Add);
		Player.Load(scene);
		Player.Frames(frames);
	}

	// The same game started again, as a player restarting the host: preferences stay.
	public void Restart(string scene)
	{
		Engine.Reset();
		Player.Load(scene);
		Player.Frames(6);
	}

	public string Level { get { return Engine.LoadedLevel; } }
	public List<string> Screen { get { return Player.Screen(); } }
	public bool Shows(string text) { return Screen.Any(l => l.Contains(text)); }
	public GameObject Find(string name) { return GameObject.Find(name); }
	public T Script<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public void Click(GameObject o, int button = 0)
	{
		Vector3 p = Player.ClickPoint(o);
		Player.Click(p.x, p.y, button);
	}

	public void Dispose()
	{
		Assert.Empty(Engine.Errors);
		File.Delete(prefs);
	}
}
