/*
 * Checks the uranium economy on scene1: a worker drilling the mine, carrying its load to a
 * smeltery and turning it into money, and the nest selling new workers. Smelteries are placed
 * directly on BuildingTests.Free instead of being built, and the worker is selected with
 * BuildingTests.SelectWorker. Money is read and set through Vars, which finds base_vars anew on
 * each access.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EconomyTests
{
	// The nest's worker button, centred in pointer coordinates on a 1280x720 screen.
	const float BuyX = 1280 * (0.4440005f + 0.061f), BuyY = 720 - 720 * (0.8019968f + 0.1f);

	static base_vars_s Vars { get { return GameObject.Find("base_vars").GetComponent<base_vars_s>(); } }

	// A smeltery standing on the free ground beside the base, as a worker would have built it.
	static GameObject Smeltery()
	{
		return Scenes.Place(Scenes.SmelteryPrefab(), BuildingTests.Free);
	}

	[Fact]
	public void WorkerMinesUnloadsAtTheSmelteryAndGoesBack()
	{
		using (var game = new Game("scene1"))
		{
			Smeltery();
			GameObject mine = game.Find("mine");
			var worker = game.Find("worker").GetComponent<worker_s>();
			BuildingTests.SelectWorker(game);
			Vector3 p = Player.ClickPoint(mine);
			game.Player.Mouse(p.x, p.y);
			game.Player.Frames(1);
			Assert.True(game.Shows("\"Resource:\\n10000\""));
			// Hovering shows the mine's 10000; the right-click (button 1) sends the selected
			// worker to drill.
			game.Player.Click(p.x, p.y, 1);
			game.Player.Frames(500);
			float res = mine.GetComponent<mine_s>().res;
			Assert.True(res < 10000);
			// FILL is 10000 minus what remains, so 9963 left would show FILL: 37%.
			Assert.True(game.Shows("\"FILL: " + (10000 - res) + "%\""));
			// Waits up to 3000 frames for unloading; by then exactly 100 have left the mine.
			for (int i = 0; i < 300 && worker.in_unload == 0; i++) game.Player.Frames(10);
			Assert.Equal(9900, mine.GetComponent<mine_s>().res);
			Assert.Equal(1, worker.in_unload);
			game.Player.Frames(810);
			// 810 frames later the 100 carried have become 300 money, 1000 to 1300, and the worker
			// still holds the mine and drills again.
			Assert.Equal(1300, Vars.money);
			Assert.Equal(0, worker.curr_res);
			Assert.Equal(mine, worker.mine);
			game.Player.Frames(600);
			Assert.Equal(1, worker.start_drill);
			Assert.True(mine.GetComponent<mine_s>().res < 9900);
		}
	}

	[Fact]
	public void RightClickOnASmelterySendsLoadedWorkersToUnload()
	{
		using (var game = new Game("scene1"))
		{
			GameObject smeltery = Smeltery();
			var worker = game.Find("worker").GetComponent<worker_s>();
			BuildingTests.SelectWorker(game);
			game.Click(game.Find("mine"), 1);
			game.Player.Frames(400);
			float load = worker.curr_res;
			Assert.True(load > 0);
			game.Click(smeltery, 1);
			Assert.Equal(smeltery.GetComponent<smeltery_s>(), worker.smeltery_s);
			// The wait grows by 8 frames per unit carried and each unit pays 3, so a load of 50
			// waits 1000 frames and ends at 1150.
			game.Player.Frames(600 + 8 * (int)load);
			Assert.Equal(1000 + 3 * load, Vars.money);
			Assert.Equal(0, worker.curr_res);
		}
	}

	[Fact]
	public void NestSellsAWorkerThatComesOutAfterProduction()
	{
		using (var game = new Game("scene1"))
		{
			GameObject nest = game.Find("nest"), first = game.Find("worker");
			game.Click(nest);
			game.Player.Frames(3);
			game.Player.Mouse(BuyX, BuyY);
			game.Player.Frames(1);
			Assert.True(game.Shows("-WORKER-"));
			game.Player.Click(BuyX, BuyY);
			// The worker costs 200 at the click; it appears between 990 and 1010 frames later, 20
			// units along x from the nest.
			Assert.Equal(800, Vars.money);
			game.Player.Frames(990);
			Assert.Single(GameObject.FindGameObjectsWithTag("unit"));
			game.Player.Frames(20);
			GameObject born = GameObject.FindGameObjectsWithTag("unit").Single(u => u != first);
			Assert.Equal("worker", born.name);
			Assert.Equal(nest.transform.position.x + 20, born.transform.position.x, 1);
		}
	}

	[Fact]
	public void NestRefusesWithoutMoneyWhileBusyAndOverTheUnitLimit()
	{
		using (var game = new Game("scene1"))
		{
			GameObject template = game.Find("nest").GetComponent<nest_s>().worker;
			// 35 extra workers put the scene over the unit limit; once they are destroyed, 199 is
			// refused, exactly 200 buys one and leaves 0, and a further click while producing is
			// refused.
			GameObject[] crowd = Enumerable.Range(0, 35).Select(i => Scenes.Place(template, new Vector3(1000 + 10 * i, 0, 1000))).ToArray();
			game.Click(game.Find("nest"));
			game.Player.Frames(3);
			game.Player.Click(BuyX, BuyY);
			Assert.True(game.Shows("\"Exceeded maximum of units!\""));
			foreach (GameObject o in crowd) Object.Destroy(o);
			game.Player.Frames(1);
			Vars.money = 199;
			game.Player.Click(BuyX, BuyY);
			Assert.True(game.Shows("\"Not enough uranium!\""));
			Vars.money = 200;
			game.Player.Click(BuyX, BuyY);
			Assert.Equal(0, Vars.money);
			game.Player.Click(BuyX, BuyY);
			Assert.True(game.Shows("\"Please, awaiting!\""));
		}
	}
}
