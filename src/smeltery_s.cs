/*
 * Runs a smeltery building with 500 hp and no base object beneath it. A right-click on it sends
 * every selected worker that carries resources and is not unloading to this smeltery, handing each
 * a reference to this component. FixedUpdate keeps the same floating health bar, electro-based
 * healing and near-camera death effects as the other buildings. OnGUI draws the bar and a minimap
 * icon whose position is fixed in Start.
 */
using UnityEngine;

[System.Serializable]

public class smeltery_s : MonoBehaviour {
	
	
	public GameObject worker_point;
public int place_free = 1;
	
	GameObject[] all_units;
	worker_s worker_s;
	int i; 
	
	/// <summary>
	/// Public, unlike max_hp. damage lowers it, and FixedUpdate destroys the building once it is at
	/// or below 0.
	/// </summary>
	public float hp = 500;
	private float max_hp = 500;
	
	public Texture2D second_hp_image;
	public Vector3 second_hp_scale_coord = Vector3.zero;
	public float second_hp_scale_width = 0;
	public float second_hp_scale_height = 0;
	private int second_hp_rel = 0;
	private int show_second_scale = 0;
	private GameObject my_camera;
	

	
	public float electro_count = 0;	
	GameObject[] all_buildings;
	GameObject[] all_smeltery;
	
	

	public Texture2D on_map;
	
	int minimap_update = 0;
	
	float me_on_minimap_x;
	float me_on_minimap_y;
	float terr_size;
	
	minimap_s minimap_s;
	
	public GameObject sound_constr;
	public GameObject exp;
	float cam_f_x;
	float cam_f_z;
	public GameObject sound_exp;
	
	// Use this for initialization
	void Start () {
		Instantiate(sound_constr, transform.position, Quaternion.Euler(0,0,0) );
		
		gameObject.name = "smeltery";
		
		terr_size = Terrain.activeTerrain.terrainData.size.x;
		
		minimap_s = GameObject.Find("gui_drawer").GetComponent("minimap_s") as minimap_s;
		
		place_free = 1;
		
		second_hp_scale_width = Screen.width * 0.15f;
		second_hp_scale_height = second_hp_scale_width * 0.03f;		
		
		my_camera = GameObject.Find("camera");
		
		all_buildings = GameObject.FindGameObjectsWithTag("building");
		for(i=0;i<all_buildings.Length;i++)
			{
				if(all_buildings[i].name == "electro")
					electro_count+=1;
			}
		
		
		
		
		
		// Icon position is set once from the placement point, with z flipped against terr_size to
		// match the minimap's downward y.
		me_on_minimap_x = minimap_s.map_x + ( minimap_s.map_width * transform.position.x * terr_size * 0.000000242f );
		me_on_minimap_y = minimap_s.map_y +  ( minimap_s.map_height * (terr_size - transform.position.z) * terr_size * 0.00000024f);
		
	}
	
	void FixedUpdate () {
	
	//second_hp_scale////////////
		second_hp_scale_coord = Vector3.zero;
		second_hp_rel+=1;
		// Every 31st step the viewport position decides whether the bar shows. Between checks, the
		// zero coordinate makes the block below recompute it.
		if( second_hp_rel > 30)
		{
			second_hp_rel = 0;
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
			// Flipped because viewport y counts from the bottom and GUI y from the top, then moved
			// 50 pixels up. At viewport y 0.25 on a 600-pixel screen, y = 600 - 150 - 50 = 400.
			second_hp_scale_coord.y = Screen.height - second_hp_scale_coord.y;
			second_hp_scale_coord.y = second_hp_scale_coord.y - 50;
			
		}
		
		
	
	
	
	if(hp <= 0)
	{
		
		cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
		cam_f_z = my_camera.transform.position.z - transform.position.z;
		
			if(!(cam_f_x >= 200 || cam_f_z <= -260 || cam_f_z >= 40) )
				{
					Instantiate(exp, transform.position + new Vector3(0, 10, 0), Quaternion.Euler(0,0,0) );
					Instantiate(sound_exp, transform.position, Quaternion.Euler(0,0,0) );
						GameObject.Find("camera").SendMessage("set_quake",10);
				}
		
		
		
		
		Destroy(gameObject);
	}
	
	

	//ELECTRO,PLASMA///////	
	if(hp < max_hp)
	{
	// Clamped to 0..5 electro buildings and divided by 20. With a 500 hp maximum, a smeltery at
	// 400 hp needs 400 steps to refill at the full 0.25 rate.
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
	
	void OnMouseOver()
	{
		bool raz;
		raz = true;
		// enabled is compared with true, so a paused smeltery ignores right-clicks; button 1 is
		// the right mouse button.
		if(enabled == raz && Input.GetMouseButtonDown(1))
		{
			
			all_units = GameObject.FindGameObjectsWithTag("unit");
			for(i=0;i<all_units.Length;i++)
			{
				if(all_units[i].name == "worker")
				{
					worker_s = (all_units[i].GetComponent("worker_s") as worker_s);
					// Workers that are not selected, are mid-unload or are empty are left as they
					// are.
					if(worker_s.select == 1 && worker_s.in_unload == 0 && worker_s.curr_res > 0)
					{
						// Drilling is stopped and the mine cleared before the worker is pointed at
						// the smeltery's x and z, keeping the worker's own target y.
						worker_s.start_drill = 0;
						worker_s.mine = null;
						worker_s.target_coord.x = transform.position.x;
						worker_s.target_coord.z = transform.position.z;
						
						worker_s.move = 1;
						worker_s.rot_time = 2;
						
						worker_s.go_to_smeltery = 1;
						worker_s.click_on_enemy = 1;
						// The worker keeps a reference to this smeltery's component.
						worker_s.smeltery_s = gameObject.GetComponent("smeltery_s") as smeltery_s;
					}
				}
			}
		}
		
		
		
	}
	
	

	void OnGUI()
	{
		if(show_second_scale == 1 && hp > 0 && hp < max_hp)
		{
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
