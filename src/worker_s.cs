/*
 * Runs one worker unit: it walks to a right-clicked point, steering around obstacles with short
 * raycasts, drills resources at a mine, hauls them to a smeltery picked at random and turns each
 * unit of cargo into money while parked there. Update turns a right-click into a destination
 * (target_coord, to_x, to_z, move). FixedUpdate then steps through one state per phase, checked in
 * this order: unloading (in_unload), approaching the smeltery (go_to_smeltery), drilling (mine,
 * start_drill) and walking (move). After that it snaps the unit to the ground and handles death.
 * OnGUI only draws positions that FixedUpdate computed. A smeltery's place_free flag lets one
 * worker park at a time: this script sets it to 0 on entry and back to 1 when unloading ends or
 * the worker dies mid-unload.
 */
using System;
using UnityEngine;

[Serializable]
public class worker_s : MonoBehaviour
{
	
	/// <summary>
	/// 1 while selected; it drives the selection marker and the build buttons, and FixedUpdate
	/// forces it to 0 during unloading.
	/// </summary>
	public int select;

	/// <summary>
	/// Set by OnMouseDown just before it broadcasts "unselected" to every unit, so this unit
	/// ignores its own broadcast; reset_click clears it.
	/// </summary>
	private int was_click;

	private GameObject[] all_units;

	private int i;

	public GameObject under_obj;

	public GameObject my_under_obj;

	public float under_obj_size;

	/// <summary>
	/// Eases toward under_obj_size while selected and toward 0 otherwise, closing one fifth of the
	/// gap each fixed step.
	/// </summary>
	private float curr_under_obj_scale;

	private minimap_s minimap_s;

	public Texture2D on_map;

	private Component[] renderers;

	private Renderer curr_rend;

	private int curr;

	private Vector3 add_coord;

	private GameObject my_cannon;

	public GameObject cannon_mesh;

	private float rot;

	/// <summary>
	/// Final destination. Arrival is measured with full 3D distance, so y counts; the mine and
	/// smeltery paths set only x and z and keep the previous y.
	/// </summary>
	public Vector3 target_coord;

	private float target_angle;

	public float hp;

	public Texture2D gui_back;

	public Texture2D hp_scale;

	private cursor_s cursor_s;

	private float back_x;

	private float back_y;

	private float back_width;

	private float back_height;

	private float hp_scale_x;

	private float hp_scale_y;

	private float hp_scale_width;

	private float hp_scale_height;

	private float name_x;

	private float name_y;

	private float name_width;

	private float name_height;

	public GUIStyle base_font;

	public GUIStyle black_font;

	public GUIStyle black_font_sh;

	private float level_x;

	private float level_y;

	private float level_width;

	private float level_height;

	private float hp_x;

	private float hp_y;

	private float hp_width;

	private float hp_height;

	private float attack_x;

	private float attack_y;

	private float attack_width;

	private float attack_height;

	private float exp_x;

	private float exp_y;

	private float exp_width;

	private float exp_height;

	/// <summary>
	/// Copied from hp in Start; it is the denominator of both health bars.
	/// </summary>
	public float max_hp;

	private float level;

	private float curr_exp;

	private float need_exp;

	private float attack;

	private Vector3 dir;

	/// <summary>
	/// Current steering point: either target_coord or a detour point (to_free_x, to_free_z).
	/// </summary>
	public float to_x;

	public float to_z;

	private float dist_from_gg;

	private int idle;

	private float start_attack;

	private RaycastHit first_ray;

	/// <summary>
	/// Detour point chosen by the side rays; (0, 0) means no detour is active.
	/// </summary>
	public float to_free_x;

	public float to_free_z;

	/// <summary>
	/// Start sets this to 10 + hp / 100, so hp 500 gives 15. Collisions drop it to 0, and it climbs
	/// back by 0.1 per fixed step up to max_speed.
	/// </summary>
	public float speed;

	private RaycastHit grave_ray;

	/// <summary>
	/// Downward speed that grows by 0.1 per step while no ground is found below and resets to 0 on
	/// ground.
	/// </summary>
	private float grave;

	private GameObject my_camera;

	private float ray_long;

	/// <summary>
	/// Turn-in-place countdown that drops 0.2 per fixed step, so a value of 2 means about 10 steps
	/// of turning before moving.
	/// </summary>
	public float rot_time;

	public int move;

	/// <summary>
	/// Arrival radius. A right-click sets it to 1 + my_number * 7, so my_number 2 gives 15.
	/// </summary>
	public float min_dist_from_coord;

	public int my_number;

	private float turn;

	public AnimationClip anim_walk;

	public AnimationClip anim_stay;

	private float max_speed;

	private float y_fix;

	private int step;

	private GameObject shell_point;

	private GameObject shell_point1;

	private GameObject shell_point2;

	private GameObject shell_point3;

	private Component[] all_childs;

	private int bullet_rel;

	public GameObject enemy;

	private int enemy_find_rel;

	private float look_rad;

	private float nearest_enemy_count;

	private GameObject[] nearest_enemy;

	private GameObject[] all_enemy;

	private float shoot_dist;

	/// <summary>
	/// When 1, arriving also clears enemy and resets this flag.
	/// </summary>
	public int force_point;

