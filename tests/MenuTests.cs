/*
 * Drives the menu scene and the command-line host through Game, each on a fresh start with its own
 * preferences file. Clicks use the host's pointer coordinates on a 1280x720 screen. Preferences
 * read back after a click or restart show what the menu saved, and one test runs Program.Main on
 * typed commands and reads what it prints.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void HostStartsAtTheNamedSceneAndRunsTypedCommands()
	{
		using (var game = new Game("menu"))
		{
			// Runs the host once on the given input text and arguments and returns its output; the
			// console streams and the 1280x720 resolution are restored in finally, so a --screen
			// argument or an error cannot leak into later runs.
			Func<string, string[], string> host = (commands, args) =>
			{
				var output = new StringWriter();
				TextReader input = Console.In;
				TextWriter print = Console.Out;
				Console.SetIn(new StringReader(commands));
				Console.SetOut(output);
				try { Program.Main(args); }
				finally { Console.SetIn(input); Console.SetOut(print); UnityEngine.Screen.SetResolution(1280, 720, false); }
				return output.ToString();
			};
			// At 640x360 the first tile is expected at (5, 144, 127, 80), half the (10, 288, 253,
			// 160) it reaches full-size; escape should load the menu, and an unknown word is
			// reported without stopping the run.
			string printed = host("frames 30 # the tiles grow in\nscreen\nkey escape\nbogus\nquit\nframes 1\n", new[] { "--screen", "640x360", "mission_select" });
			Assert.Equal("loaded mission_select", printed.Split('\n')[0].Trim());
			Assert.Contains("texture (5, 144, 127, 80) mission1_s.button_image", printed);
			Assert.Contains("loaded menu", printed);
			Assert.Contains("unknown command: bogus", printed);

			// The worker's screen point from `objects`, clicked in a fresh start, selects it.
			string worker = host("frames 10\nobjects unit\nquit\n", new[] { "scene1" }).Split('\n').First(l => l.StartsWith("worker [unit]"));
			string point = worker.Substring(worker.IndexOf(" at ") + 4).Trim();
			Assert.Contains("\"WORKER\"", host("frames 10\nclick " + point + "\nscreen\nquit\n", new[] { "scene1" }));
		}
	}

	[Fact]
	public void PlayOpensMissionSelect()
	{
		using (var game = new Game("menu"))
		{
			Assert.True(game.Shows("button_play_s.button_image"));
			Assert.True(game.Shows("Music:"));
			game.Player.Click(1150, 340);
			Assert.Equal("mission_select", game.Level);
		}
	}

	[Fact]
	public void LanguageButtonFlipsAndIsKeptAfterRestart()
	{
		using (var game = new Game("menu"))
		{
			Assert.Equal("eng", PlayerPrefs.GetString("lang"));
			Assert.True(game.Shows("button_lang_s.button_eng"));
			// Each click toggles eng and rus; Restart keeps the preferences file, so the choice
			// must survive it.
			game.Player.Click(1150, 210);
			Assert.Equal("rus", PlayerPrefs.GetString("lang"));
			Assert.True(game.Shows("button_lang_s.button_rus"));
			game.Restart("menu");
			Assert.True(game.Shows("button_lang_s.button_rus"));
			game.Player.Click(1150, 210);
			Assert.Equal("eng", PlayerPrefs.GetString("lang"));
		}
	}

	[Fact]
	public void ExitQuits()
	{
		using (var game = new Game("menu"))
		{
			// Run returns false once a command ends the host, here the exit button.
			Assert.False(game.Player.Run("click 1150 120"));
			Assert.True(game.Player.Ended);
		}
	}

	[Fact]
	public void KeyLResetsProgressAndLanguage()
	{
		using (var game = new Game("menu"))
		{
			PlayerPrefs.SetString("level2", "open");
			PlayerPrefs.SetString("lang", "rus");
			game.Player.Key("l");
			// After L the opened level should read back as an empty string and the language as eng
			// again.
			Assert.Equal("", PlayerPrefs.GetString("level2"));
			Assert.Equal("eng", PlayerPrefs.GetString("lang"));
		}
	}

	[Fact]
	public void BackdropFollowsTheMouseAndSmokeDrifts()
	{
		using (var game = new Game("menu"))
		{
			Quaternion before = game.Find("camera").transform.rotation;
			float roll = game.Find("menu_cannon").transform.eulerAngles.z;
			game.Player.Mouse(900, 500);
			game.Player.Frames(1);
			Assert.NotEqual(before.eulerAngles, game.Find("camera").transform.rotation.eulerAngles);
			Assert.Equal(game.Find("camera").transform.rotation.eulerAngles, game.Find("title").transform.rotation.eulerAngles);
			Assert.NotEqual(roll, game.Find("menu_cannon").transform.eulerAngles.z, 1);
			Assert.NotEqual(0, game.Find("tree").transform.eulerAngles.y, 3);
			game.Player.Frames(100);
			Assert.Contains(Engine.SceneObjects, o => o.name == "smoke(Clone)");
			GameObject first = Engine.SceneObjects.First(o => o.name == "smoke(Clone)");
			game.Player.Frames(400);
			// Unity's overloaded equality makes a destroyed object equal null, so this checks the
			// first smoke puff was removed within 400 frames.
			Assert.True(first == null);
		}
	}
}
