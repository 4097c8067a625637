// The player's hands and eyes: typed commands for the mouse and keys, frames run on the
// stand-in engine, and what the GUI drew printed. The host's start and the tests both use it.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Player
{
	readonly Action<string> write;

	public Player(Action<string> write)
	{
		this.write = write;
		Mouse(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
		Engine.Log = write;
		Engine.BuildScene = name =>
		{
			if (name == null) return;
			if (Scenes.Build(name)) write("loaded " + name);
			else Debug.LogError("Level '" + name + "' couldn't be loaded");
		};
	}

	public bool Ended { get { return Engine.QuitRequested; } }

	public void Load(string scene) { Engine.LoadLevel(scene); }

	public void Frames(int n)
	{
		for (int i = 0; i < n && !Ended; i++) Engine.Frame();
	}

	public void Mouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }

	public void Click(float x, float y, int button = 0)
	{
		Mouse(x, y);
		Press(button);
		Release(button);
		Frames(1);
	}

	public void Press(int button = 0)
	{
		Input.SetButton(button, true);
		Frames(1);
	}

	public void Release(int button = 0)
	{
		Input.SetButton(button, false);
		Frames(1);
	}

	public void Drag(float x1, float y1, float x2, float y2)
	{
		Mouse(x1, y1);
		Press(0);
		for (int i = 1; i <= 4; i++)
		{
			Mouse(x1 + (x2 - x1) * i / 4, y1 + (y2 - y1) * i / 4);
			Frames(1);
		}
		Release(0);
	}

	public void Key(string name)
	{
		Hold(name);
		Frames(1);
		Free(name);
	}

	public void Hold(string name) { Input.SetKey(Input.Key(name), true); }
	public void Free(string name) { Input.SetKey(Input.Key(name), false); }

	public void Wheel(float delta)
	{
		Input.SetWheel(delta);
		Frames(1);
	}

	public List<string> Screen()
	{
		var lines = new List<string>();
		foreach (GuiItem item in Engine.Drawn) lines.Add(item.ToString());
		return lines;
	}

	public List<string> Objects(string tag)
	{
		var lines = new List<string>();
		foreach (GameObject o in Engine.SceneObjects)
			if (tag == null || o.tag == tag) lines.Add(o.name + " [" + o.tag + "] " + o.transform.position + At(o));
		return lines;
	}

	// Where the scene's camera shows a point of the world, in pointer coordinates, z the depth
	// (0 without a camera).
	public static Vector3 OnScreen(Vector3 world)
	{
		Camera camera = Engine.PointerCamera;
		if (camera == null) return Vector3.zero;
		Vector3 v = camera.WorldToViewportPoint(world);
		return new Vector3(v.x * UnityEngine.Screen.width, v.y * UnityEngine.Screen.height, v.z);
	}

	// The point at which a click hits the object.
	public static Vector3 ClickPoint(GameObject o) { return OnScreen(o.transform.position + new Vector3(0, 3, 0)); }

	// The click point as `objects` prints it; none when it is behind the camera.
	static string At(GameObject o)
	{
		Vector3 p = ClickPoint(o);
		return p.z > 0 ? " at " + Math.Round(p.x) + " " + Math.Round(p.y) : "";
	}

	// Runs one command line; false when the host is to end.
	public bool Run(string line)
	{
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return !Ended;
		Func<int, float> num = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		Func<int, int> button = i => w.Length > i ? int.Parse(w[i]) : 0;
		try
		{
			switch (w[0])
			{
				case "frames": Frames((int)num(1)); break;
				case "mouse": Mouse(num(1), num(2)); break;
				case "click": Click(num(1), num(2), button(3)); break;
				case "press": Press(button(1)); break;
				case "release": Release(button(1)); break;
				case "drag": Drag(num(1), num(2), num(3), num(4)); break;
				case "key": Key(string.Join(" ", w, 1, w.Length - 1)); break;
				case "hold": Hold(string.Join(" ", w, 1, w.Length - 1)); break;
				case "free": Free(string.Join(" ", w, 1, w.Length - 1)); break;
				case "wheel": Wheel(num(1)); break;
				case "screen": Screen().ForEach(write); break;
				case "objects": Objects(w.Length > 1 ? w[1] : null).ForEach(write); break;
				case "quit": return false;
				default: write("unknown command: " + w[0]); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			write("bad command: " + line.Trim());
		}
		return !Ended;
	}
}
