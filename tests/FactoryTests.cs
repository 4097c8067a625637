/*
 * Drives the plant's panel with clicks at fixed screen places and checks tagged button counts,
 * drawn image and text names, the plant's selected parts and the spider it produces. Plant puts a
 * plant in view and waits two frames; Open must precede any slot or Create click, and Choose opens
 * a slot's row and clicks one tier in it. The panel's buttons carry the plant_buttons tag and an
 * open choice row carries part_buttons, so their counts show what is open.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The unit factory: a plant's panel, the part choices and spider production. A plant comes from a
// worker's building; these tests place one where the camera shows it.
public class FactoryTests
{
	// Panel places in pointer coordinates (y up) on the 1280x720 screen.
	const float LegSlotX = 463, LegSlotY = 194, BodySlotX = 570, BodySlotY = 78, CannonSlotX = 570, CannonSlotY = 176;
	const float CreateX = 782, CreateY = 45, RowY = 286;
	/// <summary>
	/// Tiers sit 97.3 apart from 392, so tier 2 is at 586.6.
	/// </summary>
	static float ChoiceX(int tier) { return 392 + 97.3f * tier; }

	static plant_s Plant(Game game)
	{
		GameObject plant = Scenes.Place(Scenes.PlantPrefab(), Scenes.Base + new Vector3(-40, 0, 60));
		game.Player.Frames(2);
		return plant.GetComponent<plant_s>();
	}

	// Clicks the plant and waits until the panel takes input.
	static void Open(Game game, plant_s plant)
	{
		game.Click(plant.gameObject);
		game.Player.Frames(7);
	}

	static void Choose(Game game, float slotX, float slotY, int tier)
	{
		game.Player.Click(slotX, slotY);
		game.Player.Frames(5);
		// Nothing waits after the tier click; callers advance frames when they need its effect.
		game.Player.Click(ChoiceX(tier), RowY);
	}

	static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	[Fact]
	public void ClickingAPlantOpensItsPanelAndAReleaseElsewhereClosesIt()
	{
		using (var game = new Game("scene2"))
		{
			plant_s plant = Plant(game);
			Open(game, plant);
			Assert.Equal(11, Count("plant_buttons"));
			Assert.True(game.Shows("gui_plant_back_s.button_image"));
			for (int i = 1; i <= 6; i++) Assert.True(game.Shows("gui_plant_leg" + i + "_s.image_leg0"));
			Assert.True(game.Shows("gui_plant_body_s.image_body0"));
			Assert.True(game.Shows("gui_plant_cannon_s.image_cannon0"));
			Assert.True(game.Shows("\"COST:\\n0\""));
			Assert.True(game.Shows("gui_plant_create_s.button_image"));
			// A release at (100, 600), far from the panel, closes it.
			game.Player.Click(100, 600);
			game.Player.Frames(1);
			Assert.Equal(0, Count("plant_buttons"));
			Assert.False(game.Shows("COST:"));
		}
	}

	[Fact]
	public void AChoiceSetsTheSlotAndTheCost()
	{
		using (var game = new Game("scene2"))
		{
			plant_s plant = Plant(game);
			Open(game, plant);
			game.Player.Click(BodySlotX, BodySlotY);
			game.Player.Frames(5);
			// One button per tier, 0 to 5.
			Assert.Equal(6, Count("part_buttons"));
			game.Player.Mouse(ChoiceX(2), RowY);
			game.Player.Frames(1);
			Assert.True(game.Shows("\"cost: 60\\nHP+40\""));
			game.Player.Click(ChoiceX(2), RowY);
			game.Player.Frames(1);
			Assert.Equal(2, plant.selected_body);
			Assert.Equal(0, Count("part_buttons"));
			Assert.True(game.Shows("gui_plant_body_s.image_body2"));
			Assert.True(game.Shows("\"COST:\\n60\""));
			// The right-hand legs draw their picture mirrored.
			Choose(game, 676, 194, 1);
			game.Player.Frames(1);
			// X 676 is the leg4 slot; its tier 1 adds 10, so the cost goes from 60 to 70, and its
			// picture is drawn with negative width.
			Assert.Equal(1, plant.selected_leg4);
			Assert.True(game.Shows("\"COST:\\n70\""));
			Assert.Contains(Engine.Drawn, d => d.text == "gui_plant_leg4_s.image_leg1" && d.rect.width < 0);
			Assert.Equal(11, Count("plant_buttons"));
		}
	}

	[Fact]
	public void HighTiersStayLockedUntilTheirMission()
	{
		for (int mission = 2; mission <= 5; mission++)
			using (var game = new Game("scene" + mission))
			{
				plant_s plant = Plant(game);
				Open(game, plant);
				game.Player.Click(LegSlotX, LegSlotY);
				game.Player.Frames(5);
				int locked = game.Screen.Count(l => l.Contains(".lock"));
				// Mission 2 shows three locks, mission 5 none.
				Assert.Equal(5 - mission, locked);
				// The lowest locked tier does nothing and the row stays open; the tier below it is
				// taken.
				int top = 6 - locked;
				if (locked > 0)
				{
					game.Player.Click(ChoiceX(top), RowY);
					Assert.Equal(0, plant.selected_leg1);
					Assert.Equal(6, Count("part_buttons"));
				}
				game.Player.Click(ChoiceX(top - 1), RowY);
				Assert.Equal(top - 1, plant.selected_leg1);
				Assert.Equal(0, Count("part_buttons"));
			}
	}

	[Fact]
	public void CreateProducesASpiderWithTheChosenPartsThirtyUnitsAway()
	{
		using (var game = new Game("scene2"))
		{
			plant_s plant = Plant(game);
			Open(game, plant);
			Choose(game, LegSlotX, LegSlotY, 1);
			Choose(game, BodySlotX, BodySlotY, 1);
			Choose(game, CannonSlotX, CannonSlotY, 2);
			game.Player.Click(CreateX, CreateY);
			base_vars_s vars = GameObject.Find("base_vars").GetComponent<base_vars_s>();
			// Tier 1 legs, tier 1 body and tier 2 cannon cost 90 together.
			Assert.Equal(1000 - 90, vars.money);
			Assert.Equal(1, Count("unit"));
			float early = BarWidth();
			game.Player.Frames(400);
			float half = BarWidth();
			// The progress bar starts under 2 wide and is between 30 and 45 after 400 frames.
			Assert.True(early < 2 && half > 30 && half < 45, early + " " + half);
			// The press was in the click's first frame; the 770th step after it builds the spider.
			game.Player.Frames(367);
			// One frame early the count is still 1; the next frame adds the spider.
			Assert.Equal(1, Count("unit"));
			game.Player.Frames(1);
			Assert.Equal(2, Count("unit"));
			game.Player.Frames(1);
			GameObject spider = GameObject.Find("spider");
			Assert.Equal(0, plant.process);
			var s = spider.GetComponent<spider_s>();
			// Max hp is the sum 5 + 20 + 12 = 37 and the spider starts full.
			Assert.Equal(5 + 20 + 12, s.max_hp);
			Assert.Equal(37, s.hp);
			Assert.Equal(0.337f, spider.transform.localScale.x, 3);
			Assert.Equal("cannon2", s.cannon_mesh.name);
			Assert.Equal(3, s.attack);
			// Only the chosen tier's mesh shows for leg1, while the untouched leg2 shows tier 0.
			Assert.True(spider.transform.Find("robo1_leg1").renderer.enabled);
			Assert.False(spider.transform.Find("robo0_leg1").renderer.enabled);
			Assert.True(spider.transform.Find("robo0_leg2").renderer.enabled);
			Assert.True(spider.transform.Find("robo1_body").renderer.enabled);
			game.Player.Frames(60);
			Vector3 p = spider.transform.position, at = plant.transform.position;
			// After 60 frames it stands 30 units from the plant on the x-z plane, at height 0.76.
			Assert.Equal(30, new Vector2(p.x - at.x, p.z - at.z).magnitude, 2);
			Assert.Equal(0.76f, p.y, 3);
			game.Click(spider);
			game.Player.Frames(1);
			Assert.Equal(1, s.select);
			Assert.Contains(game.Screen, l => System.Text.RegularExpressions.Regex.IsMatch(l, "\"SPIDER - \\d+\""));
			Assert.True(game.Shows("\"37/37\""));
			Assert.True(game.Shows("\"ATTACK: 3\""));
			Assert.Equal(0, Count("plant_buttons"));
		}
	}

	static float BarWidth() { return Engine.Drawn.Single(d => d.text == "gui_plant_scale_s.scale_image").rect.width; }

	[Fact]
	public void CreateChecksProcessThenPartsThenUnitsThenMoney()
	{
		using (var game = new Game("scene2"))
		{
			plant_s plant = Plant(game);
			Open(game, plant);
			GameObject worker = GameObject.Find("worker");
			for (int i = 0; i < 35; i++) Scenes.Place(worker, new Vector3(1200 + 10 * i, 0, 1500));
			base_vars_s vars = GameObject.Find("base_vars").GetComponent<base_vars_s>();
			vars.money = 5;
			// With no part chosen, the parts message comes first even though money and the unit
			// limit would also fail.
			game.Player.Click(CreateX, CreateY);
			Assert.True(game.Shows("At least one item is needed!\\n\\n\\n"));
			Choose(game, LegSlotX, LegSlotY, 1);
			game.Player.Click(CreateX, CreateY);
			Assert.True(game.Shows("\"Exceeded maximum of units!\""));
			// Removing one placed worker brings the count back under the limit.
			foreach (GameObject o in GameObject.FindGameObjectsWithTag("unit").Where(o => o.transform.position.x >= 1200).Take(1))
				Object.Destroy(o);
			game.Player.Frames(1);
			game.Player.Click(CreateX, CreateY);
			// 5 is below the 10 a tier 1 leg costs, so the process does not start.
			Assert.True(game.Shows("\"Not enough uranium!\""));
			Assert.Equal(0, plant.process);
			vars.money = 10;
			// Exactly 10 is accepted and leaves 0.
			game.Player.Click(CreateX, CreateY);
			Assert.Equal(0, vars.money);
			Assert.True(plant.process > 0);
			vars.money = 1000;
			// While a process runs, Create is refused and charges nothing.
			game.Player.Click(CreateX, CreateY);
			Assert.True(game.Shows("Process is started!\\n\\n\\n"));
			Assert.Equal(1000, vars.money);
		}
	}
}
