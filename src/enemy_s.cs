/*
 * Runs one hostile robot. Start assembles it from tiered legs, body and cannon, sums their hit
 * points, and derives scale, speed, sight range and attack from that total. Each FixedUpdate it
 * picks a target among units, buildings and smelteries, steers toward it or around obstacles using
 * raycasts, fires tier-specific projectiles on frame counters, snaps to the ground, and destroys
 * itself when hp reaches zero. Update and OnMouseOver handle right-clicks: either a move order for
 * this robot while selected, or handing this robot as a target to selected spiders and workers.
 * OnGUI draws a hp bar above the robot and a minimap dot. Start must run first, because
 * cannon_mesh, my_under_obj, the shell points and max_hp are only set there.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class enemy_s : MonoBehaviour
{
	/// <summary>
	/// 1 while selected; Update acts on a right-click only when this is 1. selected sets it, and
	/// unselected clears it only while was_click is 0.
	/// </summary>
	public int select = 0;
	private int was_click = 0;
	private GameObject[] all_units;
	private int i;
	/// <summary>
	/// Marker prefab placed under the robot. Start recolours it with set_red and scales it to five
	/// times the robot's scale; FixedUpdate keeps it 0.2 above the robot.
	/// </summary>
	public GameObject under_obj;
	private GameObject my_under_obj;
	public float under_obj_size;
	private float curr_under_obj_scale;
	/// <summary>
	/// Taken from the "gui_drawer" object in Start; its map_x, map_y, map_width and map_height
	/// place the minimap dot.
	/// </summary>
	private minimap_s minimap_s;
	public Texture2D on_map;
	/// <summary>
	/// One mesh per tier and slot. Start hides all renderers, then enables robo&lt;N&gt;_legK when
	/// selected_legK equals N, and robo&lt;N&gt;_body when selected_body equals N.
	/// </summary>
	public GameObject robo0_body;
	public GameObject robo0_leg1;
	public GameObject robo0_leg2;
	public GameObject robo0_leg3;
	public GameObject robo0_leg4;
	public GameObject robo0_leg5;
	public GameObject robo0_leg6;
	public GameObject robo1_body;
	public GameObject robo1_leg1;
	public GameObject robo1_leg2;
	public GameObject robo1_leg3;
	public GameObject robo1_leg4;
	public GameObject robo1_leg5;
	public GameObject robo1_leg6;
	public GameObject robo2_body;
	public GameObject robo2_leg1;
	public GameObject robo2_leg2;
	public GameObject robo2_leg3;
	public GameObject robo2_leg4;
	public GameObject robo2_leg5;
	public GameObject robo2_leg6;
	public GameObject robo3_body;
	public GameObject robo3_leg1;
	public GameObject robo3_leg2;
	public GameObject robo3_leg3;
	public GameObject robo3_leg4;
	public GameObject robo3_leg5;
	public GameObject robo3_leg6;
	public GameObject robo4_body;
	public GameObject robo4_leg1;
	public GameObject robo4_leg2;
	public GameObject robo4_leg3;
	public GameObject robo4_leg4;
	public GameObject robo4_leg5;
	public GameObject robo4_leg6;
	public GameObject robo5_body;
	public GameObject robo5_leg1;
	public GameObject robo5_leg2;
	public GameObject robo5_leg3;
	public GameObject robo5_leg4;
	public GameObject robo5_leg5;
	public GameObject robo5_leg6;
	private Component[] renderers;
	private Renderer curr_rend;
	private int curr = 5;
	/// <summary>
	/// Tier indices. The inspector value is a base that Start adds enemy_power to. Only values 0 to
	/// 5 enable a mesh and add hp; any other value adds neither.
	/// </summary>
	public int selected_leg1;
	public int selected_leg2;
	public int selected_leg3;
	public int selected_leg4;
	public int selected_leg5;
	public int selected_leg6;
	public int selected_body;
	public int selected_cannon;
	public GameObject cannon0;
	public GameObject cannon1;
	public GameObject cannon2;
	public GameObject cannon3;
	public GameObject cannon4;
	public GameObject cannon5;
	/// <summary>
	/// Cannon offset from the robot's origin, chosen by cannon and body tier. For cannon tier 0 it
	/// is never assigned, so it is still zero.
	/// </summary>
	private Vector3 add_coord;
	private GameObject my_cannon;
	/// <summary>
	/// Child object named cannon0 to cannon5, found in Start. It is turned toward the enemy each
	/// step and eased back to rest otherwise.
	/// </summary>
	public GameObject cannon_mesh;
	private float rot;
	/// <summary>
	/// Destination; a move ends when the robot is closer than min_dist_from_coord (1) to it. Only x
	/// and z are overwritten when chasing, so y keeps its last value.
	/// </summary>
	public Vector3 target_coord;
	private float target_angle;
	/// <summary>
	/// Inspector value plus the part bonuses added in Start. FixedUpdate destroys the robot once
	/// this is at or below zero.
	/// </summary>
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
	/// hp at the end of Start; the on-screen bar width is hp / max_hp of full width.
	/// </summary>
	private float max_hp;
	private float level;
	private float curr_exp = 0;
	private float need_exp = 100;
	private float attack;
	private Vector3 dir;
	private float to_x;
	private float to_z;
	private float dist_from_gg;
	private int idle;
	/// <summary>
	/// Set to 1 when the line-of-fire ray hits a unit, building or smeltery. The firing block,
	/// which runs earlier in FixedUpdate, resets it to 0. So each firing step needs a hit on the
	/// previous step, and bullet counters advance only while hits continue.
	/// </summary>
	private float start_attack = 0;
	private RaycastHit first_ray;
	/// <summary>
	/// Detour point picked when the forward ray is blocked. (0,0) means no detour, and steering
	/// then heads for target_coord.
	/// </summary>
	private float to_free_x;
	private float to_free_z;
	public float speed = 20;
	private RaycastHit grave_ray;
	/// <summary>
	/// Fall speed: grows 0.1 per step while no ground lies within 9 units below, and resets to 0 on
	/// ground.
	/// </summary>
	private float grave;
	private GameObject my_camera;
	/// <summary>
	/// Obstacle probe length; Start sets it to 2 + 40 × scale.
	/// </summary>
	private float ray_long = 20;
	/// <summary>
	/// While above 0, path logic is skipped and the value drops by 0.2 per step, so a value of 2
	/// pauses it for 10 steps.
	/// </summary>
	private float rot_time;
	public int move = 0;
	private float min_dist_from_coord = 1;
	public int my_number;
	/// <summary>
	/// Fraction of the way toward the target heading that the body turns each step.
	/// </summary>
	private float turn = 0.12f;
	public AnimationClip anim_walk;
	public AnimationClip anim_stay;
	public float max_speed;
	private float y_fix;
	/// <summary>
	/// Counts FixedUpdate calls; during the first 49 the robot's y is forced to 2.
	/// </summary>
	private int step = 0;
	/// <summary>
	/// Child transforms found by name in Start. Cannon tier 4 fires from shell_point1 to
	/// shell_point3; every other tier fires from shell_point.
	/// </summary>
	private GameObject shell_point;
	private GameObject shell_point1;
	private GameObject shell_point2;
	private GameObject shell_point3;
	private Component[] all_childs;
	/// <summary>
	/// Firing counter; its cycle length depends on the cannon tier.
	/// </summary>
	private int bullet_rel = 0;
	public GameObject bullet1;
	public GameObject bullet2;
	public GameObject bullet3;
	public GameObject bullet4;
	public GameObject bullet5;
	/// <summary>
	/// Current target. When null, a random one is chosen every 50 steps; a null value also stops
	/// firing and chasing.
	/// </summary>
	public GameObject enemy;
	private int enemy_find_rel = 0;
	/// <summary>
	/// Radius for defence-mode target search and the distance beyond which the robot chases its
	/// target. Both this and shoot_dist are set in Start from scale.
	/// </summary>
	private float look_rad = 40;
	/// <summary>
	/// Float count used as an index into nearest_enemy through an int cast.
	/// </summary>
	private float nearest_enemy_count = 0;
	private GameObject[] nearest_enemy = new GameObject[100];
	private GameObject[] all_enemy;
	private float shoot_dist = 40;
	/// <summary>
	/// 1 after a player move order. While set, seeing the target does not halt the move and the
	/// target is not used to redirect it. On arrival, the flag and enemy are both cleared.
	/// </summary>
	public int force_point = 0;
	/// <summary>
	/// When 1, Update ignores the right-click for this frame; Update resets it to 0 at its end.
	/// </summary>
	public int click_on_enemy = 0;
	/// <summary>
	/// Side-probe counter; a probe runs when it reaches 3. Setting it to -100 delays the next probe
	/// by 103 steps.
	/// </summary>
	public int both_rel = 0;
	private RaycastHit both_ray1;
	private RaycastHit both_ray2;
	private RaycastHit both_ray3;
	private RaycastHit both_ray4;
	private spider_s both_s;
	private spider_s spider2_s;
	private worker_s worker2_s;
	public Texture2D second_hp_image;
	public Vector3 second_hp_scale_coord;
	public float second_hp_scale_width;
	public float second_hp_scale_height;
	private int second_hp_rel;
	private int show_second_scale;
	/// <summary>
	/// "defence" searches only within look_rad and switches to "attack" once the robot is more than
	/// 20 from deff_coord; "attack" considers every candidate on the map.
	/// </summary>
	public string mode;
	/// <summary>
	/// Tier offset added to every part; 6 is a special case that forces every part to tier 5.
	/// </summary>
	public int enemy_power = 0;
	private enemy_s both_enemy_s;
	/// <summary>
	/// Point that bullets aim at: a worker's or spider's centr object, or the target itself for the
	/// listed building names.
	/// </summary>
	private GameObject centr_enemy;
	/// <summary>
	/// First check happens at 1300 steps; after that it is reset to 1000, so the distance from
	/// deff_coord is rechecked every 300 steps.
	/// </summary>
	private int mode_rel;
	public Vector3 deff_coord;
	/// <summary>
	/// Divides each cannon's base attack. Example: cannon 3 gives 14 / 3.5 = 4, and Start's ceiling
	/// keeps it at 4.
	/// </summary>
	private float damage_koeef = 3.5f;
	private float shoot_dist2;
	/// <summary>
	/// 1 enables the minimap dot and its updates. It is set at Start if a "radar" object exists, on
	/// any attack, or by on_minimap.
	/// </summary>
	private int allow_map = 0;
	private int minimap_update = 0;
	private float me_on_minimap_x;
	private float me_on_minimap_y;
	private float terr_size;
	/// <summary>
	/// Ensures the under-attack sound plays once, the first time the target is a building or
	/// smeltery.
	/// </summary>
	private int under_attack = 0;
	public GameObject sound_under_attack;
	/// <summary>
	/// Camera offset used to decide whether sounds and explosions play: they need |dx| &lt; 200 and
	/// −260 &lt; dz &lt; 40.
	/// </summary>
	private float cam_f_x;
	private float cam_f_z;
	public GameObject sound_shot;
	public GameObject sound_bullet3;
	public GameObject sound_rocket;
	public GameObject sound_bullet5;
	public GameObject sound_exp;
	public GameObject exp;
	public virtual void Start()
	{
		// Without a "radar" object, the dot stays hidden until this robot attacks or on_minimap is
		// called.
		if(GameObject.Find("radar") != null) allow_map = 1;
		// The name "enemy" is what other robots' side probes check for when deciding to give way.
		gameObject.name = "enemy";
		terr_size = Terrain.activeTerrain.terrainData.size.x;
		if(enemy_power == 6)
		{
			selected_leg1 = 5;
			selected_leg2 = 5;
			selected_leg3 = 5;
			selected_leg4 = 5;
			selected_leg5 = 5;
			selected_leg6 = 5;
			selected_cannon = 5;
			selected_body = 5;
		}
		else
		{
			// In half of spawns, legs 2 and 5 are one tier lower. For example, enemy_power 3 on
			// base 0 gives legs 3,2,3,3,2,3.
			if(Random.value > 0.5f)
			{
				selected_leg1 = selected_leg1 + enemy_power;
				selected_leg2 = selected_leg2 + enemy_power;
				selected_leg3 = selected_leg3 + enemy_power;
				selected_leg4 = selected_leg4 + enemy_power;
				selected_leg5 = selected_leg5 + enemy_power;
				selected_leg6 = selected_leg6 + enemy_power;
			}
			else
			{
				selected_leg1 = selected_leg1 + enemy_power;
				selected_leg2 = selected_leg2 + enemy_power - 1;
				selected_leg3 = selected_leg3 + enemy_power;
				selected_leg4 = selected_leg4 + enemy_power;
				selected_leg5 = selected_leg5 + enemy_power - 1;
				selected_leg6 = selected_leg6 + enemy_power;
			}
			// In 20% of spawns, body and cannon are one tier below enemy_power, but never below
			// tier 0, so every robot has a body and a cannon.
			if(Random.value > 0.8f)
			{
				selected_body = selected_body + enemy_power - 1;
				selected_cannon = selected_cannon + enemy_power - 1;
				if(selected_body < 0) selected_body = 0;
				if(selected_cannon < 0) selected_cannon = 0;
			}
			else
			{
				selected_body = selected_body + enemy_power;
				selected_cannon = selected_cannon + enemy_power;
			}
		}
		// The bar is 10% of screen width and 2% of that in height, e.g. 192 × 3.84 pixels on a
		// 1920-wide screen.
		second_hp_scale_width = Screen.width * 0.1f;
		second_hp_scale_height = second_hp_scale_width * 0.02f;
		y_fix = transform.position.y;
		my_camera = GameObject.Find("camera");
		// Panel rectangles are stored as fractions of the current screen size.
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
		hp_scale_y = Screen.height * 0.845f;
		hp_scale_width = Screen.width * 0.18f;
		hp_scale_height = Screen.height * 0.034f;
		name_x = Screen.width * 0.3480003f;
		name_y = Screen.height * 0.7639973f;
		name_width = Screen.width * 0.3000003f;
		name_height = Screen.height * 0.028f;
		// Both lookups require an object named "gui_drawer" carrying minimap_s and cursor_s.
		minimap_s = GameObject.Find("gui_drawer").GetComponent("minimap_s") as minimap_s;
		cursor_s = GameObject.Find("gui_drawer").GetComponent("cursor_s") as cursor_s;
		// Hides every child renderer, so the tier blocks below leave exactly the chosen mesh
		// visible in each slot.
		renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
		{
			int rend_i = 0;
			Component[] rend_list = renderers;
			for(rend_i = 0; rend_i < rend_list.Length; rend_i++)
			{
				renderers[rend_i].renderer.enabled = false;
			}
		}
		// Leg hp bonuses per tier are 0, 5, 15, 30, 60 and 100; six tier-5 legs add 600.
		if(selected_leg1 == 0)
		{
			robo0_leg1.renderer.enabled = true;
			hp = hp + 0;
		}
		if(selected_leg1 == 1)
		{
			robo1_leg1.renderer.enabled = true;
			hp = hp + 5;
		}
		if(selected_leg1 == 2)
		{
			robo2_leg1.renderer.enabled = true;
			hp = hp + 15;
		}
		if(selected_leg1 == 3)
		{
			robo3_leg1.renderer.enabled = true;
			hp = hp + 30;
		}
		if(selected_leg1 == 4)
		{
			robo4_leg1.renderer.enabled = true;
			hp = hp + 60;
		}
		if(selected_leg1 == 5)
		{
			robo5_leg1.renderer.enabled = true;
			hp = hp + 100;
		}
		if(selected_leg2 == 0)
		{
			robo0_leg2.renderer.enabled = true;
			hp = hp + 0;
		}
		if(selected_leg2 == 1)
		{
			robo1_leg2.renderer.enabled = true;
			hp = hp + 5;
		}
		if(selected_leg2 == 2)
		{
			robo2_leg2.renderer.enabled = true;
			hp = hp + 15;
		}
		if(selected_leg2 == 3)
		{
			robo3_leg2.renderer.enabled = true;
			hp = hp + 30;
		}
		if(selected_leg2 == 4)
		{
			robo4_leg2.renderer.enabled = true;
			hp = hp + 60;
		}
		if(selected_leg2 == 5)
		{
			robo5_leg2.renderer.enabled = true;
			hp = hp + 100;
		}
		if(selected_leg3 == 0)
		{
			robo0_leg3.renderer.enabled = true;
			hp = hp + 0;
		}
		if(selected_leg3 == 1)
		{
			robo1_leg3.renderer.enabled = true;
			hp = hp + 5;
		}
		if(selected_leg3 == 2)
		{
			robo2_leg3.renderer.enabled = true;
			hp = hp + 15;
		}
		if(selected_leg3 == 3)
		{
			robo3_leg3.renderer.enabled = true;
			hp = hp + 30;
		}
		if(selected_leg3 == 4)
		{
			robo4_leg3.renderer.enabled = true;
			hp = hp + 60;
		}
		if(selected_leg3 == 5)
		{
			robo5_leg3.renderer.enabled = true;
			hp = hp + 100;
		}
		if(selected_leg4 == 0)
		{
			robo0_leg4.renderer.enabled = true;
			hp = hp + 0;
		}
		if(selected_leg4 == 1)
		{
			robo1_leg4.renderer.enabled = true;
			hp = hp + 5;
		}
		if(selected_leg4 == 2)
		{
			robo2_leg4.renderer.enabled = true;
			hp = hp + 15;
		}
		if(selected_leg4 == 3)
		{
			robo3_leg4.renderer.enabled = true;
			hp = hp + 30;
		}
		if(selected_leg4 == 4)
		{
			robo4_leg4.renderer.enabled = true;
			hp = hp + 60;
		}
		if(selected_leg4 == 5)
		{
			robo5_leg4.renderer.enabled = true;
			hp = hp + 100;
		}
		if(selected_leg5 == 0)
		{
			robo0_leg5.renderer.enabled = true;
			hp = hp + 0;
		}
		if(selected_leg5 == 1)
		{
			robo1_leg5.renderer.enabled = true;
			hp = hp + 5;
		}
		if(selected_leg5 == 2)
		{
			robo2_leg5.renderer.enabled = true;
			hp = hp + 15;
		}
		if(selected_leg5 == 3)
		{
			robo3_leg5.renderer.enabled = true;
			hp = hp + 30;
		}
		if(selected_leg5 == 4)
		{
			robo4_leg5.renderer.enabled = true;
			hp = hp + 60;
		}
		if(selected_leg5 == 5)
		{
			robo5_leg5.renderer.enabled = true;
			hp = hp + 100;
		}
		if(selected_leg6 == 0)
		{
			robo0_leg6.renderer.enabled = true;
			hp = hp + 0;
		}
		if(selected_leg6 == 1)
		{
			robo1_leg6.renderer.enabled = true;
			hp = hp + 5;
		}
		if(selected_leg6 == 2)
		{
			robo2_leg6.renderer.enabled = true;
			hp = hp + 15;
		}
		if(selected_leg6 == 3)
		{
			robo3_leg6.renderer.enabled = true;
			hp = hp + 30;
		}
		if(selected_leg6 == 4)
		{
			robo4_leg6.renderer.enabled = true;
			hp = hp + 60;
		}
		if(selected_leg6 == 5)
		{
			robo5_leg6.renderer.enabled = true;
			hp = hp + 100;
		}
		// Body hp bonuses per tier are 0, 20, 40, 80, 160 and 250.
		if(selected_body == 0)
		{
			robo0_body.renderer.enabled = true;
			hp = hp + 0;
		}
		if(selected_body == 1)
		{
			robo1_body.renderer.enabled = true;
			hp = hp + 20;
		}
		if(selected_body == 2)
		{
			robo2_body.renderer.enabled = true;
			hp = hp + 40;
		}
		if(selected_body == 3)
		{
			robo3_body.renderer.enabled = true;
			hp = hp + 80;
		}
		if(selected_body == 4)
		{
			robo4_body.renderer.enabled = true;
			hp = hp + 160;
		}
		if(selected_body == 5)
		{
			robo5_body.renderer.enabled = true;
			hp = hp + 250;
		}
		// Cannon tiers set base attacks of 1, 5, 8, 14, 20 and 27 (each divided by damage_koeef)
		// and hp bonuses of 0, 7, 12, 20, 40 and 80. Tier 0 spawns at the robot's origin.
		if(selected_cannon == 0)
		{
			attack = 1 / damage_koeef;
			my_cannon = Object.Instantiate(cannon0, transform.position + add_coord, Quaternion.Euler(0,0,0)) as GameObject;
		}
		// add_coord lifts and shifts the cannon to sit on the chosen body mesh; each cannon tier
		// has its own table.
		if(selected_cannon == 1)
		{
			if(selected_body == 0) add_coord = new Vector3(0,-0.5f,0);
			if(selected_body == 1) add_coord = new Vector3(0,1,0);
			if(selected_body == 2) add_coord = new Vector3(0,1,0);
			if(selected_body == 3) add_coord = new Vector3(0,1.3f,0);
			if(selected_body == 4) add_coord = new Vector3(0,1.6f,0);
			if(selected_body == 5) add_coord = new Vector3(0,1.3f,0);
			my_cannon = Object.Instantiate(cannon1, transform.position + add_coord, Quaternion.Euler(0,0,0)) as GameObject;
			hp = hp + 7;
			attack = 5 / damage_koeef;
		}
		if(selected_cannon == 2)
		{
			if(selected_body == 0) add_coord = new Vector3(0,2,0);
			if(selected_body == 1) add_coord = new Vector3(0,4,0);
			if(selected_body == 2) add_coord = new Vector3(0,3.6f,-2.5f);
			if(selected_body == 3) add_coord = new Vector3(0,5,-1.4f);
			if(selected_body == 4) add_coord = new Vector3(0,4.6f,0);
			if(selected_body == 5) add_coord = new Vector3(0,4.5f,-1);
			my_cannon = Object.Instantiate(cannon2, transform.position + add_coord, Quaternion.Euler(0,0,0)) as GameObject;
			hp = hp + 12;
			attack = 8 / damage_koeef;
		}
		if(selected_cannon == 3)
		{
			if(selected_body == 0) add_coord = new Vector3(0,2,0.5f);
			if(selected_body == 1) add_coord = new Vector3(0,4,1);
			if(selected_body == 2) add_coord = new Vector3(0,3.6f,-2);
			if(selected_body == 3) add_coord = new Vector3(0,4.7f,-1.2f);
			if(selected_body == 4) add_coord = new Vector3(0,4.6f,0.3f);
			if(selected_body == 5) add_coord = new Vector3(0,4.5f,-1);
			my_cannon = Object.Instantiate(cannon3, transform.position + add_coord, Quaternion.Euler(0,0,0)) as GameObject;
			hp = hp + 20;
			attack = 14 / damage_koeef;
		}
		if(selected_cannon == 4)
		{
			if(selected_body == 0) add_coord = new Vector3(0,2,0.5f);
			if(selected_body == 1) add_coord = new Vector3(0,4,0.8f);
			if(selected_body == 2) add_coord = new Vector3(0,3.6f,-2.3f);
			if(selected_body == 3) add_coord = new Vector3(0,4.3f,-1.2f);
			if(selected_body == 4) add_coord = new Vector3(0,4.3f,0.3f);
			if(selected_body == 5) add_coord = new Vector3(0,4.5f,-1);
			my_cannon = Object.Instantiate(cannon4, transform.position + add_coord, Quaternion.Euler(0,0,0)) as GameObject;
			hp = hp + 40;
			attack = 20 / damage_koeef;
		}
		if(selected_cannon == 5)
		{
			if(selected_body == 0) add_coord = new Vector3(0,-0.5f,0);
			if(selected_body == 1) add_coord = new Vector3(0,1,0);
			if(selected_body == 2) add_coord = new Vector3(0,1,-2.7f);
			if(selected_body == 3) add_coord = new Vector3(0,1.3f,0);
			if(selected_body == 4) add_coord = new Vector3(0,1.6f,0);
			if(selected_body == 5) add_coord = new Vector3(0,1.3f,0);
			my_cannon = Object.Instantiate(cannon5, transform.position + add_coord, Quaternion.Euler(0,0,0)) as GameObject;
			hp = hp + 80;
			attack = 27 / damage_koeef;
		}
		// The cannon is parented to robo0_body whatever the body tier, so it moves and rotates
		// with the robot.
		if(my_cannon != null) my_cannon.transform.parent = robo0_body.transform;
		// Rescans renderers so the new cannon's children are included. cannon_mesh ends as the
		// last renderer whose object is named exactly cannon0 to cannon5.
		renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
		{
			int rend_i = 0;
			Component[] rend_list = renderers;
			for(rend_i = 0; rend_i < rend_list.Length; rend_i++)
			{
				if(renderers[rend_i].renderer.gameObject.name == "cannon0" || renderers[rend_i].renderer.gameObject.name == "cannon1" || renderers[rend_i].renderer.gameObject.name == "cannon2" || renderers[rend_i].renderer.gameObject.name == "cannon3" || renderers[rend_i].renderer.gameObject.name == "cannon4" || renderers[rend_i].renderer.gameObject.name == "cannon5") cannon_mesh = renderers[rend_i].renderer.gameObject;
			}
		}
		// Scale is 0.3 + hp/1000. For example, all tier-5 parts with inspector hp 0 give 600 + 250
		// + 80 = 930, so scale is 1.23.
		transform.localScale = new Vector3(0.3f,0.3f,0.3f);
		transform.localScale = transform.localScale + new Vector3(hp / 1000,hp / 1000,hp / 1000);
		my_under_obj = Object.Instantiate(under_obj, transform.position - new Vector3(0,1.6f,0), Quaternion.Euler(0,0,0)) as GameObject;
		my_under_obj.SendMessage("set_red");
		// Marker size is five times scale, e.g. 6.15 at scale 1.23.
		under_obj_size = transform.localScale.x * 5;
		my_under_obj.transform.localScale = new Vector3(under_obj_size,under_obj_size,under_obj_size);
		transform.Rotate(0,180,0);
		max_hp = hp;
		// Experience needed is half of max_hp rounded up, e.g. 465 for 930 hp.
		need_exp = Mathf.Ceil(max_hp / 2);
		// At scale 1.23 the probe length is 2 + 49.2 = 51.2.
		ray_long = 2 + transform.localScale.x * 40;
		animation.AddClip(anim_walk, "anim_walk");
		animation.AddClip(anim_stay, "anim_stay");
		animation.CrossFade("anim_stay");
		// Heavier robots are faster: 930 hp gives 19.3. Random.value subtracted below is recovered
		// at 0.1 per step in FixedUpdate.
		speed = 10 + hp / 100;
		max_speed = speed;
		// Shell points are found by object name among all child transforms; a missing one leaves
		// its field null.
		all_childs = gameObject.GetComponentsInChildren(typeof(Transform));
		i = 0;
		while(i < all_childs.Length)
		{
			if(all_childs[i].gameObject.name == "shell_point") shell_point = all_childs[i].gameObject;
			if(all_childs[i].gameObject.name == "shell_point1") shell_point1 = all_childs[i].gameObject;
			if(all_childs[i].gameObject.name == "shell_point2") shell_point2 = all_childs[i].gameObject;
			if(all_childs[i].gameObject.name == "shell_point3") shell_point3 = all_childs[i].gameObject;
			i++;
		}
		// At scale 1.23, sight and shooting range are both 50 + 61.5 = 111.5.
		look_rad = 50 + 50 * transform.localScale.x;
		shoot_dist = 50 + 50 * transform.localScale.x;
		speed = speed - Random.value;
		shoot_dist2 = shoot_dist;
		// Attack is rounded up, e.g. cannon 1 gives 5/3.5 ≈ 1.43, which becomes 2.
		attack = Mathf.Ceil(attack);
	}
	
	public virtual void FixedUpdate()
	{
		// The minimap position is recomputed every 50 steps from world x and z scaled by terrain
		// size; z is flipped because the map's y grows downward.
		if(allow_map == 1)
		{
			minimap_update = minimap_update + 1;
			if(minimap_update == 50)
			{
				minimap_update = 0;
				me_on_minimap_x = minimap_s.map_x + minimap_s.map_width * transform.position.x * terr_size * 0.000000242f;
				me_on_minimap_y = minimap_s.map_y + minimap_s.map_height * (terr_size - transform.position.z) * terr_size * 0.000000240f;
			}
		}
		// Reads the flag left by the previous step's line-of-fire check.
		if(start_attack == 1)
		{
			if(under_attack == 0 && enemy != null)
			{
				if(enemy.tag == "building" || enemy.tag == "smeltery") 
				{
					under_attack = 1;
					Object.Instantiate(sound_under_attack, transform.position, Quaternion.Euler(0,0,0));
				}
			}
			allow_map = 1;
			if(enemy == null) start_attack = 0;
		}
		if(mode == "defence")
		{
			mode_rel = mode_rel + 1;
			if(mode_rel == 1300)
			{
				mode_rel = 1000;
				if(Vector2.Distance(new Vector2(transform.position.x,transform.position.z), new Vector2(deff_coord.x,deff_coord.z)) > 20) mode = "attack";
			}
		}
		second_hp_scale_coord = Vector3.zero;
		second_hp_rel = second_hp_rel + 1;
		if(second_hp_rel > 30)
		{
			second_hp_rel = 0;
			second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
			if(second_hp_scale_coord.x > 0 && second_hp_scale_coord.x < 1 && second_hp_scale_coord.y > 0 && second_hp_scale_coord.y < 1) show_second_scale = 1; else show_second_scale = 0;
		}
		if(show_second_scale == 1)
		{
			if(second_hp_scale_coord == Vector3.zero) second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
			// Converts the viewport point to GUI pixels: x is centred on the bar, y is flipped
			// because GUI origin is top-left, and the bar is raised 50 pixels.
			second_hp_scale_coord.x = second_hp_scale_coord.x * Screen.width;
			second_hp_scale_coord.x = second_hp_scale_coord.x - second_hp_scale_width / 2;

			second_hp_scale_coord.y = second_hp_scale_coord.y * Screen.height;
			second_hp_scale_coord.y = Screen.height - second_hp_scale_coord.y;
			second_hp_scale_coord.y = second_hp_scale_coord.y - 50;
		}
		// centr_enemy is set only for the listed names; any other target name keeps the previous
		// aim object.
		if((enemy != null) && (start_attack == 1))
		{
			if(enemy.name == "worker") centr_enemy = (enemy.GetComponent("worker_s") as worker_s).centr;
			if(enemy.name == "spider") centr_enemy = (enemy.GetComponent("spider_s") as spider_s).centr;
			if(enemy.name == "plant" || enemy.name == "smeltery" || enemy.name == "electro" || enemy.name == "radar" || enemy.name == "nest" || enemy.name == "repair") centr_enemy = enemy;
			start_attack = 0;
			// Cannon 0 fires one bullet every 30 qualifying steps.
			if(selected_cannon == 0)
			{
				bullet_rel = bullet_rel + 1;
				if(bullet_rel == 30)
				{
					bullet_rel = 0;
					GameObject new_bullet = Object.Instantiate(bullet2, shell_point.transform.position, Quaternion.LookRotation(centr_enemy.transform.position - shell_point.transform.position)) as GameObject;
					new_bullet.transform.localScale = transform.localScale * 1.5f;
					new_bullet.SendMessage("set_power", attack);
					new_bullet.SendMessage("set_host", gameObject);
					// The shot sound plays only when the robot is inside the camera box described
					// at cam_f_x.
					cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
					cam_f_z = my_camera.transform.position.z - transform.position.z;	
					if(cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40) Object.Instantiate(sound_shot, transform.position, Quaternion.Euler(0,0,0));
				}
			}
			// Cannons 1 to 3 fire a three-shot burst at counts 50, 54 and 58, then restart, giving
			// a 58-step cycle.
			if(selected_cannon == 1)
			{
				bullet_rel = bullet_rel + 1;
				if(bullet_rel == 50 || bullet_rel == 54 || bullet_rel == 58)
				{
					GameObject new_bullet = Object.Instantiate(bullet1, shell_point.transform.position, Quaternion.LookRotation(centr_enemy.transform.position - shell_point.transform.position)) as GameObject;
					new_bullet.transform.localScale = transform.localScale * 2.5f;
					new_bullet.SendMessage("set_power", attack);
					new_bullet.SendMessage("set_host", gameObject);
					if(bullet_rel == 58) bullet_rel = 0;
					cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
					cam_f_z = my_camera.transform.position.z - transform.position.z;	
					if(cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40) Object.Instantiate(sound_shot, transform.position, Quaternion.Euler(0,0,0));
				}
			}
			if(selected_cannon == 2)
			{
				bullet_rel = bullet_rel + 1;
				if(bullet_rel == 50 || bullet_rel == 54 || bullet_rel == 58)
				{
					GameObject new_bullet = Object.Instantiate(bullet2, shell_point.transform.position, Quaternion.LookRotation(centr_enemy.transform.position - shell_point.transform.position)) as GameObject;
					new_bullet.transform.localScale = transform.localScale * 2.5f;
					new_bullet.SendMessage("set_power", attack);
					new_bullet.SendMessage("set_host", gameObject);
					if(bullet_rel == 58) bullet_rel = 0;
					cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
					cam_f_z = my_camera.transform.position.z - transform.position.z;	
					if(cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40) Object.Instantiate(sound_shot, transform.position, Quaternion.Euler(0,0,0));
				}
			}
			if(selected_cannon == 3)
			{
				bullet_rel = bullet_rel + 1;
				if(bullet_rel == 50 || bullet_rel == 54 || bullet_rel == 58)
				{
					GameObject new_bullet = Object.Instantiate(bullet3, shell_point.transform.position, Quaternion.LookRotation(centr_enemy.transform.position - shell_point.transform.position)) as GameObject;
					new_bullet.transform.localScale = transform.localScale * 10;
					new_bullet.SendMessage("set_power", attack);
					new_bullet.SendMessage("set_host", gameObject);
					if(bullet_rel == 58) bullet_rel = 0;
					cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
					cam_f_z = my_camera.transform.position.z - transform.position.z;
					if(cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40) Object.Instantiate(sound_bullet3, transform.position, Quaternion.Euler(0,0,0));
				}
			}
			// Cannon 4 fires one rocket from each of three shell points at counts 50, 60 and 70,
			// on a 70-step cycle; rockets also receive the camera.
			if(selected_cannon == 4)
			{
				bullet_rel = bullet_rel + 1;
				if(bullet_rel == 50 || bullet_rel == 60 || bullet_rel == 70)
				{
					if(bullet_rel == 50)
					{
						GameObject new_bullet = Object.Instantiate(bullet4, shell_point1.transform.position, Quaternion.LookRotation(centr_enemy.transform.position - shell_point1.transform.position)) as GameObject;
						new_bullet.transform.localScale = transform.localScale * 3;
						new_bullet.SendMessage("set_power", attack);
						new_bullet.SendMessage("set_host", gameObject);
						new_bullet.SendMessage("set_camera", my_camera);
						cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
						cam_f_z = my_camera.transform.position.z - transform.position.z;
						if(cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40) Object.Instantiate(sound_rocket, transform.position, Quaternion.Euler(0,0,0));
					}
					if(bullet_rel == 60)
					{
						GameObject new_bullet = Object.Instantiate(bullet4, shell_point2.transform.position, Quaternion.LookRotation(centr_enemy.transform.position - shell_point2.transform.position)) as GameObject;
						new_bullet.transform.localScale = transform.localScale * 3;
						new_bullet.SendMessage("set_power", attack);
						new_bullet.SendMessage("set_host", gameObject);
						new_bullet.SendMessage("set_camera", my_camera);
						cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
						cam_f_z = my_camera.transform.position.z - transform.position.z;
						if(cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40) Object.Instantiate(sound_rocket, transform.position, Quaternion.Euler(0,0,0));
					}
					if(bullet_rel == 70)
					{
						GameObject new_bullet = Object.Instantiate(bullet4, shell_point3.transform.position, Quaternion.LookRotation(centr_enemy.transform.position - shell_point3.transform.position)) as GameObject;
						new_bullet.transform.localScale = transform.localScale * 3;
						new_bullet.SendMessage("set_power", attack);
						new_bullet.SendMessage("set_host", gameObject);
						new_bullet.SendMessage("set_camera", my_camera);
						cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
						cam_f_z = my_camera.transform.position.z - transform.position.z;
						if(cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40) Object.Instantiate(sound_rocket, transform.position, Quaternion.Euler(0,0,0));
					}
					if(bullet_rel == 70) bullet_rel = 0;
				}
			}
			// Cannon 5 fires one projectile every 40 qualifying steps.
			if(selected_cannon == 5)
			{
				bullet_rel = bullet_rel + 1;
				if(bullet_rel == 40)
				{
					GameObject new_bullet = Object.Instantiate(bullet5, shell_point.transform.position, Quaternion.LookRotation(centr_enemy.transform.position - shell_point.transform.position)) as GameObject;
					new_bullet.transform.localScale = transform.localScale * 7;
					new_bullet.SendMessage("set_power", attack);
					new_bullet.SendMessage("set_host", gameObject);
					new_bullet.SendMessage("set_camera", my_camera);
					bullet_rel = 0;
					cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
					cam_f_z = my_camera.transform.position.z - transform.position.z;
					if(cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40) Object.Instantiate(sound_bullet5, transform.position, Quaternion.Euler(0,0,0));
				}
			}
		}
		// During the first 49 steps the robot is held at height 2 before ground snapping takes
		// over.
		step = step + 1;
		if(step < 50)
		{
			Vector3 step_pos = transform.position;
			step_pos.y = 2;
			transform.position = step_pos;
		}
		// Speed that was cut by blocking or attacking recovers by 0.1 per step, up to max_speed; a
		// boost above it wears off by the same step.
		if(speed < max_speed) speed = speed + 0.1f;
		if(speed > max_speed + 0.1f) speed = speed - 0.1f;
		// Target search runs every 50 steps and only while there is no target.
		enemy_find_rel = enemy_find_rel + 1;
		if(enemy_find_rel == 50)
		{
			enemy_find_rel = 0;
			if(enemy == null)
			{
				animation.CrossFade("anim_stay");
				nearest_enemy_count = 0;
				i = 0;
				while(i < nearest_enemy.Length)
				{
					nearest_enemy[i] = null;
					i++;
				}
				all_enemy = GameObject.FindGameObjectsWithTag("unit");
				all_enemy = all_enemy.Concat(GameObject.FindGameObjectsWithTag("building")).ToArray();
				all_enemy = all_enemy.Concat(GameObject.FindGameObjectsWithTag("smeltery")).ToArray();
				// Resized to the candidate count, so it always has room for every index written
				// below.
				nearest_enemy = new GameObject[all_enemy.Length];
				if(mode == "defence") {
					i = 0;
					while(i < all_enemy.Length)
					{
						// nearest_enemy has a slot for every unit, building and smeltery found.
						if(Vector2.Distance(new Vector2(all_enemy[i].transform.position.x,all_enemy[i].transform.position.z), new Vector2(transform.position.x,transform.position.z)) < look_rad) {nearest_enemy[(int)nearest_enemy_count] = all_enemy[i]; nearest_enemy_count = nearest_enemy_count + 1;}
						i++;
					}
				}
				// Attack mode takes every unit, building and smeltery on the map as a candidate
				// regardless of distance.
				if(mode == "attack") { i = 0; while(i < all_enemy.Length) { nearest_enemy[(int)nearest_enemy_count] = all_enemy[i];  nearest_enemy_count = nearest_enemy_count + 1; i++;}}
				// pick = ceil(r × count) − 1; e.g. count 4 and r 0.6 give ceil(2.4) − 1 = 2. With
				// count 0, or r exactly 0, pick is −1, nothing matches, and the target stays null
				// until the next search.
				int pick = 0;
				pick = (int)(Mathf.Ceil(Random.value * nearest_enemy_count) - 1);
				i = 0;
				while(i < nearest_enemy_count)
				{
					if(i == pick) enemy = nearest_enemy[i];
					i++;
				}
			}
		}
		if(enemy != null)
		{
			// The yaw comes from the cannon-to-target offset; adding 180° turns it to face the
			// target, and the x of 270 keeps the mesh upright.
			target_angle = Mathf.Atan2(cannon_mesh.transform.position.x - enemy.transform.position.x,cannon_mesh.transform.position.z - enemy.transform.position.z);
			cannon_mesh.transform.rotation = Quaternion.Euler(270,target_angle * Mathf.Rad2Deg + 180,0);
		}
		else cannon_mesh.transform.localRotation = Quaternion.Lerp(cannon_mesh.transform.localRotation, Quaternion.Euler(-90,0,0), 0.1f);
		my_under_obj.transform.position = transform.position + new Vector3(0,0.2f,0);
		float ray_height = 2;
		dir = new Vector3(0,0,0);
		if(move == 1)
		{
			// The body turns toward (to_x, to_z), which holds either the detour point or the
			// destination.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(new Vector3(to_x,transform.position.y,to_z) - transform.position), turn);
			dist_from_gg = Vector3.Distance(transform.position,target_coord);
			if(hp < 100) idle = 0;
			if(rot_time <= 0)
			{
				// On arrival the walk ends; a forced move also drops the current target so a new
				// search can start.
				if(dist_from_gg < min_dist_from_coord)
				{
					move = 0;
					animation.CrossFade("anim_stay");
					if(force_point == 1)
					{
						force_point = 0;
						enemy = null;
					}
				}
				else
				{
					// Every third step a random horizontal probe runs. If it hits a spider or
					// another robot, that unit gets 1.5× speed and a delayed probe, while this
					// robot stops for 10 steps, letting one pass the other.
					both_rel = both_rel + 1;
					if(both_rel == 3)
					{
						both_rel = 0;
						both_ray1 = my_ray(transform.position + new Vector3(0,ray_height,0), new Vector3(-1 + Random.value * 2,0,-1 + Random.value * 2),ray_long);
						if(both_ray1.collider != null)
						{
							if(both_ray1.collider.gameObject.name == "spider")
							{
								both_s = both_ray1.collider.gameObject.GetComponent("spider_s") as spider_s;
								both_s.both_rel = -100;
								both_s.speed = both_s.max_speed * 1.5f;
								speed = 0;
								both_rel = -100;
								rot_time = 2;
							}
							if(both_ray1.collider.gameObject.name == "enemy")
							{
								both_enemy_s = both_ray1.collider.gameObject.GetComponent("enemy_s") as enemy_s;
								both_enemy_s.both_rel = -100;
								both_enemy_s.speed = both_enemy_s.max_speed * 1.5f;
								speed = 0;
								both_rel = -100;
								rot_time = 2;
							}
						}
					}
					animation.CrossFade("anim_walk");
					// Obstacle avoidance runs only when not attacking.
					if(start_attack == 0)
					{
						// If the forward ray is blocked, five more directions are probed. Each
						// unblocked one yields a point ray_long away, and Vector3.zero marks a
						// blocked direction.
						first_ray = my_ray(transform.position + new Vector3(0,ray_height,0), transform.forward,ray_long);
						if(first_ray.collider != null)
						{
							Vector3 free_point = Vector3.zero;
							Vector3 free_front_left = new Vector3(0,0,0);
							Vector3 free_front_right = new Vector3(0,0,0);
							Vector3 free_right = new Vector3(0,0,0);
							Vector3 free_left = new Vector3(0,0,0);
							Vector3 free_back = new Vector3(0,0,0);
							RaycastHit hit_front_left = my_ray(transform.position + new Vector3(0,ray_height,0), transform.forward - transform.right / 2 ,ray_long);
							RaycastHit hit_front_right = my_ray(transform.position + new Vector3(0,ray_height,0), transform.forward + transform.right / 2 ,ray_long);
							RaycastHit hit_right = my_ray(transform.position + new Vector3(0,ray_height,0), transform.right,ray_long);
							RaycastHit hit_left = my_ray(transform.position + new Vector3(0,ray_height,0), -transform.right,ray_long);
							RaycastHit hit_back = my_ray(transform.position + new Vector3(0,ray_height,0), -transform.forward, ray_long * 0.7f);
							if(hit_front_left.collider == null) free_front_left = transform.position + (transform.forward - transform.right / 2).normalized * ray_long;
							if(hit_front_right.collider == null) free_front_right = transform.position + (transform.forward + transform.right / 2).normalized * ray_long;
							if(hit_right.collider == null) free_right = transform.position + transform.right.normalized * ray_long;
							if(hit_left.collider == null) free_left = transform.position - transform.right.normalized * ray_long;
							if(hit_back.collider == null) free_back = transform.position - transform.forward.normalized * ray_long;
							// If both front diagonals are blocked, a free side is chosen (at
							// random if both are free, otherwise left wins when free). Otherwise a
							// free diagonal is chosen, at random if both are. If all four are
							// blocked, the robot backs off with speed 0.
							if(free_front_left == Vector3.zero && free_front_right == Vector3.zero) if(free_right != Vector3.zero && free_left != Vector3.zero) if(Random.value > 0.5f) free_point = free_right; else free_point = free_left; else { if(free_right != Vector3.zero) free_point = free_right; if(free_left != Vector3.zero) free_point = free_left;}
							else if(free_front_left != Vector3.zero && free_front_right != Vector3.zero) if(Random.value > 0.5f) free_point = free_front_left; else free_point = free_front_right; else { if(free_front_left != Vector3.zero) free_point = free_front_left; if(free_front_right != Vector3.zero) free_point = free_front_right;}
							if(free_front_left == Vector3.zero && free_front_right == Vector3.zero && free_right == Vector3.zero && free_left == Vector3.zero)
							{
								free_point = free_back;
								speed = 0;
							}
							to_free_x = free_point.x;
							to_free_z = free_point.z;
						}
					if(to_free_x == 0 && to_free_z == 0)
						{
							to_x = target_coord.x;
							to_z = target_coord.z;
						}
					else
						{
							// A detour is dropped once within 3 units of it, and steering returns
							// to target_coord.
							if(Vector2.Distance(new Vector2(transform.position.x,transform.position.z), new Vector2(to_free_x,to_free_z)) < 3) {to_free_x = 0; to_free_z = 0;}
							else
							{
								to_x = to_free_x;
								to_z = to_free_z;
							}
						}
						// Forward velocity is applied only on steps that reach this point;
						// otherwise dir stays zero and only falling applies.
						dir = transform.forward * speed;
					}
				}
			}
			else rot_time = rot_time - 0.2f;
		}
		if((enemy != null))
		{
			// The line-of-fire ray starts 3 above the robot and runs toward the target up to
			// shoot_dist2. The first collider hit decides the outcome.
			RaycastHit enemy_ray = my_ray(transform.position + new Vector3(0,3,0),(enemy.transform.position - transform.position).normalized,shoot_dist2);
			if(enemy_ray.collider != null)
			{
				if(enemy_ray.collider.gameObject.tag == "unit" || enemy_ray.collider.gameObject.tag == "building" || enemy_ray.collider.gameObject.tag == "smeltery")
				{
					// Any unit, building or smeltery in line brakes by a fifth per step, e.g. 20 →
					// 16 → 12.8. This outpaces the 0.1 recovery, so the robot slows to a halt.
					speed = speed - speed / 5;
					if(speed < 0) speed = 0;
					start_attack = 1;
					if(force_point == 0)
					{
						move = 0;
						animation.CrossFade("anim_stay");
					}
				}
				else
				{
					// If something else blocks the line, the robot walks to the target's position
					// unless it is under a player order.
					if(force_point == 0)
					{
						target_coord.x = enemy.transform.position.x;
						target_coord.z = enemy.transform.position.z;
						move = 1;
					}
				}
			}
		}
		if((enemy != null))
		{
			// Targets farther than look_rad are chased even under a player order, replacing
			// target_coord.
			if(Vector2.Distance(new Vector2(enemy.transform.position.x,enemy.transform.position.z), new Vector2(transform.position.x,transform.position.z)) > look_rad)
			{
				target_coord.x = enemy.transform.position.x;
				target_coord.z = enemy.transform.position.z;
				move = 1;
			}
		}
		// A ray from 3 above, 9 long, finds the ground. On a hit the robot is placed 0.76 above
		// it; without one the fall speed grows.
		grave_ray = my_ray(transform.position + new Vector3(0,3,0), new Vector3(0,-1,0), 9);
		if(grave_ray.collider == null) grave = grave + 0.1f;
		else
		{
			Vector3 ground_pos = transform.position;
			ground_pos.y = grave_ray.point.y + 0.76f;
			transform.position = ground_pos;
			grave = 0;
		}
		dir = dir - new Vector3(0,grave,0);
		// Velocity is overwritten every step, so only dir and the fall speed move the body.
		rigidbody.velocity = dir;
		if(hp <= 0)
		{
			Object.Destroy(my_under_obj);
			// Destroy takes effect at the end of the frame, so the effect code below can still
			// read transform.
			Object.Destroy(gameObject);
			cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
			cam_f_z = my_camera.transform.position.z - transform.position.z;
			if(cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40)
				{
					// Quake, explosion sound and effect appear only when the robot dies inside the
					// camera box.
					GameObject.Find("camera").SendMessage("set_quake", 5);
					Object.Instantiate(sound_exp, transform.position, Quaternion.Euler(0,0,0));
					Object.Instantiate(exp, transform.position + new Vector3(0,10,0), Quaternion.Euler(0,0,0));
				}
		}
	}
	
	public virtual void Update()
	{
		// A right-click on ground orders a move, except when click_on_enemy marks this click as
		// taken.
		if(click_on_enemy == 0)
		{
			if(Input.GetMouseButtonDown(1))
			{
				if(select == 1)
				{
					Ray ray = new Ray();
					RaycastHit hit = new RaycastHit();
					ray = my_camera.camera.ScreenPointToRay(Input.mousePosition);
					// The cursor ray is cast up to 10000 units; the hit point becomes the
					// destination.
					if(Physics.Raycast(ray.origin, ray.direction, out hit, 10000))	
					{
						target_coord = hit.point;
						force_point = 1;
						start_attack = 0;
						// With more than two units counted by cursor_s, the destination gets up to
						// ±10 of jitter in x and z so that units do not stack; target_coord takes
						// the jittered point too, since steering heads back to it every step.
						if(cursor_s.units_count > 2)
						{
							to_x = target_coord.x;
							to_z = target_coord.z;
							to_x = to_x - 10;
							to_x = to_x + Random.value * 20;
							to_z = to_z - 10;
							to_z = to_z + Random.value * 20;
							target_coord.x = to_x;
							target_coord.z = to_z;
						}
						else
						{
							to_x = target_coord.x;
							to_z = target_coord.z;
						}
						to_free_x = 0;
						to_free_z = 0;
						// The walk starts after a 10-step pause for turning; clearing to_free_x
						// and to_free_z drops any old detour.
						rot_time = 2;
						move = 1;
					}
				}
			}
		}
		click_on_enemy = 0;
	}

	public virtual void selected()
	{
		select = 1;
	}
	
	/// <summary>
	/// Deselection is skipped while was_click is non-zero.
	/// </summary>
	public virtual void unselected()
	{
		if(was_click == 0) select = 0;
	}

	public virtual void OnMouseDown()
	{
	}

	public virtual void reset_click()
	{
		was_click = 0;
	}

	public virtual void OnGUI()
	{
		GUI.depth = 1000;
		// The bar shows only for damaged, living robots on screen. ScaleAroundPivot shrinks its
		// width around the left edge, e.g. hp 50 of 200 draws a quarter width.
		if(show_second_scale == 1)
		{
			if(hp > 0 && hp < max_hp)
			{
				GUI.color = new Color(1,1,1,1);
				GUIUtility.ScaleAroundPivot(new Vector2(hp / max_hp,1),new Vector2(second_hp_scale_coord.x,second_hp_scale_coord.y));
				GUI.DrawTexture(new Rect(second_hp_scale_coord.x,second_hp_scale_coord.y,second_hp_scale_width,second_hp_scale_height),second_hp_image);
				// Resets the GUI matrix so later GUI drawing is not scaled.
				GUI.matrix = Matrix4x4.identity;
			}
		}
		// The minimap dot is 3 × 3 pixels at the position computed every 50 steps.
		if(allow_map == 1) GUI.DrawTexture(new Rect(me_on_minimap_x, me_on_minimap_y,3,3), on_map);
	}

	/// <summary>
	/// ((start_pos + dir) − start_pos).normalized reduces to dir.normalized. When nothing is hit
	/// within dist, the returned hit has a null collider, and callers test for that.
	/// </summary>
	public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
	{
		RaycastHit hit = new RaycastHit();
		Physics.Raycast(start_pos,((start_pos + dir) - start_pos).normalized, out hit, dist);
		return hit;
	}
	
	/// <summary>
	/// Same computation and result as my_ray.
	/// </summary>
	public virtual RaycastHit my_ray2(Vector3 start_pos, Vector3 dir, float dist)
	{
		RaycastHit hit = new RaycastHit();
		Physics.Raycast(start_pos,((start_pos + dir) - start_pos).normalized, out hit, dist);
		return hit;
	}
	
	public virtual void pause()
	{
		// Disabling the component stops Update, FixedUpdate and OnGUI; OnMouseOver also checks
		// enabled.
		enabled = false;
	}
	
	public virtual void play()
	{
		enabled = true;
	}

	/// <summary>
	/// A right-click on this robot makes every selected spider and worker target it. Spiders also
	/// lose force_point. Each gets click_on_enemy set, the flag that makes this class's Update skip
	/// the same click.
	/// </summary>
	public virtual void OnMouseOver()
	{
		if(enabled == true)
		{
			if(Input.GetMouseButtonDown(1))
			{
				all_units = GameObject.FindGameObjectsWithTag("unit");
				i = 0;
				while(i < all_units.Length)
				{
					if(all_units[i].name == "spider")
					{
						spider2_s = all_units[i].GetComponent("spider_s") as spider_s;
						if(spider2_s.select == 1)
						{
							spider2_s.enemy = gameObject;
							spider2_s.click_on_enemy = 1;
							spider2_s.force_point = 0;
						}
					}
					if(all_units[i].name == "worker")
					{
						worker2_s = all_units[i].GetComponent("worker_s") as worker_s;
						if(worker2_s.select == 1)
						{
							worker2_s.enemy = gameObject;
							worker2_s.click_on_enemy = 1;
						}
					}
					i++;
				}
			}
		}
	}

	public virtual void on_minimap()
	{
		allow_map = 1;
	}
}