	/// <summary>
	/// While nonzero during Update, a right-click does not move this unit.
	/// </summary>
	public int click_on_enemy;

	/// <summary>
	/// Counts fixed steps between random bump rays, firing on the third. A value of -100 delays the
	/// next check by about 103 steps.
	/// </summary>
	public int both_rel;

	private RaycastHit both_ray1;

	private RaycastHit both_ray2;

	private RaycastHit both_ray3;

	private RaycastHit both_ray4;

	private spider_s both_s;

	/// <summary>
	/// Carried cargo, kept in 0..100 and shown as a percentage.
	/// </summary>
	public float curr_res;

	public GameObject mine;

	public int start_drill;

	private worker_s both_worker_s;

	private Vector3 drill_coord;

	public smeltery_s smeltery_s;

	private mine_s mine_s;

	private int get_res_rel;

	private GameObject smeltery;

	public int go_to_smeltery;

	public int in_unload;

	private base_vars_s base_vars_s;

	private int unload_res_rel;

	private GameObject[] all_smeltery;

	private int random_smeltery;

	/// <summary>
	/// Mine the worker returns to after unloading; this class only reads it.
	/// </summary>
	public GameObject selected_mine;

	private GameObject[] all_gui;

	private GameObject[] all_parts;

	public Texture2D second_hp_image;

	public Vector3 second_hp_scale_coord;

	public float second_hp_scale_width;

	public float second_hp_scale_height;

	private int second_hp_rel;

	/// <summary>
	/// Visibility of the floating health bar, refreshed every 31 fixed steps.
	/// </summary>
	private int show_second_scale;

	public GameObject centr;

	private float terr_size;

	private int minimap_update;

	private float me_on_minimap_x;

	private float me_on_minimap_y;

	public GameObject button_nest;

	public GameObject button_plant;

	public GameObject button_smeltery;

	public GameObject button_electro;

	public GameObject button_repair;

	public GameObject button_radar;

	private GameObject[] all_buttons;

	/// <summary>
	/// Makes the build buttons spawn only once per selection; reset to 0 on deselect or on a fresh
	/// click.
	/// </summary>
	private int one_create;

	private int allow_gui;

	private gui_plant_back_s gui_s;

	private plant_part_leg0_s part_s;

	public int to_build;

	public GameObject build_id;

	public float cost;

	public GameObject sound_select;

	public GameObject sound_exp;

	public GameObject exp;

	private float cam_f_x;

	private float cam_f_z;

	private worker_buy_s worker_buy_s;

	private string lang;

	public GameObject ef;

	/// <summary>
	/// Defaults only. Start overwrites need_exp, speed and ray_long.
	/// </summary>
	public worker_s()
	{
		curr = 5;
		need_exp = 100;
		speed = 20;
		ray_long = 20;
		min_dist_from_coord = 3;
		turn = 0.12f;
		look_rad = 40;
		nearest_enemy = new GameObject[100];
		shoot_dist = 40;
	}

	/// <summary>
	/// Must run before the first FixedUpdate, because it fetches the camera, minimap_s, cursor_s
	/// and base_vars_s that later code uses without null checks. The GUI rectangles are fixed
	/// fractions of the screen size taken once here, so a later resolution change does not move
	/// them.
	/// </summary>
	public virtual void Start()
	{
		lang = PlayerPrefs.GetString("lang");
		gameObject.name = "worker";
		terr_size = Terrain.activeTerrain.terrainData.size.x;
		second_hp_scale_width = Screen.width * 0.1f;
		second_hp_scale_height = second_hp_scale_width * 0.02f;
		y_fix = transform.position.y;
		my_camera = GameObject.Find("camera");
		exp_x = Screen.width * 0.4660006f;
		exp_y = Screen.height * 0.935995f;
		exp_width = Screen.width * 0.182f;
		exp_height = Screen.height * 0.054f;
		attack_x = Screen.width * 0.4680006f;
		attack_y = Screen.height * 0.8919956f;
		attack_width = Screen.width * 0.182f;
		attack_height = Screen.height * 0.034f;
		level_x = Screen.width * 0.4660006f;
		level_y = Screen.height * 0.8019968f;
		level_width = Screen.width * 0.184f;
		level_height = Screen.height * 0.034f;
		back_x = Screen.width * 0.3440003f;
		back_y = Screen.height * 0.7559974f;
		back_width = Screen.width * 0.3080003f;
		back_height = Screen.height * 0.2420001f;
		hp_scale_x = Screen.width * 0.4680006f;
		hp_scale_y = Screen.height * 0.8459962f;
		hp_scale_width = Screen.width * 0.156f;
		hp_scale_height = Screen.height * 0.03f;
		name_x = Screen.width * 0.3700004f;
		name_y = Screen.height * 0.8119966f;
		name_width = Screen.width * 0.08799996f;
		name_height = Screen.height * 0.03f;
		minimap_s = GameObject.Find("gui_drawer").GetComponent("minimap_s") as minimap_s;
		cursor_s = GameObject.Find("gui_drawer").GetComponent("cursor_s") as cursor_s;
		renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
		// The selection marker is a separate object that starts at scale zero; FixedUpdate grows
		// it and keeps it under the unit.
		my_under_obj = (GameObject)UnityEngine.Object.Instantiate(under_obj, transform.position - new Vector3(0f, 1.6f, 0f), Quaternion.Euler(0f, 0f, 0f));
		my_under_obj.transform.localScale = Vector3.zero;
		transform.Rotate(0f, 180f, 0f);
		max_hp = hp;
		// Experience threshold is half of max hp rounded up, so hp 250 gives 125.
		need_exp = Mathf.Ceil(max_hp / 2f);
		ray_long = 20f;
		animation.AddClip(anim_walk, "anim_walk");
		animation.AddClip(anim_stay, "anim_stay");
		animation.CrossFade("anim_stay");
		speed = 10f + hp / 100f;
		max_speed = speed;
		base_vars_s = GameObject.Find("base_vars").GetComponent("base_vars_s") as base_vars_s;
	}

