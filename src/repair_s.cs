/*
 * Runs a repair building that takes in one damaged spider or worker at a time and later spawns a
 * new copy of it. While idle, it scans nearby units every 40 steps and charges a third of the
 * chosen unit's cost. It copies the data it needs into its own fields and destroys the unit. After
 * 100 steps it spawns a fresh instance near itself from those fields. It also keeps the same
 * health bar, electro-based healing, death effects and minimap icon as the other buildings, with
 * OnGUI drawing from the fields FixedUpdate sets.
 */
using UnityEngine;

[System.Serializable]
public class repair_s : MonoBehaviour {

	public Texture2D second_hp_image;
	public Vector3 second_hp_scale_coord = Vector3.zero;
	public float second_hp_scale_width = 0;
	public float second_hp_scale_height = 0;
	private int second_hp_rel = 0;
	private int show_second_scale = 0;
	private GameObject my_camera;
	
	private float hp = 1000;
	private float max_hp = 1000;
	
	public GameObject under_obj;
	private GameObject my_under_obj;
	public float under_obj_size;
	private float curr_under_obj_scale;
	
	minimap_s minimap_s;
	public Texture2D on_map;
	
	/// <summary>
	/// Loadout and stats copied from a taken-in spider, held until it is rebuilt.
	/// </summary>
	int leg1 = 0;
	int leg2 = 0;
	int leg3 = 0;
	int leg4 = 0;
	int leg5 = 0;
	int leg6 = 0;
	int cannon = 0;
	int body = 0;
	float curr_exp = 0;
	float need_exp = 0;
	int robot_hp = 0;
	float attack = 0;
	
	/// <summary>
	/// 1 while idle and scanning, 0 while a unit is inside. It starts at 0, so the first 100 steps
	/// are a wait that spawns nothing, because spider_or_worker is still empty.
	/// </summary>
	public int free = 0;
	int rel = 0;
	
	GameObject[] all_units;
	int i;
	
	spider_s spider_s;
	int time = 0;
	
	public GameObject spider;
	
	base_vars_s base_vars_s;
	
	public float electro_count = 0;	
	GameObject[] all_buildings;
	GameObject[] all_smeltery;
	
	/// <summary>
	/// Resource load of a taken-in worker, handed to the rebuilt one.
	/// </summary>
	float fill = 0;
		
	worker_s worker_s;
	
	string spider_or_worker = "";
	
	public GameObject worker;
	
	float me_on_minimap_x;
	float me_on_minimap_y;
	float terr_size;

	public GameObject sound_constr;
	public GameObject exp;
	float cam_f_x;
	float cam_f_z;
	public GameObject sound_exp;
	
	float level;
	
	// Use this for initialization
	void Start () {
		Instantiate(sound_constr, transform.position, Quaternion.Euler(0,0,0) );
		
		
		
		gameObject.name = "repair";
		
		terr_size = Terrain.activeTerrain.terrainData.size.x;
		second_hp_scale_width = Screen.width * 0.15f;
		second_hp_scale_height = second_hp_scale_width * 0.03f;		
		
		my_under_obj = Instantiate(under_obj, transform.position - new Vector3(0, 1.6f, 0), Quaternion.Euler(0,0,0)) as GameObject;
		
		minimap_s = GameObject.Find("gui_drawer").GetComponent("minimap_s") as minimap_s;		
		my_camera = GameObject.Find("camera");
		
		base_vars_s = GameObject.Find("base_vars").GetComponent("base_vars_s") as base_vars_s;
		

		all_buildings = GameObject.FindGameObjectsWithTag("building");
		for(i=0;i<all_buildings.Length;i++)
			{
				if(all_buildings[i].name == "electro")
					electro_count+=1;
			}
		

		
		me_on_minimap_x = minimap_s.map_x + ( minimap_s.map_width * transform.position.x * terr_size * 0.000000242f );
		me_on_minimap_y = minimap_s.map_y +  ( minimap_s.map_height * (terr_size - transform.position.z) * terr_size * 0.00000024f);
		
		
	}
	
