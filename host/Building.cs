// The host's prefabs for building: a worker's six build buttons, their placement sites and the
// finished buildings.
using UnityEngine;

public static partial class Scenes
{
	static void WorkerButtons(worker_s worker)
	{
		worker.button_nest = Prefab<button_nest_s>("button_nest", "worker_buttons").gameObject;
		worker.button_plant = Prefab<button_plant_s>("button_plant", "worker_buttons").gameObject;
		worker.button_smeltery = Prefab<button_smeltery_s>("button_smeltery", "worker_buttons").gameObject;
		worker.button_electro = Prefab<button_electro_s>("button_electro", "worker_buttons").gameObject;
		worker.button_radar = Prefab<button_radar_s>("button_radar", "worker_buttons").gameObject;
		worker.button_repair = Prefab<button_repair_s>("button_repair", "worker_buttons").gameObject;
	}
}