	public virtual void FixedUpdate()
	{
		// Minimap dot position is refreshed every 50 fixed steps. z is flipped (terr_size - z) so
		// that larger world z appears higher on the map.
		minimap_update++;
		if (minimap_update == 50)
		{
			minimap_update = 0;
			me_on_minimap_x = minimap_s.map_x + minimap_s.map_width * transform.position.x * terr_size * 2.42E-07f;
			me_on_minimap_y = minimap_s.map_y + minimap_s.map_height * (terr_size - transform.position.z) * terr_size * 2.4E-07f;
		}
		// Zeroed every step. On every 31st step it is recomputed only to test whether the unit is
		// inside the viewport; on the other steps the block below recomputes it.
		second_hp_scale_coord = Vector3.zero;
		second_hp_rel++;
		if (second_hp_rel > 30)
		{
			second_hp_rel = 0;
			second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
			if (second_hp_scale_coord.x > 0f && second_hp_scale_coord.x < 1f && second_hp_scale_coord.y > 0f && second_hp_scale_coord.y < 1f)
			{
				show_second_scale = 1;
			}
			else
			{
				show_second_scale = 0;
			}
		}
		if (show_second_scale == 1)
		{
			if (second_hp_scale_coord == Vector3.zero)
			{
				second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
			}
			// Converts viewport coordinates to GUI pixels: it centres the bar horizontally, flips
			// y because GUI space starts at the top, and lifts it 50 px. For viewport (0.5, 0.5)
			// on 1920x1080 with a 192 px bar, the result is x 864, y 490.
			second_hp_scale_coord.x *= Screen.width;
			second_hp_scale_coord.x -= second_hp_scale_width / 2f;
			second_hp_scale_coord.y *= Screen.height;
			second_hp_scale_coord.y = Screen.height - second_hp_scale_coord.y;
			second_hp_scale_coord.y -= 50f;
		}
		// Unloading moves one cargo unit into 3 money every 8th fixed step, so a full load of 100
		// gives 300 money over about 800 steps.
		if (in_unload == 1)
		{
			select = 0;
			unload_res_rel++;
			if (unload_res_rel > 7)
			{
				unload_res_rel = 0;
				if (curr_res > 0f)
				{
					curr_res -= 1f;
					base_vars_s.money = base_vars_s.money + 3;
				}
				// When empty, it frees the parking spot, restores collision and places the worker
				// 30 units from the smeltery in a random direction before releasing the smeltery.
				if (curr_res == 0f)
				{
					in_unload = 0;
					smeltery_s.place_free = 1;
					Physics.IgnoreCollision(gameObject.collider, smeltery_s.gameObject.collider, false);
					float angle = UnityEngine.Random.value * 360f;
					Vector3 exit_point = smeltery_s.transform.position;
					exit_point.x += Mathf.Cos(angle) * 30f;
					exit_point.z += Mathf.Sin(angle) * 30f;
					transform.position = exit_point;
					smeltery_s = null;
					// If the remembered mine still has resources, the worker heads back to it. It
					// sets mine right away, so drilling starts once it is within 20 units.
					if (selected_mine != null)
					{
						mine_s = (mine_s)selected_mine.GetComponent("mine_s");
						if (mine_s.res > 0)
						{
							move = 1;
							target_coord.x = mine_s.transform.position.x;
							target_coord.z = mine_s.transform.position.z;
							force_point = 1;
							to_free_x = 0f;
							to_free_z = 0f;
							min_dist_from_coord = 0f;
							enemy = selected_mine;
							mine = selected_mine;
							go_to_smeltery = 0;
							rot_time = 1f;
						}
					}
				}
				// Also true right after the release above, so unloading always ends in the step
				// where the cargo reaches zero.
				if (smeltery_s == null)
				{
					in_unload = 0;
					animation.CrossFade("anim_stay");
				}
			}
		}
		if (smeltery_s != null)
		{
			// Within 30 units on the XZ plane, the worker either parks, if the spot is free, or
			// picks a new random smeltery to walk to; that may be the same one again.
			if (go_to_smeltery == 1 && !(Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(smeltery_s.transform.position.x, smeltery_s.transform.position.z)) >= 30f))
			{
				if (smeltery_s.place_free == 1)
				{
					smeltery_s.place_free = 0;
					// Collision with this smeltery is ignored while parked, and the worker is
					// snapped onto its worker_point in x and z.
					Physics.IgnoreCollision(gameObject.collider, smeltery_s.gameObject.collider);
					transform.position = new Vector3(smeltery_s.worker_point.transform.position.x, transform.position.y, transform.position.z);
					transform.position = new Vector3(transform.position.x, transform.position.y, smeltery_s.worker_point.transform.position.z);
					move = 0;
					transform.rotation = Quaternion.Euler(0f, 0f, 0f);
					in_unload = 1;
				}
				else if (in_unload == 0)
				{
					all_smeltery = GameObject.FindGameObjectsWithTag("smeltery");
					// Random index is Ceil(value * count) - 1, so with 3 smelteries and value 0.5
					// it is 1. A value of exactly 0 gives -1, which matches no entry and leaves
					// smeltery_s unchanged.
					random_smeltery = (int)(Mathf.Ceil(UnityEngine.Random.value * all_smeltery.Length) - 1f);
					for (i = 0; i < all_smeltery.Length; i++)
					{
						if (i == random_smeltery)
						{
							smeltery_s = (smeltery_s)all_smeltery[i].GetComponent("smeltery_s");
						}
					}
					if (smeltery_s != null)
					{
						target_coord.x = smeltery_s.transform.position.x;
						target_coord.z = smeltery_s.transform.position.z;
						move = 1;
						rot_time = 2f;
						go_to_smeltery = 1;
					}
				}
			}
		}
		else if (go_to_smeltery == 1)
		{
			go_to_smeltery = 0;
			target_coord.x = transform.position.x;
			target_coord.z = transform.position.z;
			to_free_x = 0f;
			to_free_z = 0f;
			force_point = 1;
			min_dist_from_coord = 2f;
		}
		// During the first 49 fixed steps, the height is pinned to 2 before ground snapping takes
		// over.
		step++;
		if (step < 50)
		{
			transform.position = new Vector3(transform.position.x, 2f, transform.position.z);
		}
		if (speed < max_speed)
		{
			speed += 0.1f;
		}
		my_under_obj.transform.position = transform.position + new Vector3(0f, 0.2f, 0f);
		my_under_obj.transform.localScale = new Vector3(curr_under_obj_scale, curr_under_obj_scale, curr_under_obj_scale);
		if (select == 1)
		{
			curr_under_obj_scale -= (curr_under_obj_scale - under_obj_size) / 5f;
			// Buttons appear only when this is the sole selected unit. Existing worker buttons are
			// destroyed first, and each new button is told its host through get_host.
			if (one_create == 0 && cursor_s.units_count == 1)
			{
				one_create = 1;
				all_buttons = GameObject.FindGameObjectsWithTag("worker_buttons");
				for (i = 0; i < all_buttons.Length; i++)
				{
					UnityEngine.Object.Destroy(all_buttons[i]);
				}
				((GameObject)UnityEngine.Object.Instantiate(button_nest, transform.position, Quaternion.Euler(0f, 0f, 0f))).SendMessage("get_host", gameObject);
				((GameObject)UnityEngine.Object.Instantiate(button_plant, transform.position, Quaternion.Euler(0f, 0f, 0f))).SendMessage("get_host", gameObject);
				((GameObject)UnityEngine.Object.Instantiate(button_smeltery, transform.position, Quaternion.Euler(0f, 0f, 0f))).SendMessage("get_host", gameObject);
				((GameObject)UnityEngine.Object.Instantiate(button_electro, transform.position, Quaternion.Euler(0f, 0f, 0f))).SendMessage("get_host", gameObject);
				((GameObject)UnityEngine.Object.Instantiate(button_repair, transform.position, Quaternion.Euler(0f, 0f, 0f))).SendMessage("get_host", gameObject);
				((GameObject)UnityEngine.Object.Instantiate(button_radar, transform.position, Quaternion.Euler(0f, 0f, 0f))).SendMessage("get_host", gameObject);
			}
		}
		else
		{
			one_create = 0;
			curr_under_obj_scale -= (curr_under_obj_scale - 0f) / 5f;
		}
		int ray_height = 2;
		// Drilling starts within 20 units of the mine on the XZ plane. The worker is then held at
		// drill_coord and takes 1 unit every 16th step.
		if (mine != null)
		{
			if (start_drill == 0)
			{
				if (!(Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(mine.transform.position.x, mine.transform.position.z)) >= 20f))
				{
					start_drill = 1;
					drill_coord = transform.position;
					mine_s = (mine_s)mine.GetComponent("mine_s");
				}
			}
			else
			{
				transform.position = drill_coord;
				get_res_rel++;
				if (get_res_rel > 15)
				{
					get_res_rel = 0;
					if (mine_s.res > 0 && !(curr_res >= 100f))
					{
						mine_s.res = mine_s.res - 1;
						curr_res += 1f;
						ef.particleEmitter.emit = true;
					}
					// Once full or the mine is empty, the worker heads to a random smeltery. If no
					// smeltery exists, mine and start_drill stay set, so the worker stays at the
					// drill point and retries every 16 steps.
					if (mine_s.res == 0 || curr_res >= 100f)
					{
						all_smeltery = GameObject.FindGameObjectsWithTag("smeltery");
						ef.particleEmitter.emit = false;
						if (all_smeltery.Length != 0)
						{
							random_smeltery = (int)(Mathf.Ceil(UnityEngine.Random.value * all_smeltery.Length) - 1f);
							for (i = 0; i < all_smeltery.Length; i++)
							{
								if (i == random_smeltery)
								{
									smeltery_s = (smeltery_s)all_smeltery[i].GetComponent("smeltery_s");
								}
							}
							if (curr_res > 100f)
							{
								curr_res = 100f;
							}
							start_drill = 0;
							mine = null;
							if (smeltery_s != null)
							{
								target_coord.x = smeltery_s.transform.position.x;
								target_coord.z = smeltery_s.transform.position.z;
								move = 1;
								rot_time = 2f;
								go_to_smeltery = 1;
							}
						}
					}
				}
			}
		}
		if (start_drill == 1 && mine != null)
		{
			animation.CrossFade("anim_stay");
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(new Vector3(mine.transform.position.x, transform.position.y, mine.transform.position.z) - transform.position), 0.1f);
		}
		// Only the walking branch sets a horizontal velocity, so every other state leaves the unit
		// still apart from falling.
		dir = new Vector3(0f, 0f, 0f);
		if (move == 1 && start_drill == 0)
		{
			// Turns a fixed fraction (turn) toward the steering point each step. Movement follows
			// transform.forward, not a straight line to the point.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(new Vector3(to_x, transform.position.y, to_z) - transform.position), turn);
			dist_from_gg = Vector3.Distance(transform.position, target_coord);
			if (hp < 100)
			{
				idle = 0;
			}
			if (rot_time <= 0f)
			{
				// Arrived once the 3D distance to target_coord is below min_dist_from_coord.
				if (!(dist_from_gg >= min_dist_from_coord))
				{
					move = 0;
					animation.CrossFade("anim_stay");
					if (force_point == 1)
					{
						force_point = 0;
						enemy = null;
					}
				}
				else
				{
					// Every third step, a ray in a random horizontal direction looks for another
					// spider or worker. The other unit gets a 1.5x speed burst and a long pause of
					// its own check, while this one stops and turns in place for about 10 steps,
					// so one passes while the other waits.
					both_rel++;
					if (both_rel == 3)
					{
						both_rel = 0;
						both_ray1 = my_ray(transform.position + new Vector3(0f, ray_height, 0f), new Vector3(-1f + UnityEngine.Random.value * 2f, 0f, -1f + UnityEngine.Random.value * 2f), ray_long);
						if (both_ray1.collider != null)
						{
							if (both_ray1.collider.gameObject.name == "spider")
							{
								both_s = (spider_s)both_ray1.collider.gameObject.GetComponent("spider_s");
								both_s.both_rel = -100;
								both_s.speed = both_s.max_speed * 1.5f;
								speed = 0f;
								both_rel = -100;
								rot_time = 2f;
							}
							if (both_ray1.collider.gameObject.name == "worker")
							{
								both_worker_s = (worker_s)both_ray1.collider.gameObject.GetComponent("worker_s");
								both_worker_s.both_rel = -100;
								both_worker_s.speed = both_worker_s.max_speed * 1.5f;
								speed = 0f;
								both_rel = -100;
								rot_time = 2f;
							}
						}
					}
					animation.CrossFade("anim_walk");
					if (start_attack == 0)
					{
						// When the forward ray hits, five more rays probe the front diagonals, the
						// sides and the back (the back at 0.7 range). Each clear direction yields
						// a point ray_long away, and Vector3.zero marks a blocked one.
						first_ray = my_ray(transform.position + new Vector3(0f, ray_height, 0f), transform.forward, ray_long);
						if (first_ray.collider != null)
						{
							Vector3 free_point = Vector3.zero;
							Vector3 free_front_left = new Vector3(0f, 0f, 0f);
							Vector3 free_front_right = new Vector3(0f, 0f, 0f);
							Vector3 free_right = new Vector3(0f, 0f, 0f);
							Vector3 free_left = new Vector3(0f, 0f, 0f);
							Vector3 free_back = new Vector3(0f, 0f, 0f);
							RaycastHit hit_front_left = my_ray(transform.position + new Vector3(0f, ray_height, 0f), transform.forward - transform.right / 2f, ray_long);
							RaycastHit hit_front_right = my_ray(transform.position + new Vector3(0f, ray_height, 0f), transform.forward + transform.right / 2f, ray_long);
							RaycastHit hit_right = my_ray(transform.position + new Vector3(0f, ray_height, 0f), transform.right, ray_long);
							RaycastHit hit_left = my_ray(transform.position + new Vector3(0f, ray_height, 0f), -transform.right, ray_long);
							RaycastHit hit_back = my_ray(transform.position + new Vector3(0f, ray_height, 0f), -transform.forward, ray_long * 0.7f);
							if (hit_front_left.collider == null)
							{
								free_front_left = transform.position + (transform.forward - transform.right / 2f).normalized * ray_long;
							}
							if (hit_front_right.collider == null)
							{
								free_front_right = transform.position + (transform.forward + transform.right / 2f).normalized * ray_long;
							}
							if (hit_right.collider == null)
							{
								free_right = transform.position + transform.right.normalized * ray_long;
							}
							if (hit_left.collider == null)
							{
								free_left = transform.position - transform.right.normalized * ray_long;
							}
							if (hit_back.collider == null)
							{
								free_back = transform.position - transform.forward.normalized * ray_long;
							}
							// Preference order: a clear front diagonal (random if both are clear),
							// then a side (random if both are clear), then the back with a full
							// stop. If every direction is blocked, the detour stays (0, 0) and the
							// worker steers at the target.
							if (free_front_left == Vector3.zero && free_front_right == Vector3.zero)
							{
								if (free_right != Vector3.zero && free_left != Vector3.zero)
								{
									if (!(UnityEngine.Random.value <= 0.5f))
									{
										free_point = free_right;
									}
									else
									{
										free_point = free_left;
									}
								}
								else
								{
									if (free_right != Vector3.zero)
									{
										free_point = free_right;
									}
									if (free_left != Vector3.zero)
									{
										free_point = free_left;
									}
								}
							}
							else if (free_front_left != Vector3.zero && free_front_right != Vector3.zero)
							{
								if (!(UnityEngine.Random.value <= 0.5f))
								{
									free_point = free_front_left;
								}
								else
								{
									free_point = free_front_right;
								}
							}
							else
							{
								if (free_front_left != Vector3.zero)
								{
									free_point = free_front_left;
								}
								if (free_front_right != Vector3.zero)
								{
									free_point = free_front_right;
								}
							}
							if (free_front_left == Vector3.zero && free_front_right == Vector3.zero && free_right == Vector3.zero && free_left == Vector3.zero)
							{
								free_point = free_back;
								speed = 0f;
							}
							to_free_x = free_point.x;
							to_free_z = free_point.z;
						}
						// With no detour, the worker steers at the target. A detour within 3 units
						// is cleared, so the next step returns to the target.
						if (to_free_x == 0f && to_free_z == 0f)
						{
							to_x = target_coord.x;
							to_z = target_coord.z;
						}
						else if (!(Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(to_free_x, to_free_z)) >= 3f))
						{
							to_free_x = 0f;
							to_free_z = 0f;
						}
						else
						{
							to_x = to_free_x;
							to_z = to_free_z;
						}
						dir = transform.forward * speed;
					}
				}
			}
			else
			{
				rot_time -= 0.2f;
			}
		}
		else
		{
			animation.CrossFade("anim_stay");
		}
		// Ray goes down 9 from 3 units above. On a hit, the unit sits 0.16 above the ground; on a
		// miss, grave builds up into falling speed.
		grave_ray = my_ray(transform.position + new Vector3(0f, 3f, 0f), new Vector3(0f, -1f, 0f), 9f);
		if (grave_ray.collider == null)
		{
			grave += 0.1f;
		}
		else
		{
			transform.position = new Vector3(transform.position.x, grave_ray.point.y + 0.16f, transform.position.z);
			grave = 0f;
		}
		dir -= new Vector3(0f, grave, 0f);
		rigidbody.velocity = dir;
		if (hp > 0)
		{
			return;
		}
		// A worker that dies while parked frees the smeltery spot so others can use it.
		if (in_unload == 1)
		{
			smeltery_s.place_free = 1;
		}
		UnityEngine.Object.Destroy(gameObject);
		UnityEngine.Object.Destroy(my_under_obj);
		// Camera shake, sound and explosion effects play only when the camera is within 200 units
		// in x and between -260 and 40 in z relative to the unit.
		cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
		cam_f_z = my_camera.transform.position.z - transform.position.z;
		if (!(cam_f_x >= 200f) && !(cam_f_z <= -260f) && !(cam_f_z >= 40f))
		{
			GameObject.Find("camera").SendMessage("set_quake", 5);
			UnityEngine.Object.Instantiate(sound_exp, transform.position, Quaternion.Euler(0f, 0f, 0f));
			UnityEngine.Object.Instantiate(exp, transform.position + new Vector3(0f, 10f, 0f), Quaternion.Euler(0f, 0f, 0f));
		}
	}

	public virtual void Update()
	{
		// A right-click moves the unit only when it is selected, not unloading and no enemy was
		// clicked.
		if (click_on_enemy == 0 && Input.GetMouseButtonDown(1) && select == 1 && in_unload == 0)
		{
			Ray ray = my_camera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;
			if (Physics.Raycast(ray.origin, ray.direction, out hitInfo, 10000f))
			{
				target_coord = hitInfo.point;
				force_point = 1;
				// When more than two units are selected, each one aims at a random spot within ±10
				// of the click so they don't stack up. target_coord takes that spot too, since
				// steering heads back to target_coord every step.
				if (cursor_s.units_count <= 2)
				{
					to_x = target_coord.x;
					to_z = target_coord.z;
				}
				else
				{
					to_x = target_coord.x;
					to_x -= 10f;
					to_x += UnityEngine.Random.value * 20f;
					to_z = target_coord.z;
					to_z -= 10f;
					to_z += UnityEngine.Random.value * 20f;
					target_coord.x = to_x;
					target_coord.z = to_z;
				}
				to_free_x = 0f;
				to_free_z = 0f;
				rot_time = 2f;
				move = 1;
			}
			// Runs even when the ray misses, so any right-click while selected cancels drilling
			// and smeltery trips.
			start_drill = 0;
			ef.particleEmitter.emit = false;
			// A radius that differs per unit number keeps grouped units from all crowding the same
			// arrival point.
			min_dist_from_coord = 1 + my_number * 7;
			mine = null;
			smeltery_s = null;
			go_to_smeltery = 0;
		}
		// Cleared each frame, so a set flag suppresses the move only until the next Update.
		click_on_enemy = 0;
	}

	/// <summary>
	/// Selection from outside this class: it sets select and removes plant and part button objects
	/// without deselecting other units.
	/// </summary>
	public virtual void selected()
	{
		select = 1;
		all_gui = GameObject.FindGameObjectsWithTag("plant_buttons");
		for (i = 0; i < all_gui.Length; i++)
		{
			UnityEngine.Object.Destroy(all_gui[i]);
		}
		all_parts = GameObject.FindGameObjectsWithTag("part_buttons");
		for (i = 0; i < all_parts.Length; i++)
		{
			UnityEngine.Object.Destroy(all_parts[i]);
		}
	}

	/// <summary>
	/// Ignored while was_click is set, so a click on this unit is not undone by its own broadcast.
	/// </summary>
	public virtual void unselected()
	{
		if (was_click == 0)
		{
			select = 0;
		}
	}

	public virtual void OnMouseDown()
	{
		// Selection is blocked while the component is disabled or while a building placement is
		// pending.
		if (!enabled || GameObject.FindGameObjectsWithTag("before_build").Length != 0 || cursor_s.before_build != 0)
		{
			return;
		}
		allow_gui = 1;
		if (GameObject.Find("gui_plant_back(Clone)") != null)
		{
			gui_s = (gui_plant_back_s)GameObject.Find("gui_plant_back(Clone)").GetComponent("gui_plant_back_s");
			// Mouse y is flipped because Input counts from the bottom while GUI rectangles count
			// from the top. A click inside an open panel does not select the unit.
			if (Input.mousePosition.x > gui_s.x && Input.mousePosition.x < gui_s.x + gui_s.width && Screen.height - Input.mousePosition.y > gui_s.y && Screen.height - Input.mousePosition.y < gui_s.y + gui_s.height)
			{
				allow_gui = 0;
			}
		}
		if (GameObject.Find("plant_part_leg0(Clone)") != null)
		{
			part_s = (plant_part_leg0_s)GameObject.Find("plant_part_leg0(Clone)").GetComponent("plant_part_leg0_s");
			if (Input.mousePosition.x > part_s.x && Input.mousePosition.x < part_s.x + part_s.width * 6f && Screen.height - Input.mousePosition.y > part_s.y && Screen.height - Input.mousePosition.y < part_s.y + part_s.height)
			{
				allow_gui = 0;
			}
		}
		if (GameObject.Find("worker_buy(Clone)") != null)
		{
			worker_buy_s = (worker_buy_s)GameObject.Find("worker_buy(Clone)").GetComponent("worker_buy_s");
			if (Input.mousePosition.x > worker_buy_s.x && Input.mousePosition.x < worker_buy_s.x + worker_buy_s.width * 6f && Screen.height - Input.mousePosition.y > worker_buy_s.y && Screen.height - Input.mousePosition.y < worker_buy_s.y + worker_buy_s.height)
			{
				allow_gui = 0;
			}
		}
		if (allow_gui != 1)
		{
			return;
		}
		was_click = 1;
		// Without Left Shift, every other unit is deselected and panel buttons are cleared; with
		// Shift, the unit is added to the selection.
		if (!Input.GetKey(KeyCode.LeftShift))
		{
			all_units = GameObject.FindGameObjectsWithTag("unit");
			for (i = 0; i < all_units.Length; i++)
			{
				all_units[i].SendMessage("unselected");
			}
			all_gui = GameObject.FindGameObjectsWithTag("plant_buttons");
			for (i = 0; i < all_gui.Length; i++)
			{
				UnityEngine.Object.Destroy(all_gui[i]);
			}
			all_parts = GameObject.FindGameObjectsWithTag("part_buttons");
			for (i = 0; i < all_parts.Length; i++)
			{
				UnityEngine.Object.Destroy(all_parts[i]);
			}
		}
		UnityEngine.Object.Instantiate(sound_select, transform.position, Quaternion.Euler(0f, 0f, 0f));
		// Resetting one_create lets the next FixedUpdate rebuild the build buttons for this unit.
		one_create = 0;
		select = 1;
	}

	public virtual void reset_click()
	{
		was_click = 0;
	}

	/// <summary>
	/// Width scaling with ScaleAroundPivot shrinks each bar toward its left edge: hp 300 of 600
	/// draws it half wide. The matrix is reset after each bar so later draws are unscaled.
	/// </summary>
	public virtual void OnGUI()
	{
		GUI.depth = 1000;
		// The floating bar shows only when the unit is visible, alive, not parked and damaged.
		if (show_second_scale == 1 && hp > 0 && in_unload == 0 && hp < max_hp)
		{
			GUIUtility.ScaleAroundPivot(new Vector2(hp / max_hp, 1f), new Vector2(second_hp_scale_coord.x, second_hp_scale_coord.y));
			GUI.DrawTexture(new Rect(second_hp_scale_coord.x, second_hp_scale_coord.y, second_hp_scale_width, second_hp_scale_height), second_hp_image);
			GUI.matrix = Matrix4x4.identity;
		}
		if (select == 1 && cursor_s.units_count == 1 && hp > 0)
		{
			GUI.DrawTexture(new Rect(back_x, back_y, back_width, back_height), gui_back);
			GUIUtility.ScaleAroundPivot(new Vector2(hp / max_hp, 1f), new Vector2(hp_scale_x, hp_scale_y));
			GUI.DrawTexture(new Rect(hp_scale_x, hp_scale_y, hp_scale_width, hp_scale_height), hp_scale);
			GUI.matrix = Matrix4x4.identity;
			// Each text is drawn twice, offset by 2, 1 in the shadow style, to give a drop shadow.
			GUI.Label(new Rect(hp_scale_x + 2f, hp_scale_y + 1f, hp_scale_width, hp_scale_height), String.Concat(String.Concat(hp.ToString(), "/"), max_hp.ToString()), black_font_sh);
			GUI.Label(new Rect(hp_scale_x, hp_scale_y, hp_scale_width, hp_scale_height), String.Concat(String.Concat(hp.ToString(), "/"), max_hp.ToString()), black_font);
			// lang comes from PlayerPrefs. Any value other than "eng" shows the alternative
			// labels.
			if (lang == "eng")
			{
				GUI.Label(new Rect(name_x, name_y, name_width, name_height), "WORKER", base_font);
				GUI.Label(new Rect(level_x, level_y, level_width, level_height), String.Concat("LEVEL: ", level.ToString()), base_font);
			}
			else
			{
				GUI.Label(new Rect(name_x, name_y, name_width, name_height), "РАБОЧИЙ", base_font);
				GUI.Label(new Rect(level_x, level_y, level_width, level_height), String.Concat("УРОВЕНЬ: ", level.ToString()), base_font);
			}
			if (curr_res != 0f)
			{
				// Cargo bar width is curr_res / 100, so 40 cargo draws a bar 40% wide.
				GUIUtility.ScaleAroundPivot(new Vector2(curr_res / 100f, 1f), new Vector2(hp_scale_x, hp_scale_y));
				GUI.DrawTexture(new Rect(attack_x, attack_y, hp_scale_width, hp_scale_height), hp_scale);
			}
			GUI.matrix = Matrix4x4.identity;
			if (curr_res != 0f)
			{
				if (lang == "eng")
				{
					GUI.Label(new Rect(attack_x + 2f, attack_y + 1f, attack_width, attack_height), String.Concat(String.Concat("FILL: ", curr_res.ToString()), "%"), black_font_sh);
					GUI.Label(new Rect(attack_x, attack_y, attack_width, attack_height), String.Concat(String.Concat("FILL: ", curr_res.ToString()), "%"), black_font);
				}
				else
				{
					GUI.Label(new Rect(attack_x + 2f, attack_y + 1f, attack_width, attack_height), String.Concat(String.Concat("ЗАПОЛНЕНИЕ: ", curr_res.ToString()), "%"), black_font_sh);
					GUI.Label(new Rect(attack_x, attack_y, attack_width, attack_height), String.Concat(String.Concat("ЗАПОЛНЕНИЕ: ", curr_res.ToString()), "%"), black_font);
				}
			}
			else if (lang == "eng")
			{
				GUI.Label(new Rect(attack_x + 2f, attack_y + 1f, attack_width, attack_height), "EMPTY", black_font_sh);
				GUI.Label(new Rect(attack_x, attack_y, attack_width, attack_height), "EMPTY", black_font);
			}
			else
			{
				GUI.Label(new Rect(attack_x + 2f, attack_y + 1f, attack_width, attack_height), "ПУСТО", black_font_sh);
				GUI.Label(new Rect(attack_x, attack_y, attack_width, attack_height), "ПУСТО", black_font);
			}
		}
		// Drawn every frame at the last position computed, which refreshes only every 50 fixed
		// steps.
		GUI.DrawTexture(new Rect(me_on_minimap_x, me_on_minimap_y, 3f, 3f), on_map);
	}

	/// <summary>
	/// (start_pos + dir - start_pos) reduces to dir, so this casts along normalized dir. On a miss
	/// it returns a default hit whose collider is null, which is the test every caller uses.
	/// </summary>
	public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
	{
		RaycastHit hitInfo = default(RaycastHit);
		Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out hitInfo, dist);
		return hitInfo;
	}

	public virtual RaycastHit my_ray2(Vector3 start_pos, Vector3 dir, float dist)
	{
		RaycastHit hitInfo = default(RaycastHit);
		Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out hitInfo, dist);
		return hitInfo;
	}

	/// <summary>
	/// Disabling the component stops Update, FixedUpdate and OnGUI. OnMouseDown checks enabled
	/// explicitly.
	/// </summary>
	public virtual void pause()
	{
		enabled = false;
	}

	public virtual void play()
	{
		enabled = true;
	}

	public virtual GameObject get_centr()
	{
		return centr;
	}
}
