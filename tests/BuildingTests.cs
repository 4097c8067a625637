/*
 * Drives the worker's building flow through simulated pointer input on a loaded mission scene:
 * selecting the worker, pressing a build button, placing the site on the ground and waiting for
 * construction. SelectWorker, Press, Build and Free are static so the economy tests can reuse
 * them, and Free is also where those tests put a smeltery. Each test opens a Game in a using block
 * so its scene is disposed afterwards. Tests then check money, object tags, drawn text and the
 * counters kept by the building components.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildingTests
{
	// The worker's build buttons, by slot in the row: nest, smeltery, plant, power plant, repair,
	// radar. Their centres in pointer coordinates on a 1280x720 screen.
	public const int Nest = 0, Smeltery = 1, Plant = 2, Electro = 3, Repair = 4, Radar = 5;
	/// <summary>
	/// Slots sit 0.051 of the screen width apart from 0.3440003, and the extra 0.0255 is half a
	/// slot, giving the centre; slot 1 (smeltery) lands at 1280 * 0.4205003, about 538.2.
	/// </summary>
	static float ButtonX(int slot) { return 1280 * (0.3440003f + 0.051f * slot + 0.0255f); }
	/// <summary>
	/// The top-down fraction 0.714 is flipped into a y-up pointer coordinate: 720 - 720 * 0.714 =
	/// 205.92 from the bottom edge.
	/// </summary>
	const float ButtonY = 720 - 720 * (0.668f + 0.046f);
	// Free ground beside the base, 50 units clear of the nest, the worker and the mine.
	public static readonly Vector3 Free = Scenes.Base + new Vector3(-60, 0, 60);

	/// <summary>
	/// GameObject.Find runs on every access, so reads and writes reach the base_vars of the scene
	/// currently loaded, not one from an earlier Game.
	/// </summary>
	static base_vars_s Vars { get { return GameObject.Find("base_vars").GetComponent<base_vars_s>(); } }

	// Selects the scene's worker and waits until its buttons take clicks.
	public static void SelectWorker(Game game)
	{
		game.Click(GameObject.Find("worker"));
		game.Player.Frames(8);
	}

	/// <summary>
	/// Does not wait; callers that need the button's effect advance frames themselves, as Build
	/// does before placing the site.
	/// </summary>
	public static void Press(Game game, int slot)
	{
		game.Player.Click(ButtonX(slot), ButtonY);
	}

	// Orders a building with the button in that slot, places its site on free ground and waits
	// until the worker has built it.
	public static GameObject Build(Game game, int slot, string name)
	{
		SelectWorker(game);
		Press(game, slot);
		// Two frames let the pressed button create the site before the placement click lands.
		game.Player.Frames(2);
		Vector3 p = Player.OnScreen(Free);
		game.Player.Click(p.x, p.y);
		// Polls at most 100 times, 10 frames each, so after 1000 frames without the building it
		// gives up and returns null.
		for (int i = 0; i < 100 && game.Find(name) == null; i++) game.Player.Frames(10);
		return game.Find(name);
	}

	[Fact]
	public void BuildButtonsShowTooltipsAndNeedMoney()
	{
		using (var game = new Game("scene1"))
		{
			SelectWorker(game);
			// One button per slot constant above.
			Assert.Equal(6, GameObject.FindGameObjectsWithTag("worker_buttons").Length);
			game.Player.Mouse(ButtonX(Smeltery), ButtonY);
			game.Player.Frames(1);
			Assert.True(game.Shows("-SMELTERY-\\nAllows melting uranium and receive money\\nCost: 600"));
			Vars.money = 499;
			Press(game, Nest);
			Assert.True(game.Shows("\"Not enough uranium!\""));
			Assert.Equal(499, Vars.money);
			Assert.Empty(GameObject.FindGameObjectsWithTag("before_build"));
		}
	}

	[Fact]
	public void LockedButtonsFollowTheMissionAndDoNothing()
	{
		// In mission n the first n - 1 of these are unlocked, so scene1 draws all four locks and
		// scene5 none; Skip(n - 1) builds that expected list.
		string[] locked = { "plant", "electro", "repair", "radar" };
		for (int n = 1; n <= 5; n++)
			using (var game = new Game("scene" + n))
			{
				SelectWorker(game);
				string[] drawn = locked.Where(b => game.Shows("button_" + b + "_s.lock")).ToArray();
				Assert.Equal(locked.Skip(n - 1).ToArray(), drawn);
				// Only scene1 goes on to check that a locked button shows no tooltip, charges
				// nothing and makes no site.
				if (n > 1) continue;
				game.Player.Mouse(ButtonX(Plant), ButtonY);
				game.Player.Frames(1);
				Assert.False(game.Shows("SPIDER PLANT"));
				Press(game, Plant);
				Assert.Equal(1000, Vars.money);
				Assert.Empty(GameObject.FindGameObjectsWithTag("before_build"));
			}
	}

	[Fact]
	public void SiteFollowsThePointerKeepsDistanceAndGrowsIntoTheBuilding()
	{
		using (var game = new Game("scene1"))
		{
			SelectWorker(game);
			Press(game, Smeltery);
			game.Player.Frames(2);
			// The smeltery's 600 is charged at the press, before any site is placed: 1000 - 600 =
			// 400.
			Assert.Equal(400, Vars.money);
			GameObject site = GameObject.FindGameObjectsWithTag("before_build").Single();
			// Only 30 units from the nest, too close to build: the site turns red, the click is
			// refused with a message and the site keeps its before_build tag.
			Vector3 near = Player.OnScreen(game.Find("nest").transform.position + new Vector3(0, 0, 30));
			game.Player.Mouse(near.x, near.y);
			game.Player.Frames(1);
			Assert.Equal(new Color(1, 0, 0, 1), site.renderer.material.color);
			game.Player.Click(near.x, near.y);
			Assert.True(game.Shows("\"KEEP DISTANCE!\""));
			Assert.Equal("before_build", site.tag);
			Vector3 free = Player.OnScreen(Free);
			game.Player.Mouse(free.x, free.y);
			game.Player.Frames(1);
			Assert.Equal(Color.white, site.renderer.material.color);
			Assert.Equal(Free.x, site.transform.position.x, 0);
			Assert.Equal(Free.z, site.transform.position.z, 0);
			game.Player.Click(free.x, free.y);
			// An accepted placement retags the site as Player.
			Assert.Equal("Player", site.tag);
			game.Player.Frames(350);
			// After 350 frames the worker is no longer a scene object and the site is still below
			// full height; 400 frames later the site is gone and a smeltery stands at the same x.
			Assert.Null(game.Find("worker"));
			Assert.True(site.transform.localScale.y < 1);
			game.Player.Frames(400);
			// Unity's overloaded == reports a destroyed object as null, which Assert.Null would
			// not see.
			Assert.True(site == null);
			GameObject smeltery = game.Find("smeltery");
			Assert.Equal("smeltery", smeltery.tag);
			Assert.Equal(Free.x, smeltery.transform.position.x, 0);
		}
	}

	[Fact]
	public void RightClickCancelsTheSiteAndRefunds()
	{
		using (var game = new Game("scene1"))
		{
			SelectWorker(game);
			Press(game, Nest);
			game.Player.Frames(2);
			Assert.Equal(500, Vars.money);
			Vector3 free = Player.OnScreen(Free);
			// Button 1 is a right-click; cancelling refunds the whole 500 and resets the cursor's
			// before_build counter.
			game.Player.Click(free.x, free.y, 1);
			Assert.Equal(1000, Vars.money);
			Assert.Empty(GameObject.FindGameObjectsWithTag("before_build"));
			Assert.Equal(0, game.Find("gui_drawer").GetComponent<cursor_s>().before_build);
		}
	}

	[Fact]
	public void PowerPlantsSpeedUpHealingUpToFive()
	{
		using (var game = new Game("scene3"))
		{
			GameObject first = Build(game, Electro, "electro");
			Assert.Equal(300, Vars.money);
			var plant = first.GetComponent<electro_s>();
			var nest = game.Find("nest").GetComponent<nest_s>();
			Assert.Equal(1, nest.electro_count);
			// A plant placed directly, not built, still raises the nest's tally within a frame.
			GameObject second = Scenes.Place(Scenes.ElectroPrefab(), Scenes.Base + new Vector3(60, 0, -60));
			game.Player.Frames(1);
			Assert.Equal(2, nest.electro_count);
			plant.hp = 900;
			game.Player.Frames(10);
			// With two plants, 10 frames heal exactly one hp, so 0.1 hp a frame.
			Assert.Equal(901, plant.hp, 3);
			// Zero hp removes the second plant and both the nest and the surviving plant count
			// one.
			second.GetComponent<electro_s>().hp = 0;
			game.Player.Frames(1);
			Assert.Equal(1, nest.electro_count);
			Assert.Equal(1, plant.electro_count);
			// Six messages raise the plant's tally to 7, yet 4 frames heal one hp (0.25 a frame),
			// the rate of five plants.
			for (int i = 0; i < 6; i++) first.SendMessage("up_electro");
			plant.hp = 900;
			game.Player.Frames(4);
			Assert.Equal(901, plant.hp, 3);
			// Healing while more than five plants stand keeps the tally, so plants lost later count
			// down from it.
			nest.SendMessage("damage", 100);
			// The nest goes 1 + 6 = 7 and the plant is at 7; three downs each leave both at 4, so
			// healing slows to 0.2 hp a frame and one hp takes 5 frames.
			for (int i = 0; i < 6; i++) nest.SendMessage("up_electro");
			game.Player.Frames(1);
			for (int i = 0; i < 3; i++) { first.SendMessage("down_electro"); nest.SendMessage("down_electro"); }
			Assert.Equal(4, nest.electro_count);
			plant.hp = 900;
			game.Player.Frames(5);
			Assert.Equal(901, plant.hp, 3);
		}
	}

	[Fact]
	public void RadarClearsTheFogAndShowsTheEnemyOnTheMinimap()
	{
		using (var game = new Game("scene5"))
		{
			Assert.NotEmpty(GameObject.FindGameObjectsWithTag("fog"));
			Assert.False(game.Shows("enemy_plant_s.on_map"));
			// Within one frame of the radar existing, every fog object is gone and the enemy
			// plant, power plant and robots get minimap marks.
			Assert.NotNull(Build(game, Radar, "radar"));
			game.Player.Frames(1);
			Assert.Empty(GameObject.FindGameObjectsWithTag("fog"));
			Assert.True(game.Shows("enemy_plant_s.on_map"));
			Assert.True(game.Shows("enemy_electro_s.on_map"));
			Assert.True(game.Shows("enemy_s.on_map"));
		}
	}

	[Fact]
	public void RepairStationTakesDamagedUnitsInAndGivesThemBackWithTheirState()
	{
		using (var game = new Game("scene4"))
		{
			// Raised so the station can be afforded; building it leaves 300.
			Vars.money = 1500;
			GameObject station = Build(game, Repair, "repair");
			Assert.Equal(300, Vars.money);
			GameObject template = game.Find("nest").GetComponent<nest_s>().worker;
			var worker = Scenes.Place(template, station.transform.position + new Vector3(20, 0, 0)).GetComponent<worker_s>();
			game.Player.Frames(1);
			// A worker at 40 hp carrying 35 is taken in within 150 frames for a charge of 67, then
			// comes back after 100 more with full hp, its load kept, 30 units from the station.
			worker.hp = 40;
			worker.curr_res = 35;
			game.Player.Frames(150);
			Assert.Null(game.Find("worker"));
			Assert.Equal(300 - 67, Vars.money);
			game.Player.Frames(100);
			var back = game.Find("worker").GetComponent<worker_s>();
			Assert.Equal(35, back.curr_res);
			Assert.Equal(100, back.hp);
			Vector3 d = back.transform.position - station.transform.position;
			Assert.Equal(30, new Vector2(d.x, d.z).magnitude, 1);

			var spider = Scenes.Place(Scenes.SpiderPrefab(), station.transform.position + new Vector3(0, 0, 20)).GetComponent<spider_s>();
			spider.selected_body = 2;
			spider.selected_cannon = 3;
			spider.cost = 130;
			game.Player.Frames(1);
			spider.level = 2;
			spider.curr_exp = 7;
			spider.hp = 10;
			// Waits at most 50 frames for the spider to be taken in, using Unity's == null for
			// destroyed objects.
			for (int i = 0; i < 50 && spider != null; i++) game.Player.Frames(1);
			Assert.Null(game.Find("spider"));
			Assert.Equal(300 - 67 - 44, Vars.money);
			game.Player.Frames(100);
			var repaired = game.Find("spider").GetComponent<spider_s>();
			// Compared as floats so the int fields and hp share one array; parts, level and
			// experience survive, hp comes back at 60, and 44 more was charged.
			Assert.Equal(new[] { 2f, 3, 2, 7, 60 }, new[] { (float)repaired.selected_body, repaired.selected_cannon, repaired.level, repaired.curr_exp, repaired.hp });
		}
	}
}
