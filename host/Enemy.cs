// The host's enemy camps of missions 2-5: a plant that sends defenders to its defence points, a
// plant that sends attackers after its waiting time, a power plant, and fog over the camp.
using UnityEngine;

public static partial class Scenes
{
	public static readonly Vector3 Camp = new Vector3(700, 0, 700);

	static void EnemyCamps(int n)
	{
		int power = n == 5 ? 5 : n - 1;
		GameObject enemy = EnemyPrefab();
		EnemyCamp(Camp, enemy, power);
		if (n == 4) EnemyCamp(new Vector3(300, 0, 1000), enemy, power);
	}

	static void EnemyCamp(Vector3 at, GameObject enemy, int power)
	{
		foreach (Vector3 offset in new[] { new Vector3(-40, 50, -40), new Vector3(40, 50, -40), new Vector3(0, 50, -60) })
			Make("defence_point", at + offset, "defence_point");
		for (int i = 0; i < 4; i++) Make("fog", at + new Vector3(-80 + 50 * i, 20, -90), "fog");
		enemy_plant_s defenders = EnemyPlant(at, enemy, power);
		defenders.building_on_def = 1;
		defenders.enemy_rel = 300;
		enemy_plant_s attackers = EnemyPlant(at + new Vector3(60, 0, 40), enemy, power);
		attackers.enemy_rel = 1500;
		attackers.attack_awaiting = 3000;
		Place(Building<enemy_electro_s>("enemy_electro", "enemy_building", new Vector3(16, 14, 16), 20).gameObject, at + new Vector3(-60, 0, 40));
	}

	static enemy_plant_s EnemyPlant(Vector3 at, GameObject enemy, int power)
	{
		enemy_plant_s plant = Place(Building<enemy_plant_s>("enemy_plant", "enemy_building", new Vector3(24, 14, 24), 25).gameObject, at).GetComponent<enemy_plant_s>();
		plant.enemy = enemy;
		plant.enemy_power = power;
		return plant;
	}

	// The enemy robot, built like the spider, with the enemy's own shots.
	public static GameObject EnemyPrefab()
	{
		enemy_s enemy = Robot<enemy_s>("enemy", "enemy");
		enemy_bullet1_s bullet1 = Prefab<enemy_bullet1_s>("enemy_bullet1");
		Blanks(bullet1, "bullet1_flare");
		enemy.bullet1 = bullet1.gameObject;
		enemy_bullet2_s bullet2 = Prefab<enemy_bullet2_s>("enemy_bullet2");
		Blanks(bullet2, "bullet1_flare");
		enemy.bullet2 = bullet2.gameObject;
		enemy.bullet3 = Bullet3<enemy_bullet3_s>("enemy_bullet3");
		enemy.bullet4 = Rocket<enemy_cannon4_rocket_s>("enemy_rocket");
		enemy.bullet5 = Bullet5<enemy_bullet5_s>("enemy_bullet5");
		Blanks(enemy, "sound_under_attack", "sound_shot", "sound_bullet3", "sound_rocket", "sound_bullet5", "sound_exp", "exp");
		return enemy.gameObject;
	}
}
