/*
 * Runs a radar building. Start plays a construction sound, places a base object beneath it, counts
 * electro buildings and fixes its minimap icon. It also destroys every fog-tagged object and sends
 * on_minimap to each enemy and enemy building. FixedUpdate then positions a floating health bar,
 * heals from the electro count and removes the building once hp reaches zero. OnGUI draws the bar
 * and the icon from the fields that Start and FixedUpdate leave.
 */
using UnityEngine;

[System.Serializable]
public class radar_s : MonoBehaviour {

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
	/// Counted from buildings named electro in Start, then changed by up_electro and down_electro.
	/// The heal clamps it to 0..5, so a negative count heals nothing.
	/// </summary>
	public float electro_count = 0;	
	GameObject[] all_buildings;
	GameObject[] all_smeltery;
	int i;
	
	
	float me_on_minimap_x;
	float me_on_minimap_y;
	float terr_size;
	
	
	GameObject[] all_fog;
	

	GameObject[] all_enemy_buildings;
	GameObject[] all_enemy;

	public GameObject sound_constr;
	public GameObject exp;
	float cam_f_x;
	float cam_f_z;
	public GameObject sound_exp;
	
	// Use this for initialization
	void Start () {
		Instantiate(sound_constr, transform.position, Quaternion.Euler(0,0,0) );
		
		terr_size = Terrain.activeTerrain.terrainData.size.x;
		
		gameObject.name = "radar";
		
		second_hp_scale_width = Screen.width * 0.15f;
		second_hp_scale_height = second_hp_scale_width * 0.03f;		
		
		my_under_obj = Instantiate(under_obj, transform.position - new Vector3(0, 1.6f, 0), Quaternion.Euler(0,0,0)) as GameObject;
		
		minimap_s = GameObject.Find("gui_drawer").GetComponent("minimap_s") as minimap_s;		
		my_camera = GameObject.Find("camera");
		
		all_buildings = GameObject.FindGameObjectsWithTag("building");
		for(i=0;i<all_buildings.Length;i++)
			{
				if(all_buildings[i].name == "electro")
					electro_count+=1;
			}
		
		
		// Computed only once, so the icon stays at the placement point. z is flipped against
		// terr_size because minimap y grows downward while world z grows away.
		me_on_minimap_x = minimap_s.map_x + ( minimap_s.map_width * transform.position.x * terr_size * 0.000000242f );
		me_on_minimap_y = minimap_s.map_y +  ( minimap_s.map_height * (terr_size - transform.position.z) * terr_size * 0.00000024f);
		
		
		//destroy all fog//
		
		all_fog = GameObject.FindGameObjectsWithTag("fog");
		for(i=0;i<all_fog.Length;i++)
			Destroy(all_fog[i]);
		
		all_enemy_buildings = GameObject.FindGameObjectsWithTag("enemy_building");
		for(i=0;i<all_enemy_buildings.Length;i++)
			all_enemy_buildings[i].SendMessage("on_minimap");		

		
		all_enemy = GameObject.FindGameObjectsWithTag("enemy");
		for(i=0;i<all_enemy.Length;i++)
			all_enemy[i].SendMessage("on_minimap");		
	
		
	}
	
	void FixedUpdate () {
	
	//second_hp_scale////////////
		second_hp_scale_coord = Vector3.zero;
		// The viewport is re-read only when the counter passes 30, that is on every 31st step. On
		// other steps the coordinate stays zero and the block below recomputes it if the bar is
		// shown.
		second_hp_rel+=1;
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
			// Converts the point to GUI pixels: x is centered on the building, and y is flipped
			// because GUI rows count from the top, then raised 50 pixels. With a 1000x600 screen,
			// a 150-pixel bar and viewport (0.5, 0.5), this gives x = 425 and y = 250.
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
		
			// Effects play only if the camera is under 200 units away sideways and its z offset
			// lies between -260 and 40. Otherwise the building is removed silently.
			if(!(cam_f_x >= 200 || cam_f_z <= -260 || cam_f_z >= 40) )
				{
					Instantiate(exp, transform.position + new Vector3(0, 10, 0), Quaternion.Euler(0,0,0) );
					Instantiate(sound_exp, transform.position, Quaternion.Euler(0,0,0) );
						GameObject.Find("camera").SendMessage("set_quake",10);
				}
		
		
		
		Destroy(my_under_obj);
		Destroy(gameObject);
		
	}

	
	
	//////////ELECTRO,PLASMA
	if(hp< max_hp)
	{
	// Heal per step is the clamped electro count over 20. Three electro buildings add 0.15 hp each
	// FixedUpdate, and five or more add 0.25.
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
		// Scaling x by hp/max_hp around the left edge shrinks the bar toward the left, so at 250
		// of 1000 hp it draws 37.5 pixels wide. Resetting the matrix keeps the minimap icon
		// unscaled.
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
