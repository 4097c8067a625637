// The host's prefabs for the unit factory: the plant with its panel and part choices, and the
// spider it produces. The robot's body (part children, cannons, marker) is built by RobotParts,
// which any robot prefab built like the spider can use.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// The plant a worker builds (plant_on_button_s.plant); tests place it with Place.
	public static GameObject PlantPrefab()
	{
		plant_s plant = Building<plant_s>("plant", "building", new Vector3(24, 14, 24), 30);

		// The six choices of a slot's row, shared by all eight slots.
		var parts = new Dictionary<string, GameObject>();
		parts["part_leg0"] = Choice<plant_part_leg0_s>(0);
		parts["part_leg1"] = Choice<plant_part_leg1_s>(1);
		parts["part_leg2"] = Choice<plant_part_leg2_s>(2);
		parts["part_leg3"] = Choice<plant_part_leg3_s>(3);
		parts["part_leg4"] = Choice<plant_part_leg4_s>(4);
		parts["part_leg5"] = Choice<plant_part_leg5_s>(5);
		plant.button_leg1 = Slot<gui_plant_leg1_s>("gui_plant_leg1", parts);
		plant.button_leg2 = Slot<gui_plant_leg2_s>("gui_plant_leg2", parts);
		plant.button_leg3 = Slot<gui_plant_leg3_s>("gui_plant_leg3", parts);
		plant.button_leg4 = Slot<gui_plant_leg4_s>("gui_plant_leg4", parts);
		plant.button_leg5 = Slot<gui_plant_leg5_s>("gui_plant_leg5", parts);
		plant.button_leg6 = Slot<gui_plant_leg6_s>("gui_plant_leg6", parts);
		plant.button_body = Slot<gui_plant_body_s>("gui_plant_body", parts);
		plant.button_cannon = Slot<gui_plant_cannon_s>("gui_plant_cannon", parts);
		gui_plant_create_s create = Prefab<gui_plant_create_s>("gui_plant_create", "plant_buttons");
		Blanks(create, "sound_select");
		plant.button_create = create.gameObject;
		plant.scale = Prefab<gui_plant_scale_s>("gui_plant_scale", "plant_buttons").gameObject;
		plant.gui_back = Prefab<gui_plant_back_s>("gui_plant_back", "plant_buttons").gameObject;
		plant.spider = SpiderPrefab();
		return plant.gameObject;
	}

	// A slot of the panel; the choices find it by its name.
	static GameObject Slot<T>(string name, Dictionary<string, GameObject> parts) where T : Component
	{
		T slot = Prefab<T>(name, "plant_buttons");
		Assign(slot, parts);
		Blanks(slot, "sound_select");
		return slot.gameObject;
	}

	static GameObject Choice<T>(int tier) where T : Component
	{
		T choice = Prefab<T>("plant_part_leg" + tier, "part_buttons");
		Blanks(choice, "sound_select");
		return choice.gameObject;
	}

	public static GameObject SpiderPrefab()
	{
		spider_s spider = Robot<spider_s>("spider", "unit");
		spider.bullet1 = Bullet3<bullet3_s>("bullet1");
		spider.bullet2 = Bullet3<bullet3_s>("bullet2");
		spider.bullet3 = Bullet3<bullet3_s>("bullet3");
		spider.bullet4 = Rocket<cannon4_rocket_s>("bullet4");
		spider.bullet5 = Bullet5<bullet5_s>("bullet5");
		Blanks(spider, "sound_select", "sound_shot", "sound_bullet3", "sound_rocket", "sound_bullet5", "sound_exp", "exp");
		return spider.gameObject;
	}

	// A robot's root: a box that holds the point 3 above its feet at any size from 0.3 (the
	// scripts cast their ground ray from there and must not hit the robot itself), a rigid
	// body, an animation, and its parts.
	public static T Robot<T>(string name, string tag) where T : Component
	{
		T robot = Prefab<T>(name, tag);
		Body(robot.gameObject, new Vector3(12, 14, 12));
		robot.gameObject.AddComponent<Rigidbody>();
		robot.gameObject.AddComponent<Animation>();
		RobotParts(robot);
		return robot;
	}

	// Gives a robot script its body and legs of every tier (children robo0..5_body and
	// robo0..5_leg1..6 that the script shows or hides), its aim point "centr", its six cannon
	// prefabs and its selection marker, in the same-named fields.
	public static void RobotParts(Component robot)
	{
		GameObject o = robot.gameObject;
		var parts = new Dictionary<string, GameObject>();
		for (int tier = 0; tier <= 5; tier++)
		{
			string robo = "robo" + tier;
			parts[robo + "_body"] = Child(o, robo + "_body", new Vector3(0, 4, 0));
			for (int leg = 1; leg <= 6; leg++)
				parts[robo + "_leg" + leg] = Child(o, robo + "_leg" + leg, new Vector3(leg <= 3 ? -5 : 5, 2, 4 * ((leg - 1) % 3) - 4));
		}
		foreach (GameObject part in parts.Values) part.AddComponent<Renderer>();
		parts["centr"] = Child(o, "centr", new Vector3(0, 4, 0));
		for (int n = 0; n <= 5; n++) parts["cannon" + n] = Cannon(n);
		parts["under_obj"] = Marker();
		Assign(robot, parts);
	}

	// A cannon: its mesh is a child named like the prefab (the robot finds it by that name); the
	// barrel, along the mesh's -y that the rest pose turns forward, ends at the shell points.
	static GameObject Cannon(int n)
	{
		GameObject cannon = Blank("cannon" + n);
		GameObject mesh = Child(cannon, "cannon" + n, new Vector3(0, 2, 0));
		mesh.AddComponent<Renderer>();
		if (n == 4)
			for (int i = 1; i <= 3; i++) Child(mesh, "shell_point" + i, new Vector3(i - 2, -4, 0));
		else Child(mesh, "shell_point", new Vector3(0, -4, 0));
		return cannon;
	}

	// The plain shot (bullet3_s, or the enemy's enemy_bullet3_s) with its flare and its scrolling
	// picture.
	static GameObject Bullet3<T>(string name) where T : Component
	{
		T shot = Prefab<T>(name);
		GameObject plane = Child(shot.gameObject, "plane", Vector3.zero);
		plane.AddComponent<Renderer>();
		Assign(shot, new Dictionary<string, GameObject> { { "plane", plane } });
		Blanks(shot, "bullet3_flare");
		return shot.gameObject;
	}

	// The heavy shell (bullet5_s, or the enemy's enemy_bullet5_s): two spinning spheres, flares,
	// and its explosion.
	static GameObject Bullet5<T>(string name) where T : Component
	{
		T shell = Prefab<T>(name);
		GameObject flare = Prefab<bullet5_flare_s>("bullet5_flare").gameObject;
		flare.AddComponent<Renderer>();
		bullet5_exp_s exp = Prefab<bullet5_exp_s>("bullet5_exp");
		var pieces = new Dictionary<string, GameObject>();
		foreach (string piece in new[] { "sphere1", "sphere2", "l1", "l2", "l3", "l4" })
		{
			pieces[piece] = Child(exp.gameObject, piece, Vector3.zero);
			pieces[piece].AddComponent<Renderer>();
		}
		pieces["flare"] = flare;
		Assign(exp, pieces);
		Assign(shell, new Dictionary<string, GameObject> {
			{ "bullet5_flare", flare }, { "exp", exp.gameObject },
			{ "sphere1", Child(shell.gameObject, "sphere1", Vector3.zero) },
			{ "sphere2", Child(shell.gameObject, "sphere2", Vector3.zero) } });
		Blanks(shell, "sound_exp");
		return shell.gameObject;
	}

	// The rocket (cannon4_rocket_s, or the enemy's enemy_cannon4_rocket_s) with its flare and
	// explosion.
	static GameObject Rocket<T>(string name) where T : Component
	{
		T rocket = Prefab<T>(name);
		Blanks(rocket, "bullet1_flare", "exp", "sound_exp");
		return rocket.gameObject;
	}

	// Fills a script's public GameObject fields from objects keyed by field name.
	public static void Assign(Component script, IDictionary<string, GameObject> values)
	{
		foreach (var pair in values)
		{
			FieldInfo f = script.GetType().GetField(pair.Key, BindingFlags.Public | BindingFlags.Instance);
			if (f != null && f.FieldType == typeof(GameObject)) f.SetValue(script, pair.Value);
		}
	}

	// Gives the named GameObject fields blank prefabs of their own name: the sounds, flares and
	// explosions that are only instantiated.
	public static void Blanks(Component script, params string[] fields)
	{
		var values = new Dictionary<string, GameObject>();
		foreach (string field in fields) values[field] = Blank(field);
		Assign(script, values);
	}
}
