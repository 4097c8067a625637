// The host's prefabs for building: a worker's six build buttons, their placement sites and the
// finished buildings.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// The worker is the template itself: the nest and the repair station make copies of it.
	static void WorkerButtons(worker_s worker)
	{
		GameObject template = worker.gameObject;
		worker.button_nest = BuildButton<button_nest_s, nest_on_button_s>("nest", new Vector3(20, 12, 20), NestPrefab(template));
		worker.button_plant = BuildButton<button_plant_s, plant_on_button_s>("plant", new Vector3(24, 14, 24), PlantPrefab());
		worker.button_smeltery = BuildButton<button_smeltery_s, smeltery_on_button_s>("smeltery", new Vector3(20, 12, 20), SmelteryPrefab());
		worker.button_electro = BuildButton<button_electro_s, electro_on_button_s>("electro", new Vector3(16, 14, 16), ElectroPrefab());
		worker.button_radar = BuildButton<button_radar_s, radar_on_button_s>("radar", new Vector3(16, 20, 16), RadarPrefab());
		worker.button_repair = BuildButton<button_repair_s, repair_on_button_s>("repair", new Vector3(24, 12, 24), RepairPrefab(template));
	}

	// A build button ("button_NAME") and its placement site ("NAME_on_button"): a box the size of
	// its building that follows the pointer, turns red where it may not stand (it is its own mesh),
	// and grows into the building once its worker arrives.
	static GameObject BuildButton<TButton, TSite>(string name, Vector3 size, GameObject building)
		where TButton : Component where TSite : Component
	{
		TSite site = Prefab<TSite>(name + "_on_button", "before_build");
		Body(site.gameObject, size);
		Assign(site, new Dictionary<string, GameObject> { { "mesh", site.gameObject }, { name, building } });
		Blanks(site, "ef", "sound_build_start");
		TButton button = Prefab<TButton>("button_" + name, "worker_buttons");
		Assign(button, new Dictionary<string, GameObject> { { name + "_on_button", site.gameObject } });
		return button.gameObject;
	}

	// A building: its box, its selection marker of that size, and the blank sounds and explosion
	// that it makes.
	static T Building<T>(string name, string tag, Vector3 size, float markerSize) where T : Component
	{
		T building = Prefab<T>(name, tag);
		Body(building.gameObject, size);
		Assign(building, new Dictionary<string, GameObject> { { "under_obj", Marker() } });
		FieldInfo marker = typeof(T).GetField("under_obj_size");
		if (marker != null) marker.SetValue(building, markerSize);
		Blanks(building, "sound_constr", "sound_select", "sound_unit", "exp", "sound_exp");
		return building;
	}

	public static GameObject SmelteryPrefab()
	{
		smeltery_s smeltery = Building<smeltery_s>("smeltery", "smeltery", new Vector3(20, 12, 20), 0);
		smeltery.worker_point = Child(smeltery.gameObject, "worker_point", new Vector3(0, 0, -8));
		return smeltery.gameObject;
	}

	public static GameObject ElectroPrefab()
	{
		return Building<electro_s>("electro", "building", new Vector3(16, 14, 16), 20).gameObject;
	}

	static GameObject RadarPrefab()
	{
		return Building<radar_s>("radar", "building", new Vector3(16, 20, 16), 20).gameObject;
	}

	static GameObject RepairPrefab(GameObject worker)
	{
		repair_s repair = Building<repair_s>("repair", "building", new Vector3(24, 12, 24), 30);
		repair.worker = worker;
		repair.spider = SpiderPrefab();
		return repair.gameObject;
	}
}
