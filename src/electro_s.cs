/*
 * Runs a power building. On creation it plays a construction sound, places a ground object beneath
 * itself, and sends up_electro to every object tagged building or smeltery so they can count it.
 * Each physics step it updates where a floating health bar should appear on screen and regenerates
 * hp according to electro_count. When hp reaches zero it plays effects near the camera, removes
 * itself and its ground object, and sends down_electro to the same tags. OnGUI draws the bar and a
 * minimap marker whose position is fixed once in Start; damage lowers hp, and pause and play stop
 * or resume the script.
 */
using UnityEngine;

public class electro_s : MonoBehaviour {

public Texture2D second_hp_image;
public Vector3 second_hp_scale_coord;
public float second_hp_scale_width;
public float second_hp_scale_height;
private int second_hp_rel;
private int show_second_scale;
private GameObject my_camera;

public float hp = 1000;
private float max_hp = 1000;

public GameObject under_obj;
private GameObject my_under_obj;
public float under_obj_size;
private float curr_under_obj_scale;

private minimap_s minimap_s;
public Texture2D on_map;

public float electro_count;

private GameObject[] all_buildings;
private GameObject[] all_smeltery;
private int i;

private float me_on_minimap_x;
private float me_on_minimap_y;
private float terr_size;

public GameObject sound_constr;
public GameObject exp;
private float cam_f_x;
private float cam_f_z;
public GameObject sound_exp;

void Start (){
	
	Instantiate( sound_constr, transform.position, Quaternion.Euler( 0, 0, 0 ) );
	
	gameObject.name = "electro";
   terr_size = Terrain.activeTerrain.terrainData.size.x;
	second_hp_scale_width = Screen.width * 0.15f;
	second_hp_scale_height = second_hp_scale_width * 0.03f;
	my_under_obj = (GameObject)Instantiate( under_obj, transform.position - new Vector3( 0, 1.6f, 0 ), Quaternion.Euler( 0, 0, 0 ) );
	minimap_s = GameObject.Find( "gui_drawer" ).GetComponent( "minimap_s" ) as minimap_s;
	my_camera = GameObject.Find( "camera" );
	
	all_smeltery = GameObject.FindGameObjectsWithTag( "smeltery" );
	all_buildings = GameObject.FindGameObjectsWithTag( "building" );

	for( i = 0; i < all_buildings.Length; i++ )
		all_buildings[i].SendMessage( "up_electro" );

	for( i = 0; i < all_smeltery.Length; i++ )
		all_smeltery[i].SendMessage( "up_electro" );
		
   me_on_minimap_x = minimap_s.map_x + minimap_s.map_width * transform.position.x * terr_size * 0.000000242f;
	me_on_minimap_y = minimap_s.map_y + minimap_s.map_height * ( terr_size - transform.position.z ) * terr_size * 0.00000024f;
	
}

 void FixedUpdate (){

	second_hp_scale_coord = Vector3.zero;
	// The viewport visibility test runs on one step in 31: the counter climbs to 31 and resets to
	// 0, and show_second_scale keeps its last value on the steps in between.
	second_hp_rel += 1;
	if( second_hp_rel > 30 )
	{
		second_hp_rel = 0;	
		second_hp_scale_coord = my_camera.camera.WorldToViewportPoint( transform.position );
		
		if( second_hp_scale_coord.x > 0 && second_hp_scale_coord.x < 1 && second_hp_scale_coord.y > 0 && second_hp_scale_coord.y < 1 )
			show_second_scale = 1;
		else
			show_second_scale = 0;
	}
	
	if( show_second_scale == 1 )
	{
		// A zero vector means this step skipped the test and the coordinate was cleared at the
		// top, so it is recomputed here; on a test step the fresh value is reused.
		if( second_hp_scale_coord == Vector3.zero )
			second_hp_scale_coord = my_camera.camera.WorldToViewportPoint( transform.position );
		// Converts viewport units to GUI pixels: x is centred on the bar, y is flipped because the
		// GUI origin is top-left, then the bar is raised 50 pixels. At viewport (0.5, 0.5) on
		// 1920x1080 the bar is 288 wide, so x = 960 - 144 = 816 and y = 1080 - 540 - 50 = 490.
		second_hp_scale_coord.x *= Screen.width;
		second_hp_scale_coord.x -= second_hp_scale_width / 2;
		second_hp_scale_coord.y *= Screen.height;
		second_hp_scale_coord.y = Screen.height - second_hp_scale_coord.y;
		second_hp_scale_coord.y -= 50;
	}
	
	// Destroy takes effect at the end of the frame, so the rest of this step still runs, and the
	// "down_electro" broadcast below still goes out from this object; disabling it keeps further
	// physics steps of the same frame from broadcasting again.
	if( hp <= 0 )
	{
		// Effects and camera shake play only when the building is within 200 units of the camera
		// in x and its z lies between the camera's z minus 40 and plus 260; removal happens either
		// way.
		cam_f_x = Mathf.Abs( my_camera.transform.position.x - transform.position.x );
		cam_f_z = my_camera.transform.position.z - transform.position.z;
		
		if( cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40 )
		{
			Instantiate( exp, transform.position + new Vector3( 0, 10, 0 ), Quaternion.Euler( 0, 0, 0 ) );
			Instantiate( sound_exp, transform.position, Quaternion.Euler( 0, 0, 0 ) );
			GameObject.Find( "camera" ).SendMessage( "set_quake", 10 );
		}
		Destroy( my_under_obj );
		Destroy( gameObject );
		enabled = false;
		all_smeltery = GameObject.FindGameObjectsWithTag( "smeltery" );
		all_buildings = GameObject.FindGameObjectsWithTag( "building" );
		for( i = 0; i < all_buildings.Length; i++ )
			all_buildings[i].SendMessage( "down_electro" );

		for( i = 0; i < all_smeltery.Length; i++ )
			all_smeltery[i].SendMessage( "down_electro" );
	}

	if( hp < max_hp )
	{
		// Healing per step is electro_count clamped to 0..5 and divided by 20, so with 3 power
		// sources hp rises by 0.15 per step, capped at max_hp.
		float heal_electro = electro_count;
		if( heal_electro < 0 )
			heal_electro = 0;
		if( heal_electro > 5 )
			heal_electro = 5;
		hp += heal_electro / 20;
		if( hp > max_hp )
			hp = max_hp;
	}
}

void OnGUI(){

	if( show_second_scale == 1 && hp > 0 && hp < max_hp )
	{
		// The bar scales only horizontally around its left edge, so at 250 of 1000 hp it is a
		// quarter as wide. Resetting the matrix afterwards keeps the minimap marker unscaled.
		GUIUtility.ScaleAroundPivot( new Vector2( ( hp / max_hp ), 1.0f ), new Vector2( second_hp_scale_coord.x, second_hp_scale_coord.y ) );
		GUI.DrawTexture( new Rect( second_hp_scale_coord.x, second_hp_scale_coord.y, second_hp_scale_width, second_hp_scale_height ), second_hp_image );
		GUI.matrix = Matrix4x4.identity;
	}

    GUI.DrawTexture( new Rect( me_on_minimap_x, me_on_minimap_y, 7, 7 ), on_map );	

}

void damage( float value )
{
	hp = hp - value;
}

void up_electro()
{
	electro_count += 1;
}

void down_electro()
{
	electro_count -= 1;
}

void pause()
{
	enabled = false;
}

void play()
{
	enabled = true;
}
}
