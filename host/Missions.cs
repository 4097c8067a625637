// The host's mission scenes scene1..scene5: terrain, camera, GUI drawer, mission state, the
// player's nest, worker and mine, and the prefabs that the scripts instantiate.
using UnityEngine;

public static partial class Scenes
{
	// Where the player's base stands, in view of the camera at the start.
	public static readonly Vector3 Base = new Vector3(300, 0, 300);

	static void MissionScene(int n)
	{
		GameObject terrain = Make("Terrain", Vector3.zero);
		terrain.AddComponent<Terrain>();
		terrain.AddComponent<TerrainCollider>();
		GameObject camera = Camera("camera", Base + new Vector3(0, 100, -60), Quaternion.Euler(60, 0, 0));
		Add<camera_s>(camera);
		GameObject gui = Make("gui_drawer", Vector3.zero);
		Add<cursor_s>(gui).sound_no_money = Blank("sound_no_money");
		Add<minimap_s>(gui);
		base_vars_s vars = Add<base_vars_s>(Make("base_vars", Vector3.zero));
		vars.mission = n;
		vars.money = 1000;
		vars.pause_continue = Prefab<pause_continue_s>("pause_continue").gameObject;
		vars.pause_exit = Prefab<pause_exit_s>("pause_exit").gameObject;

		GameObject worker = WorkerPrefab();
		Place(NestPrefab(worker), Base + new Vector3(-40, 0, 0));
		Place(worker, Base);
		Place(MinePrefab(), Base + new Vector3(60, 0, 20));
		if (n >= 2) EnemyCamps(n);
	}

	// A copy of a prefab standing in the scene, as the level's own objects do.
	public static GameObject Place(GameObject prefab, Vector3 position)
	{
		var o = (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
		o.name = prefab.name;
		return o;
	}

	// A prefab template: out of the scene, used by Instantiate only.
	public static GameObject Blank(string name, string tag = "Untagged")
	{
		return Engine.Prefab(Make(name, Vector3.zero, tag));
	}

	public static T Prefab<T>(string name, string tag = "Untagged") where T : Component
	{
		return Add<T>(Blank(name, tag));
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = Engine.Prefab(Make(name, Vector3.zero));
		child.transform.SetParent(parent.transform, false);
		child.transform.localPosition = localPosition;
		return child;
	}

	// A body that the mouse and the scripts' rays can hit: a box in the object's local space.
	static BoxCollider Body(GameObject o, Vector3 size)
	{
		var box = o.AddComponent<BoxCollider>();
		box.size = size;
		box.center = new Vector3(0, size.y / 2 - 1, 0);
		o.AddComponent<Renderer>();
		return box;
	}

	// The selection marker under units and buildings.
	static GameObject Marker()
	{
		under_obj_s marker = Prefab<under_obj_s>("under_obj");
		marker.gameObject.AddComponent<Renderer>();
		return marker.gameObject;
	}

	static GameObject WorkerPrefab()
	{
		worker_s worker = Prefab<worker_s>("worker", "unit");
		GameObject o = worker.gameObject;
		Body(o, new Vector3(8, 8, 8));
		o.AddComponent<Rigidbody>();
		o.AddComponent<Animation>();
		worker.hp = 100;
		worker.cost = 200;
		worker.under_obj = Marker();
		worker.under_obj_size = 12;
		worker.ef = Child(o, "ef", new Vector3(0, 2, 4));
		worker.ef.AddComponent<ParticleEmitter>().emit = false;
		worker.centr = Child(o, "centr", new Vector3(0, 2, 0));
		Blanks(worker, "sound_select", "sound_exp", "exp");
		WorkerButtons(worker);
		return o;
	}

	static GameObject NestPrefab(GameObject worker)
	{
		nest_s nest = Building<nest_s>("nest", "building", new Vector3(20, 12, 20), 25);
		nest.worker = worker;
		worker_buy_s buy = Prefab<worker_buy_s>("worker_buy");
		Blanks(buy, "sound_select");
		nest.button = buy.gameObject;
		return nest.gameObject;
	}

	static GameObject MinePrefab()
	{
		mine_s mine = Prefab<mine_s>("mine", "for_allow");
		Body(mine.gameObject, new Vector3(14, 8, 14));
		return mine.gameObject;
	}
}