	void FixedUpdate () {
	
	//second_hp_scale////////////
		second_hp_scale_coord = Vector3.zero;
		second_hp_rel+=1;
		if( second_hp_rel > 30)
		{
			second_hp_rel = 0;
			// Every 31st step the viewport position decides whether the bar shows; points on or
			// outside the 0..1 range hide it.
			second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
			
			
			if( second_hp_scale_coord.x <= 0 || second_hp_scale_coord.x >= 1 || second_hp_scale_coord.y <=0 || second_hp_scale_coord.y >= 1)
				show_second_scale = 0; else show_second_scale = 1;
		}
		
		if(show_second_scale == 1)
		{
		
			if( second_hp_scale_coord == Vector3.zero)
					second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
			second_hp_scale_coord.x = second_hp_scale_coord.x * Screen.width;
			second_hp_scale_coord.x = second_hp_scale_coord.x - second_hp_scale_width/2;
			
			second_hp_scale_coord.y = second_hp_scale_coord.y * Screen.height;
			second_hp_scale_coord.y = Screen.height - second_hp_scale_coord.y;
			second_hp_scale_coord.y = second_hp_scale_coord.y - 50;
			
		}
		
		
	

	if(hp <= 0)
	{
		
		cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
		cam_f_z = my_camera.transform.position.z - transform.position.z;
		
			// Explosion, sound and camera shake happen only when the camera is under 200 units
			// away sideways and between -260 and 40 on z.
			if(!(cam_f_x >= 200 || cam_f_z <= -260 || cam_f_z >= 40) )
				{
					Instantiate(exp, transform.position + new Vector3(0, 10, 0), Quaternion.Euler(0,0,0) );
					Instantiate(sound_exp, transform.position, Quaternion.Euler(0,0,0) );
						GameObject.Find("camera").SendMessage("set_quake",10);
				}
		
		Destroy(my_under_obj);
		Destroy(gameObject);	
	}

	if(free == 1)
	{
	
	rel+=1;

	// Units are searched only on every 40th idle step. Only those within 30 units on the ground
	// plane qualify (x and z, height ignored).
	if(rel == 40)
		{
	
				rel = 0;
				all_units = GameObject.FindGameObjectsWithTag("unit");
				for(i=0;i<all_units.Length;i++)
					{
						if(Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(all_units[i].transform.position.x, all_units[i].transform.position.z)) < 30)
						{
						
							if(all_units[i].name == "spider")
							{
								spider_s = (all_units[i].GetComponent("spider_s") as spider_s);
								// A spider is taken only if it is damaged and the player can pay a
								// third of its cost. A cost of 300 needs at least 100 money and
								// charges 100, and Mathf.Ceil rounds any fraction up.
								if( !(spider_s.hp >= spider_s.max_hp ||base_vars_s.money < spider_s.cost/3))
								{
								free = 0;
																
								spider_or_worker = "spider";
								
								base_vars_s.money -= Mathf.Ceil(spider_s.cost/3);
								
								
								leg1 = spider_s.selected_leg1;
								leg2 = spider_s.selected_leg2;
								leg3 = spider_s.selected_leg3;
								leg4 = spider_s.selected_leg4;
								
								leg5 = spider_s.selected_leg5;
								leg6 = spider_s.selected_leg6;
								
								body = spider_s.selected_body;
								cannon = spider_s.selected_cannon;
								robot_hp = (int)spider_s.max_hp;
								curr_exp = spider_s.curr_exp;
								need_exp = spider_s.need_exp;
								
								attack = spider_s.attack;
								
								level = spider_s.level;
								
								// The unit and its base object are destroyed; its data lives on in
								// this component's fields.
								Destroy(all_units[i]);
								Destroy(spider_s.my_under_obj);
								
								// Setting i to the length ends the loop after one unit is taken.
								// The length check below keeps the worker test from indexing past
								// the array in that case.
								i = all_units.Length;
								}								
																
							}
							
							
							
							if(i < all_units.Length && all_units[i].name == "worker")
							{
								worker_s = (all_units[i].GetComponent("worker_s") as worker_s);
								if( !(worker_s.hp >= worker_s.max_hp || base_vars_s.money < worker_s.cost/3))
								{
								spider_or_worker = "worker";
								free = 0;
								
								
								base_vars_s.money -= Mathf.Ceil(worker_s.cost/3);
								
								
								
								fill = worker_s.curr_res;								
								
								Destroy(all_units[i]);
								Destroy(worker_s.my_under_obj);
								
								i = all_units.Length;
								}								
																
							}
							
						}						
					}
				
		}
	}

	
	if(free == 0)
	{
		time+=1;

		
		// After 100 busy steps the unit comes back and the building turns idle again.
		if(time == 100)
		{
			free = 1;
			time = 0;
			
			
			if(spider_or_worker == "spider")
			{
				Vector3 spawn_coord = new Vector3(0, 0, 0);
				float spawn_angle = Random.value*360;
				spawn_coord = transform.position;
				// The new unit appears on a circle of radius 30 around the building, at an angle
				// from Random.value*360 passed to Cos and Sin.
				spawn_coord.x = spawn_coord.x + Mathf.Cos(spawn_angle)*30;
				spawn_coord.z = spawn_coord.z + Mathf.Sin(spawn_angle)*30;
				
			spider_s = (Instantiate(spider, spawn_coord, Quaternion.Euler(0,0,0)) as GameObject).GetComponent("spider_s") as spider_s;
			
			// Besides the live fields, the new spider gets after_repair set to 1 and a repair_
			// copy of its attack, experience, hp and level.
			spider_s.after_repair = 1;
			
			spider_s.selected_leg1 = leg1;
			spider_s.selected_leg2 = leg2;
			spider_s.selected_leg3 = leg3;
			spider_s.selected_leg4 = leg4;
			
			spider_s.selected_leg5 = leg5;
			spider_s.selected_leg6 = leg6;
			
			spider_s.selected_body = body;
			spider_s.selected_cannon = cannon;
			spider_s.curr_exp = curr_exp;
			spider_s.need_exp = need_exp;
			// max_hp comes from robot_hp, which was cast to an int when the spider was taken.
			spider_s.max_hp = robot_hp;

			spider_s.attack = attack;
			
			spider_s.level = level;
			
			
			
			
			
			
			spider_s.repair_attack = attack;
			spider_s.repair_curr_exp = curr_exp;
			spider_s.repair_hp = robot_hp;
			spider_s.repair_need_exp = need_exp;
			spider_s.repair_level = level;
			}
			
			
			if(spider_or_worker == "worker")
			{
				Vector3 spawn_coord = new Vector3(0, 0, 0);
				float spawn_angle = Random.value*360;
				spawn_coord = transform.position;
				spawn_coord.x = spawn_coord.x + Mathf.Cos(spawn_angle)*30;
				spawn_coord.z = spawn_coord.z + Mathf.Sin(spawn_angle)*30;
				
			worker_s = (Instantiate(worker, spawn_coord, Quaternion.Euler(0,0,0)) as GameObject).GetComponent("worker_s") as worker_s;
			
			// Only the resource load is carried over; every other worker field starts from the
			// prefab.
			worker_s.curr_res = fill;
			
			}
		}
	}
		
