// The host's scenes: the objects, their scripts and inspector values that each level the game
// loads by name holds, in their plainest working form. Pictures are blank named placeholders.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Maps a level name to the builder that fills the scene; the host's loader prints "loaded" on
	/// true and logs an error on false. Names other than the three fixed ones are tried against the
	/// five missions: "scene3" builds mission 3, "mission2_info" the briefing of mission 2, while
	/// "scene6" or "scene0" end in false.
	/// </summary>
	public static bool Build(string name)
	{
		if (name == "menu") Menu();
		else if (name == "mission_select") MissionSelect();
		else if (name == "layout") Layout();
		else
		{
			// Each n tries both name forms, and the continue skips the return, so only a match
			// leaves the loop with true.
			for (int n = 1; n <= 5; n++)
			{
				if (name == "mission" + n + "_info") MissionInfo(n);
				else if (name == "scene" + n) MissionScene(n);
				else continue;
				return true;
			}
			return false;
		}
		return true;
	}

	// A new object at a point, in the scene.
	public static GameObject Make(string name, Vector3 position, string tag = "Untagged")
	{
		var o = new GameObject(name);
		o.transform.position = position;
		o.tag = tag;
		return o;
	}

	// Adds a script and gives its empty picture, style and clip fields placeholders named
	// "script.field", as the inspector would have them filled.
	public static T Add<T>(GameObject o) where T : Component
	{
		T script = o.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields already set, by an initializer or otherwise, are left alone; empty texture
			// fields get a 1 by 1 Texture2D, styles a default GUIStyle, and clips a name made of
			// the field alone, without the script's.
			if (f.GetValue(script) != null) continue;
			if (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Texture))
				f.SetValue(script, new Texture2D(1, 1) { name = typeof(T).Name + "." + f.Name });
			else if (f.FieldType == typeof(GUIStyle)) f.SetValue(script, new GUIStyle());
			else if (f.FieldType == typeof(AnimationClip)) f.SetValue(script, new AnimationClip { name = f.Name });
		}
		return script;
	}

	/// <summary>
	/// Returns the object, not the Camera component, so that callers can add their own script to
	/// it, as the menu does with camera_move_s and the missions with camera_s.
	/// </summary>
	public static GameObject Camera(string name, Vector3 position, Quaternion rotation)
	{
		GameObject o = Make(name, position);
		o.transform.rotation = rotation;
		o.AddComponent<Camera>();
		return o;
	}

	static void Menu()
	{
		GameObject camera = Camera("camera", new Vector3(0, 30, 0), Quaternion.Euler(20.1f, 118.8f, 1.1f));
		Add<camera_move_s>(camera);
		Add<title_s>(Make("title", new Vector3(40, 30, -20))).my_camera = camera;
		Add<menu_cannon_s>(Make("menu_cannon", new Vector3(60, 0, -30))).my_camera = camera;
		// The smoke is made a prefab before its script is added, and both smoke controllers hold
		// this one template.
		GameObject smoke = Engine.Prefab(Make("smoke", Vector3.zero));
		Add<menu_smoke_s>(smoke);
		Add<smoke_controller_s>(Make("smoke_controller", new Vector3(270, 20, 0))).smoke = smoke;
		Add<smoke_controller2_s>(Make("smoke_controller2", new Vector3(270, 0, 40))).smoke = smoke;
		for (int i = 0; i < 3; i++) Add<tree_rot_s>(Make("tree", new Vector3(80 + 20 * i, 0, -60 + 15 * i)));
		GameObject gui = Make("gui", Vector3.zero);
		Add<back_for_button_s>(gui);
		Add<button_play_s>(gui);
		Add<language_text_s>(gui);
		Add<button_lang_s>(gui);
		Add<button_exit_s>(gui);
		Add<info_s>(gui);
	}

	static void MissionSelect()
	{
		GameObject gui = Make("gui", Vector3.zero);
		Camera("camera", Vector3.zero, Quaternion.identity);
		Add<mission1_s>(gui);
		Add<mission2_s>(gui);
		Add<mission3_s>(gui);
		Add<mission4_s>(gui);
		Add<mission5_s>(gui);
		Add<mission_select_text_s>(gui);
	}

	static void MissionInfo(int n)
	{
		Camera("camera", Vector3.zero, Quaternion.identity);
		// The mission number is set after Add, which only fills picture, style and clip fields, so
		// nothing overwrites it.
		Add<mission_info_s>(Make("mission_info", Vector3.zero)).curr_mission = n;
	}

	static void Layout()
	{
		Camera("camera", Vector3.zero, Quaternion.identity);
		GameObject tool = Make("layout", Vector3.zero);
		Add<test_s>(tool);
		Add<base_button>(tool);
	}
}
