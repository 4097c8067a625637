/*
 * Checks the mission selection screen and the briefings: tiles grow to size over about 30 frames,
 * locked tiles ignore clicks until their level preference reads open, escape returns to the menu,
 * and a briefing shows text in the saved language before a press loads its mission. LayoutTests
 * covers the layout scene's keyboard sizing, its printed lines and its centred button.
 */
using UnityEngine;
using Xunit;

public class MissionSelectTests
{
	// Tile n (1..5) centre in the host's pointer coordinates on a 1280x720 screen.
	static float TileX(int n) { return 1280 * (0.008f + 0.198f * (n - 1) + 0.099f); }
	/// <summary>
	/// Flips the GUI's top-down 0.4 + 0.111 of the height into the pointer's bottom-up y: 720 -
	/// 367.92 = 352.08; tile 1 is then at x 136.96 and tile 3 at x 643.84.
	/// </summary>
	const float TileY = 720 - 720 * (0.4f + 0.111f);

	[Fact]
	public void TilesGrowInAndMissionOneOpensItsBriefing()
	{
		using (var game = new Game("mission_select", 1))
		{
			// After one frame the tile is still small at (131, 364, 13, 8); thirty frames later it
			// is (10, 288, 253, 160).
			Assert.Contains(game.Screen, l => l.Contains("texture (131, 364, 13, 8) mission1_s.button_image"));
			game.Player.Frames(30);
			Assert.Contains(game.Screen, l => l.Contains("texture (10, 288, 253, 160) mission1_s.button_image"));
			game.Player.Click(TileX(1), TileY);
			Assert.Equal("mission1_info", game.Level);
		}
	}

	[Fact]
	public void LockedTilesIgnoreClicksUntilOpened()
	{
		using (var game = new Game("mission_select", 30))
		{
			Assert.True(game.Shows("mission3_s.lock"));
			game.Player.Click(TileX(3), TileY);
			Assert.Equal("mission_select", game.Level);
			// Set before Restart so the new scene reads it; the 30 frames let the tiles finish
			// growing before the click.
			PlayerPrefs.SetString("level3", "open");
			game.Restart("mission_select");
			game.Player.Frames(30);
			Assert.False(game.Shows("mission3_s.lock"));
			game.Player.Click(TileX(3), TileY);
			Assert.Equal("mission3_info", game.Level);
		}
	}

	[Fact]
	public void EscapeGoesBackToMenu()
	{
		using (var game = new Game("mission_select"))
		{
			game.Player.Key("escape");
			Assert.Equal("menu", game.Level);
		}
	}

	[Fact]
	public void BriefingShowsTextInSavedLanguageAndAClickLoadsTheMission()
	{
		using (var game = new Game("mission4_info"))
		{
			Assert.True(game.Shows("Mission 4"));
			PlayerPrefs.SetString("lang", "rus");
			game.Restart("mission4_info");
			Assert.True(game.Shows("Миссия 4"));
			game.Player.Mouse(600, 300);
			// The full-screen loading image is expected while scene4 is already the loaded level.
			game.Player.Press();
			Assert.Contains(game.Screen, l => l == "texture (0, 0, 1280, 720) mission_info_s.loading_image");
			Assert.Equal("scene4", game.Level);
		}
	}
}

public class LayoutTests
{
	[Fact]
	public void ArrowsMoveAndResizeAndSpacePrintsTheLines()
	{
		using (var game = new Game("layout"))
		{
			// Arrows with shift held are expected to resize, and without it to move, ending at
			// (64, 36, 128, 72).
			game.Player.Hold("left shift");
			game.Player.Hold("right");
			game.Player.Hold("down");
			game.Player.Frames(50);
			game.Player.Free("left shift");
			game.Player.Frames(25);
			game.Player.Free("right");
			game.Player.Free("down");
			Assert.Contains("texture (64, 36, 128, 72) test_s.button_image", game.Screen);
			game.Player.Key("space");
			// The lines give sizes as screen fractions: 64 of 1280 is 0.05, and 128 of 1280 prints
			// as 0.09999.
			Assert.Contains(game.Printed, l => l.StartsWith("x=Screen.width*0.05") && l.Contains("\nwidth=Screen.width*0.09999"));
		}
	}

	[Fact]
	public void BaseButtonIsCentredAndPrintsItsPress()
	{
		using (var game = new Game("layout"))
		{
			var button = game.Script<base_button>("layout");
			// 512 and 315 are the top-left that centres a 256 by 90 button on 1280x720.
			Assert.Equal(1280 / 2 - 256 / 2, button.x);
			Assert.Equal(720 / 2 - 90 / 2, button.y);
			game.Player.Click(640, 360);
			Assert.Contains("!!!!!!!!!!!!!!!!!!", game.Printed);
		}
	}
}