	//////////ELECTRO,PLASMA
	if(hp< max_hp)
	{
	// Same heal as the other buildings: the clamped electro count over 20 per step, at most 0.25
	// hp.
	float heal_electro = electro_count;
	if(heal_electro < 0)
		heal_electro = 0;
	
	if(heal_electro > 5)
		heal_electro = 5;
	
		hp+=heal_electro/20;
		if(hp> max_hp)
			hp = max_hp;
	}	
	
	
	}
	
	void OnGUI()
	{
		if(show_second_scale == 1 && hp > 0 && hp < max_hp)
		{
		// Scales the bar by the hp fraction around its left edge, then resets the matrix so the
		// minimap icon draws at full size.
		GUIUtility.ScaleAroundPivot( new Vector2(hp/max_hp, 1), new Vector2(second_hp_scale_coord.x, second_hp_scale_coord.y) );
		GUI.DrawTexture( new Rect(second_hp_scale_coord.x, second_hp_scale_coord.y, second_hp_scale_width, second_hp_scale_height), second_hp_image);
		GUI.matrix = Matrix4x4.identity;
		}
		
		GUI.DrawTexture(new Rect(me_on_minimap_x, me_on_minimap_y, 7, 7), on_map);
		
	}
	
	
	
	
	public void damage(float value)
	{
		hp-=value;
	}
	
	public void up_electro()
	{
		electro_count+=1;	
	}
	public void down_electro()
	{
		electro_count +=-1;
	}
	
	public void pause()
	{
		this.enabled = false;
	}
	public void play()
	{
		this.enabled = true;
	}
	
	
}
