/*
 * Exercises combat by placing spiders and enemy robots straight into a mission scene and advancing
 * it frame by frame. Spider gives each spider tier 1 in its first leg slot and the given cannon;
 * Enemy sets power 1 and the given mode. Count tallies scene objects by exact name, which is how
 * spawned markers, explosions, shells and sounds are measured. The tests cover selection and
 * orders, targeting and experience, the camp's defenders and attackers, target search over large
 * crowds, deaths, the mission five win and shell sounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	static readonly Vector3 Near = Scenes.Base + new Vector3(0, 0, 40);

	static spider_s Spider(Vector3 at, int cannon)
	{
		var spider = Scenes.Place(Scenes.SpiderPrefab(), at).GetComponent<spider_s>();
		spider.selected_leg1 = 1;
		spider.selected_cannon = cannon;
		return spider;
	}

	static enemy_s Enemy(Vector3 at, string mode)
	{
		var enemy = Scenes.Place(Scenes.EnemyPrefab(), at).GetComponent<enemy_s>();
		enemy.enemy_power = 1;
		enemy.mode = mode;
		return enemy;
	}

	/// <summary>
	/// Instantiated copies carry Unity's "(Clone)" suffix, so callers pass names such as
	/// "under_obj(Clone)".
	/// </summary>
	static int Count(string name) { return Engine.SceneObjects.Count(o => o.name == name); }

	[Fact]
	public void SpidersAreSelectedWithShiftAndOrderedToMoveOrAttack()
	{
		using (var game = new Game("scene2"))
		{
			// The second spider stands 30 units aside; 60 frames pass before the first click.
			spider_s first = Spider(Near, 1), second = Spider(Near + new Vector3(30, 0, 0), 1);
			game.Player.Frames(60);
			game.Click(first.gameObject);
			game.Player.Frames(1);
			Assert.True(game.Shows("\"SPIDER - "));
			Assert.True(game.Shows("\"LEVEL: 0\""));
			Assert.True(game.Shows("\"ATTACK: 2\""));
			Assert.True(game.Shows("\"exp: 0/"));
			// Holding left shift makes the second click add to the selection, so both select flags
			// end at 1.
			game.Player.Hold("left shift");
			game.Click(second.gameObject);
			game.Player.Free("left shift");
			Assert.Equal(1, first.select);
			Assert.Equal(1, second.select);
			Vector3 ground = Near + new Vector3(0, 0, -50);
			Vector3 p = Player.OnScreen(ground);
			// A right-click on ground sets every selected spider's target_coord; the right-click
			// on the robot below sets both spiders' enemy.
			game.Player.Click(p.x, p.y, 1);
			Assert.Equal(ground.z, first.target_coord.z, 0);
			Assert.Equal(ground.z, second.target_coord.z, 0);
			enemy_s target = Enemy(Near + new Vector3(-60, 0, -30), null);
			game.Player.Frames(5);
			game.Click(target.gameObject, 1);
			Assert.Same(target.gameObject, first.enemy);
			Assert.Same(target.gameObject, second.enemy);
		}
	}

	[Fact]
	public void SpiderTargetsANearEnemyFiresItsCannonsShotAndGainsExperience()
	{
		using (var game = new Game("scene2"))
		{
			spider_s spider = Spider(Near, 1);
			enemy_s enemy = Enemy(Near + new Vector3(0, 0, 50), null);
			game.Player.Frames(2);
			float full = enemy.hp;
			game.Player.Frames(200);
			Assert.Same(enemy.gameObject, spider.enemy);
			Assert.True(enemy.hp < full, enemy.hp + " of " + full);
			Assert.True(spider.curr_exp > 0);
			// 1000 experience is enough to reach level 1 within one frame.
			spider.SendMessage("add_exp", 1000);
			game.Player.Frames(1);
			Assert.Equal(1, spider.level);
		}
	}

	[Fact]
	public void CampSendsDefendersToItsPointsThenAttackers()
	{
		using (var game = new Game("scene2"))
		{
			// After 310 frames the camp has made exactly one robot, in defence mode and heading to
			// the first defence point's x; 3200 frames later at least one robot is attacking.
			game.Player.Frames(310);
			enemy_s defender = GameObject.FindGameObjectsWithTag("enemy").Single().GetComponent<enemy_s>();
			Assert.Equal("defence", defender.mode);
			Vector3 point = GameObject.FindGameObjectsWithTag("defence_point")[0].transform.position;
			Assert.Equal(point.x, defender.target_coord.x);
			game.Player.Frames(3200);
			Assert.Contains(GameObject.FindGameObjectsWithTag("enemy"), o => o.GetComponent<enemy_s>().mode == "attack");
		}
	}

	[Fact]
	public void RobotsOfTheLowestPowerStillCarryACannon()
	{
		using (var game = new Game("scene2"))
		{
			// Ten robots 20 apart are dropped to power 0 before their first frames and must still
			// each get a cannon mesh.
			var robots = Enumerable.Range(0, 10).Select(i => Enemy(Near + new Vector3(20 * i, 0, 0), null)).ToList();
			robots.ForEach(r => r.enemy_power = 0);
			game.Player.Frames(2);
			Assert.All(robots, r => Assert.NotNull(r.cannon_mesh));
		}
	}

	[Fact]
	public void RobotsAndSpidersFindATargetAmongMoreThanAHundred()
	{
		using (var game = new Game("scene2"))
		{
			// 101 dummy units far off and 101 dummy enemies beside the spider give each side more
			// than a hundred candidates; both must still pick a target within 55 frames.
			for (int i = 0; i < 101; i++) Scenes.Make("dummy", new Vector3(100 + 5 * i, 0, 1500), "unit");
			for (int i = 0; i < 101; i++) Scenes.Make("dummy", Near + new Vector3(-50 + i, 0, 20), "enemy");
			enemy_s robot = Enemy(Scenes.Camp + new Vector3(0, 0, 100), "attack");
			spider_s spider = Spider(Near, 1);
			game.Player.Frames(55);
			Assert.NotNull(robot.enemy);
			Assert.NotNull(spider.enemy);
		}
	}

	[Fact]
	public void EnemyRobotsShootUnitsAndBuildings()
	{
		using (var game = new Game("scene2"))
		{
			worker_s worker = GameObject.Find("worker").GetComponent<worker_s>();
			GameObject nest = GameObject.Find("nest");
			// Two defence robots 45 units off the worker and the nest; after 300 frames the worker
			// has lost hp and the nest draws its second hp image.
			Enemy(worker.transform.position + new Vector3(30, 0, 45), "defence");
			Enemy(nest.transform.position + new Vector3(-30, 0, 45), "defence");
			game.Player.Frames(300);
			Assert.True(worker.hp < 100, "worker hp " + worker.hp);
			Assert.True(game.Shows("nest_s.second_hp_image"));
		}
	}

	[Fact]
	public void DestroyedUnitsGoWithTheirMarkerAndShakeTheCamera()
	{
		using (var game = new Game("scene2"))
		{
			worker_s worker = GameObject.Find("worker").GetComponent<worker_s>();
			int markers = Count("under_obj(Clone)");
			// Zero hp removes the worker in one frame together with one under_obj marker, sets the
			// camera's quake to 5 and spawns one exp(Clone).
			worker.hp = 0;
			game.Player.Frames(1);
			Assert.True(worker == null);
			Assert.Equal(markers - 1, Count("under_obj(Clone)"));
			Assert.Equal(5, GameObject.Find("camera").GetComponent<camera_s>().quake, 0);
			Assert.Equal(1, Count("exp(Clone)"));
		}
	}

	[Fact]
	public void MissionFiveIsWonWhenTheCampAndItsRobotsAreDestroyed()
	{
		using (var game = new Game("scene5"))
		{
			enemy_s robot = Enemy(Scenes.Camp + new Vector3(0, 0, 100), null);
			game.Player.Frames(2);
			// Destroying every enemy building is not enough while a robot lives; the level changes
			// only after the robot dies.
			foreach (GameObject building in GameObject.FindGameObjectsWithTag("enemy_building")) building.SendMessage("damage", 1000);
			game.Player.Frames(2);
			Assert.Empty(GameObject.FindGameObjectsWithTag("enemy_building"));
			Assert.Equal("scene5", game.Level);
			robot.hp = 0;
			game.Player.Frames(2);
			Assert.Equal("mission_select", game.Level);
		}
	}

	[Fact]
	public void EnemyMarkersAreRedAndThePlayersAreNot()
	{
		using (var game = new Game("scene2"))
		{
			var markers = Engine.SceneObjects.Where(o => o.name == "under_obj(Clone)").ToList();
			Vector2 nestAt = new Vector2(GameObject.Find("nest").transform.position.x, GameObject.Find("nest").transform.position.z);
			// Markers are matched to the camp and the nest by lying within 1 unit of them on the
			// x-z plane.
			Color camp = markers.First(o => Vector2.Distance(new Vector2(o.transform.position.x, o.transform.position.z), new Vector2(Scenes.Camp.x, Scenes.Camp.z)) < 1).renderer.material.color;
			Color nest = markers.First(o => Vector2.Distance(new Vector2(o.transform.position.x, o.transform.position.z), nestAt) < 1).renderer.material.color;
			Assert.Equal(new Color(1, 0, 0, 1), camp);
			Assert.Equal(Color.white, nest);
		}
	}

	[Fact]
	public void BumpingRobotsMakeWay()
	{
		using (var game = new Game("scene2"))
		{
			// The robots start 12 apart on z and walker is sent 100 units forward through the
			// other; the loop stops at the first negative both_rel on either, within 200 frames.
			enemy_s walker = Enemy(Near, null), other = Enemy(Near + new Vector3(0, 0, 12), null);
			game.Player.Frames(55);
			walker.target_coord = Near + new Vector3(0, 0, 100);
			walker.move = 1;
			int made_way = 0;
			for (int i = 0; i < 200 && made_way == 0; i++)
			{
				game.Player.Frames(1);
				if (other.both_rel < 0 || walker.both_rel < 0) made_way = 1;
			}
			Assert.Equal(1, made_way);
		}
	}

	[Fact]
	public void HeavyShellSoundIsMadeOnlyNearTheCamera()
	{
		using (var game = new Game("scene2"))
		{
			// Firing from beside the camp for 400 frames makes shells or their explosions but no
			// sound object; a second spider at Near fighting a robot 60 units away must make one.
			Spider(Scenes.Camp + new Vector3(-30, 0, -50), 5);
			game.Player.Frames(400);
			Assert.True(Count("bullet5(Clone)") + Count("bullet5_exp(Clone)") > 0);
			Assert.Equal(0, Count("sound_bullet5(Clone)"));
			Spider(Near, 5);
			Enemy(Near + new Vector3(0, 0, 60), null);
			game.Player.Frames(200);
			Assert.True(Count("sound_bullet5(Clone)") > 0);
		}
	}
}
