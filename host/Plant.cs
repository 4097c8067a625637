// The host's prefabs for the unit factory: the plant with its panel and part choices, and the
// spider it produces.
using UnityEngine;

public static partial class Scenes
{
	static GameObject PlantPrefab()
	{
		plant_s plant = Prefab<plant_s>("plant", "building");
		Body(plant.gameObject, new Vector3(24, 14, 24));
		return plant.gameObject;
	}

	static GameObject SpiderPrefab()
	{
		spider_s spider = Prefab<spider_s>("spider", "unit");
		Body(spider.gameObject, new Vector3(12, 14, 12));
		return spider.gameObject;
	}
}
