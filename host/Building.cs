// The host's prefabs for building: a worker's six build buttons, their placement sites and the
// finished buildings.
using UnityEngine;

public static partial class Scenes
{
	// The worker is the template itself: the nest and the repair station make copies of it.
	static void WorkerButtons(worker_s worker)
	{
		GameObject template = worker.gameObject;
		var nest = Prefab<button_nest_s>("button_nest", "worker_buttons");
		var nestSite = Site<nest_on_button_s>("nest_on_button", new Vector3(20, 12, 20));
		nestSite.mesh = nestSite.gameObject;
		nestSite.ef = Blank("build_ef");
		nestSite.sound_build_start = Blank("sound_build_start");
		nestSite.nest = NestPrefab(template);
		nest.nest_on_button = nestSite.gameObject;
		worker.button_nest = nest.gameObject;

		var plant = Prefab<button_plant_s>("button_plant", "worker_buttons");
		var plantSite = Site<plant_on_button_s>("plant_on_button", new Vector3(24, 14, 24));
		plantSite.mesh = plantSite.gameObject;
		plantSite.ef = Blank("build_ef");
		plantSite.sound_build_start = Blank("sound_build_start");
		plantSite.plant = PlantPrefab();
		plant.plant_on_button = plantSite.gameObject;
		worker.button_plant = plant.gameObject;

		var smeltery = Prefab<button_smeltery_s>("button_smeltery", "worker_buttons");
		var smelterySite = Site<smeltery_on_button_s>("smeltery_on_button", new Vector3(20, 12, 20));
		smelterySite.mesh = smelterySite.gameObject;
		smelterySite.ef = Blank("build_ef");
		smelterySite.sound_build_start = Blank("sound_build_start");
		smelterySite.smeltery = SmelteryPrefab();
		smeltery.smeltery_on_button = smelterySite.gameObject;
		worker.button_smeltery = smeltery.gameObject;

		var electro = Prefab<button_electro_s>("button_electro", "worker_buttons");
		var electroSite = Site<electro_on_button_s>("electro_on_button", new Vector3(16, 14, 16));
		electroSite.mesh = electroSite.gameObject;
		electroSite.ef = Blank("build_ef");
		electroSite.sound_build_start = Blank("sound_build_start");
		electroSite.electro = ElectroPrefab();
		electro.electro_on_button = electroSite.gameObject;
		worker.button_electro = electro.gameObject;

		var radar = Prefab<button_radar_s>("button_radar", "worker_buttons");
		var radarSite = Site<radar_on_button_s>("radar_on_button", new Vector3(16, 20, 16));
		radarSite.mesh = radarSite.gameObject;
		radarSite.ef = Blank("build_ef");
		radarSite.sound_build_start = Blank("sound_build_start");
		radarSite.radar = RadarPrefab();
		radar.radar_on_button = radarSite.gameObject;
		worker.button_radar = radar.gameObject;

		var repair = Prefab<button_repair_s>("button_repair", "worker_buttons");
		var repairSite = Site<repair_on_button_s>("repair_on_button", new Vector3(24, 12, 24));
		repairSite.mesh = repairSite.gameObject;
		repairSite.ef = Blank("build_ef");
		repairSite.sound_build_start = Blank("sound_build_start");
		repairSite.repair = RepairPrefab(template);
		repair.repair_on_button = repairSite.gameObject;
		worker.button_repair = repair.gameObject;
	}

	// A placement site: a box the size of its building that follows the pointer, turns red where
	// it may not stand, and grows once its worker arrives.
	static T Site<T>(string name, Vector3 size) where T : Component
	{
		T site = Prefab<T>(name, "before_build");
		Body(site.gameObject, size);
		return site;
	}

	public static GameObject SmelteryPrefab()
	{
		smeltery_s smeltery = Prefab<smeltery_s>("smeltery", "smeltery");
		Body(smeltery.gameObject, new Vector3(20, 12, 20));
		smeltery.worker_point = Child(smeltery.gameObject, "worker_point", new Vector3(0, 0, -8));
		smeltery.sound_constr = Blank("sound_constr");
		smeltery.exp = Blank("exp");
		smeltery.sound_exp = Blank("sound_exp");
		return smeltery.gameObject;
	}

	public static GameObject ElectroPrefab()
	{
		electro_s electro = Prefab<electro_s>("electro", "building");
		Body(electro.gameObject, new Vector3(16, 14, 16));
		electro.under_obj = Marker();
		electro.under_obj_size = 20;
		electro.sound_constr = Blank("sound_constr");
		electro.exp = Blank("exp");
		electro.sound_exp = Blank("sound_exp");
		return electro.gameObject;
	}

	static GameObject RadarPrefab()
	{
		radar_s radar = Prefab<radar_s>("radar", "building");
		Body(radar.gameObject, new Vector3(16, 20, 16));
		radar.under_obj = Marker();
		radar.under_obj_size = 20;
		radar.sound_constr = Blank("sound_constr");
		radar.exp = Blank("exp");
		radar.sound_exp = Blank("sound_exp");
		return radar.gameObject;
	}

	static GameObject RepairPrefab(GameObject worker)
	{
		repair_s repair = Prefab<repair_s>("repair", "building");
		Body(repair.gameObject, new Vector3(24, 12, 24));
		repair.under_obj = Marker();
		repair.under_obj_size = 30;
		repair.worker = worker;
		repair.spider = SpiderPrefab();
		repair.sound_constr = Blank("sound_constr");
		repair.exp = Blank("exp");
		repair.sound_exp = Blank("sound_exp");
		return repair.gameObject;
	}
}
