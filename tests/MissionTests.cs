/*
 * Plays missions one and three through Game: edge scrolling, wheel zoom and shake, minimap jumps,
 * selection by click, shift-click and drag box, right-click orders, fading messages, the pause
 * menu and mission goals. World positions become pointer coordinates through Player.OnScreen or
 * Game.Click, and results are read back from scene components, Time.timeScale and saved
 * preferences.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
	/// <summary>
	/// Looked up by name on every read, so each check sees the camera's current position.
	/// </summary>
	static Vector3 CameraAt { get { return GameObject.Find("camera").transform.position; } }

	[Fact]
	public void CameraPansAtTheEdgesZoomsWithTheWheelAndQuakes()
	{
		using (var game = new Game("scene1"))
		{
			Vector3 start = CameraAt;
			game.Player.Mouse(1279, 360);
			game.Player.Frames(10);
			// Ten frames at the right edge should move the camera 2 units per frame, 20 in all;
			// the row at y 719 moves it along z the same way.
			Assert.Equal(start.x + 10 * 2, CameraAt.x, 2);
			game.Player.Mouse(640, 719);
			game.Player.Frames(10);
			Assert.Equal(start.z + 10 * 2, CameraAt.z, 2);
			game.Player.Mouse(640, 360);
			game.Player.Wheel(-0.1f);
			// One step down should lift the camera to 108; twenty more stop at 160 and twenty up
			// stop at 50, the expected zoom limits.
			Assert.Equal(108, CameraAt.y, 2);
			for (int i = 0; i < 20; i++) game.Player.Wheel(-0.1f);
			Assert.Equal(160, CameraAt.y, 2);
			for (int i = 0; i < 20; i++) game.Player.Wheel(0.1f);
			Assert.Equal(50, CameraAt.y, 2);
			Vector3 still = CameraAt;
			// One frame after set_quake the shake should already displace the camera.
			GameObject.Find("camera").SendMessage("set_quake", 5);
			game.Player.Frames(1);
			Assert.NotEqual(still, CameraAt);
		}
	}

	[Fact]
	public void MinimapPressMovesTheCameraWithinItsBounds()
	{
		using (var game = new Game("scene1"))
		{
			// The minimap is taken as a square of 0.18 of the width, 230.4 pixels, at the bottom
			// right; pressing its centre (1164.8, 115.2) should put the camera at x and z 1000.
			float side = 1280 * 0.18f;
			game.Player.Mouse(1280 - side / 2, side / 2);
			game.Player.Press();
			Assert.Equal(1000, CameraAt.x, 0);
			Assert.Equal(1000, CameraAt.z, 0);
			// Dragging while held to the corner pixel should leave the camera at x 1900 and z 70.
			game.Player.Mouse(1279, 1);
			game.Player.Frames(1);
			game.Player.Release();
			Assert.Equal(1900, CameraAt.x, 0);
			Assert.Equal(70, CameraAt.z, 0);
		}
	}

	[Fact]
	public void ClickSelectsAWorkerAndShowsItsPanelAndBuildButtons()
	{
		using (var game = new Game("scene1"))
		{
			GameObject worker = GameObject.Find("worker");
			game.Click(worker);
			game.Player.Frames(1);
			Assert.Equal(1, worker.GetComponent<worker_s>().select);
			Assert.True(game.Shows("\"WORKER\""));
			Assert.True(game.Shows("\"100/100\""));
			Assert.True(game.Shows("\"EMPTY\""));
			// One selected worker shows six build buttons; clicking ground at (100, 100) should
			// deselect it and remove them.
			Assert.Equal(6, GameObject.FindGameObjectsWithTag("worker_buttons").Length);
			game.Player.Click(100, 100);
			game.Player.Frames(1);
			Assert.Equal(0, worker.GetComponent<worker_s>().select);
			Assert.False(game.Shows("\"WORKER\""));
			Assert.Empty(GameObject.FindGameObjectsWithTag("worker_buttons"));
		}
	}

	[Fact]
	public void ShiftClickAddsAndDragBoxSelectsUnits()
	{
		using (var game = new Game("scene1"))
		{
			GameObject first = GameObject.Find("worker");
			// Places a second worker 30 units aside; five frames let it start before it is
			// clicked.
			GameObject second = Scenes.Place(first, first.transform.position + new Vector3(30, 0, 0));
			game.Player.Frames(5);
			game.Click(first);
			game.Player.Hold("left shift");
			game.Click(second);
			game.Player.Free("left shift");
			game.Player.Frames(1);
			Assert.Equal(1, first.GetComponent<worker_s>().select);
			Assert.Equal(1, second.GetComponent<worker_s>().select);
			Assert.Equal(2, GameObject.Find("gui_drawer").GetComponent<cursor_s>().units_count);
			// With two units selected no build buttons are shown.
			Assert.Empty(GameObject.FindGameObjectsWithTag("worker_buttons"));
			game.Player.Click(100, 100);
			Assert.Equal(0, first.GetComponent<worker_s>().select);
			Vector3 a = Player.OnScreen(first.transform.position), b = Player.OnScreen(second.transform.position);
			// The box reaches 40 pixels past each worker's screen point, so both fall inside.
			game.Player.Drag(a.x - 40, a.y - 40, b.x + 40, b.y + 40);
			Assert.Equal(1, first.GetComponent<worker_s>().select);
			Assert.Equal(1, second.GetComponent<worker_s>().select);
		}
	}

	[Fact]
	public void RightClickOnTheGroundSendsSelectedWorkersThere()
	{
		using (var game = new Game("scene1"))
		{
			GameObject worker = GameObject.Find("worker");
			game.Click(worker);
			Vector3 target = worker.transform.position + new Vector3(-30, 0, -30);
			Vector3 p = Player.OnScreen(target);
			// Button 1 is the right button; the target is 30 units back on x and z.
			game.Player.Click(p.x, p.y, 1);
			game.Player.Frames(20);
			Assert.Equal("anim_walk", worker.animation.playing);
			game.Player.Frames(600);
			// After 600 more frames the worker must be idle within 10 units of the target; its
			// position is the failure message.
			Assert.True(Vector3.Distance(worker.transform.position, target) < 10, worker.transform.position.ToString());
			Assert.Equal("anim_stay", worker.animation.playing);
		}
	}

	[Fact]
	public void MessagesAreDrawnAndFadeOut()
	{
		using (var game = new Game("scene1"))
		{
			GameObject.Find("gui_drawer").SendMessage("show_text", "KEEP DISTANCE!");
			game.Player.Frames(1);
			Assert.True(game.Shows("\"KEEP DISTANCE!\""));
			game.Player.Frames(60);
			Assert.False(game.Shows("\"KEEP DISTANCE!\""));
		}
	}

	[Fact]
	public void EscapePausesContinueResumesAndExitGoesToTheMenu()
	{
		using (var game = new Game("scene1"))
		{
			GameObject worker = GameObject.Find("worker");
			game.Click(worker);
			Vector3 p = Player.OnScreen(worker.transform.position + new Vector3(0, 0, -40));
			game.Player.Click(p.x, p.y, 1);
			game.Player.Frames(20);
			game.Player.Key("escape");
			// Taken after pausing, so ten frames at timeScale 0 must leave the walking worker
			// exactly here.
			Vector3 frozen = worker.transform.position;
			game.Player.Frames(10);
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(frozen, worker.transform.position);
			Assert.True(game.Shows("pause_continue_s.button_image"));
			Assert.True(game.Shows("pause_exit_s.button_image"));
			// The continue button's centre, 0.49 across and 0.57 down, flipped to the bottom-up y
			// 309.6.
			game.Player.Click(1280 * 0.49f, 720 - 720 * 0.57f);
			game.Player.Frames(5);
			Assert.Equal(1, Time.timeScale);
			Assert.False(game.Shows("pause_continue_s.button_image"));
			Assert.NotEqual(frozen, worker.transform.position);
			game.Player.Key("escape");
			game.Player.Frames(6);
			var exit = GameObject.Find("pause_exit(Clone)").GetComponent<pause_exit_s>();
			// The exit button's rect is top-down, so its centre's y is taken from 720; leaving
			// should restore timeScale to 1.
			game.Player.Click(exit.x + exit.width / 2, 720 - exit.y - exit.height / 2);
			Assert.Equal("menu", game.Level);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void MeetingTheGoalOpensTheNextMission()
	{
		using (var game = new Game("scene1"))
		{
			Assert.True(game.Shows("\"URANIUM: 1000\""));
			// Writes the money field directly: 1999 shows but leaves the level unchanged, while
			// 2000 ends the mission and opens level2.
			GameObject.Find("base_vars").GetComponent<base_vars_s>().money = 1999;
			game.Player.Frames(2);
			Assert.True(game.Shows("\"URANIUM: 1999\""));
			Assert.Equal("scene1", game.Level);
			GameObject.Find("base_vars").GetComponent<base_vars_s>().money = 2000;
			game.Player.Frames(1);
			Assert.Equal("mission_select", game.Level);
			Assert.Equal("open", PlayerPrefs.GetString("level2"));
			game.Player.Frames(30);
			Assert.False(game.Shows("mission2_s.lock"));
		}
	}

	[Fact]
	public void EnemyGoalsNeedTheCampDestroyed()
	{
		using (var game = new Game("scene3"))
		{
			Assert.NotEmpty(GameObject.FindGameObjectsWithTag("enemy_building"));
			game.Player.Frames(5);
			Assert.Equal("scene3", game.Level);
			// Object.Destroy takes effect at the end of the frame, so two frames pass before the
			// goal should see no enemy buildings and open level4.
			foreach (GameObject o in GameObject.FindGameObjectsWithTag("enemy_building")) Object.Destroy(o);
			game.Player.Frames(2);
			Assert.Equal("mission_select", game.Level);
			Assert.Equal("open", PlayerPrefs.GetString("level4"));
		}
	}
}
