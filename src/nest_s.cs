/*
 * Runs a unit-producing building. It counts existing power buildings at start, then tracks power
 * through up_electro and down_electro, and that count sets how fast hp regenerates. A click that
 * does not land on an open plant or part panel selects the building, deselects units, and replaces
 * any existing button objects with a new one that receives this object through get_host.
 * Production runs while start_process is set from outside, as worker_buy_s does; after about 1000
 * physics steps a worker appears beside the nest. A ring under the building grows while it is
 * selected and shrinks when it is not, and a health bar and minimap marker are drawn as for power
 * buildings.
 */
using UnityEngine;

public class nest_s : MonoBehaviour {

public Texture2D second_hp_image;
public Vector3 second_hp_scale_coord;
public float second_hp_scale_width;
public float second_hp_scale_height;
private int second_hp_rel;
private int show_second_scale;
private GameObject my_camera;

private float hp = 600;
private float max_hp = 600;

public GameObject under_obj;
private GameObject my_under_obj;
public float under_obj_size;
private float curr_under_obj_scale;

private minimap_s minimap_s;
public Texture2D on_map;

private GameObject[] all_units;
private int i;
private GameObject[] all_gui;
private GameObject[] all_parts;

public int select;
private int was_click;
public GameObject button;

public float process;
public int start_process;

public float electro_count;

private GameObject[] all_buildings;
private GameObject[] all_smeltery;
	
public GameObject worker;

private float me_on_minimap_x;
private float me_on_minimap_y;
private float terr_size;

public GameObject sound_unit;
public GameObject sound_constr;
public GameObject sound_select;
public GameObject exp;
private float cam_f_x;
private float cam_f_z;
public GameObject sound_exp;

private int allow_gui;
private gui_plant_back_s gui_s;
private plant_part_leg0_s part_s;

void Start (){
	
	Instantiate( sound_constr, transform.position, Quaternion.Euler( 0, 0, 0 ) );
	
	gameObject.name = "nest";
	second_hp_scale_width = Screen.width * 0.15f;
	second_hp_scale_height = second_hp_scale_width * 0.03f;
	terr_size = Terrain.activeTerrain.terrainData.size.x;
	my_under_obj = (GameObject)Instantiate( under_obj, transform.position - new Vector3( 0, 1.6f, 0 ), Quaternion.Euler( 0, 0, 0 ) );
	minimap_s = GameObject.Find( "gui_drawer" ).GetComponent( "minimap_s" ) as minimap_s;
	my_camera = GameObject.Find( "camera" );

	all_buildings = GameObject.FindGameObjectsWithTag( "building" );
	// Only objects named electro are counted, the name electro_s gives itself; power buildings
	// built later are counted through up_electro.
	for( i = 0; i < all_buildings.Length; i++ )
		if( all_buildings[i].name == "electro" ) electro_count += 1;
		
   me_on_minimap_x = minimap_s.map_x + minimap_s.map_width * transform.position.x * terr_size * 0.000000242f;
	me_on_minimap_y = minimap_s.map_y + minimap_s.map_height * ( terr_size - transform.position.z ) * terr_size * 0.00000024f;
}

 void FixedUpdate (){
	
	second_hp_scale_coord = Vector3.zero;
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
		if( second_hp_scale_coord == Vector3.zero )
			second_hp_scale_coord = my_camera.camera.WorldToViewportPoint( transform.position );
		second_hp_scale_coord.x *= Screen.width;
		second_hp_scale_coord.x -= second_hp_scale_width / 2;
		second_hp_scale_coord.y *= Screen.height;
		second_hp_scale_coord.y = Screen.height - second_hp_scale_coord.y;
		second_hp_scale_coord.y -= 50;
	}

	if( hp <= 0 )
	{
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
	}

	// While selected, the ring moves a fifth of the way toward under_obj_size each step. When
	// deselected, it moves toward 0 and also drops by 1, so it reaches exactly 0 rather than only
	// approaching it. Starting from 10: 10 - 2 - 1 = 7, then 7 - 1.4 - 1 = 4.6.
	if( select == 1 )
		curr_under_obj_scale -= ( curr_under_obj_scale - under_obj_size ) / 5;
	else
	{
		curr_under_obj_scale -= ( curr_under_obj_scale - 0 ) / 5;
		if( curr_under_obj_scale > 0 )
		{
			curr_under_obj_scale -= 1;
			if( curr_under_obj_scale < 0 )
				curr_under_obj_scale = 0;
		}
	}
	my_under_obj.transform.position = transform.position - new Vector3( 0, 1.6f, 0 );
	my_under_obj.transform.localScale = new Vector3( curr_under_obj_scale, curr_under_obj_scale, curr_under_obj_scale );

	if( hp < max_hp )
	{
		float heal_electro = electro_count;
		if( heal_electro < 0 )
			heal_electro = 0;
		if( heal_electro > 5 )
			heal_electro = 5;
		hp += heal_electro / 20;
		if( hp > max_hp )
			hp = max_hp;
	}

	// Production advances 0.001 per physics step, so a worker takes about 1000 steps. process and
	// start_process are cleared before spawning, so one start yields one worker, placed 20 units
	// along x from the nest.
	if( start_process == 1 )
		process += 0.001f;
	if( process >= 1 )
	{
		process = 0;
		start_process = 0;	
		Instantiate( worker, transform.position + new Vector3( 20, 0, 0 ), Quaternion.Euler( 0, 0, 0 ) );
		Instantiate( sound_unit, transform.position, Quaternion.Euler( 0, 0, 0 ) );
	}
}

void OnGUI(){

	if( show_second_scale == 1 && hp > 0 && hp < max_hp )
	{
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

void OnMouseDown (){
	if( enabled == true )
	{
		allow_gui = 1;
		// A click inside an open plant panel's rectangle, compared in GUI coordinates with y
		// flipped, belongs to the panel, so selection is suppressed.
		if( GameObject.Find( "gui_plant_back(Clone)" ) != null )
		{
			gui_s = GameObject.Find( "gui_plant_back(Clone)" ).GetComponent( "gui_plant_back_s" ) as gui_plant_back_s;
			if( Input.mousePosition.x > gui_s.x )
				if( Input.mousePosition.x < gui_s.x + gui_s.width )
					if( Screen.height - Input.mousePosition.y > gui_s.y )
						if( Screen.height - Input.mousePosition.y < gui_s.y + gui_s.height )
							allow_gui = 0;
		}
		if( GameObject.Find( "plant_part_leg0(Clone)" ) != null )
		{
			part_s = GameObject.Find( "plant_part_leg0(Clone)" ).GetComponent( "plant_part_leg0_s" ) as plant_part_leg0_s;
			// The part panel's hit area spans six times its width.
			if( Input.mousePosition.x > part_s.x )
				if( Input.mousePosition.x < part_s.x + part_s.width*6 )
					if( Screen.height - Input.mousePosition.y > part_s.y )
						if( Screen.height - Input.mousePosition.y < part_s.y + part_s.height )
							allow_gui = 0;
		}
		
		if( allow_gui == 1 )
		{
			Instantiate( sound_select, transform.position, Quaternion.Euler( 0, 0, 0 ) );
			
			// was_click keeps this selection from being undone by the unselected messages that
			// follow, until reset_click clears it.
			was_click = 1;
			select = 1;
			all_units = GameObject.FindGameObjectsWithTag( "unit" );
			for( i = 0; i < all_units.Length; i++ )
				all_units[i].SendMessage( "unselected" );
			// Old button objects are destroyed before the new one is created, so only this nest's
			// button remains. get_host is sent right after Instantiate, so the button knows its
			// nest before its first update.
			all_gui = GameObject.FindGameObjectsWithTag( "plant_buttons" );
			for( i = 0; i < all_gui.Length; i++ )
				Destroy( all_gui[i] );
			all_parts = GameObject.FindGameObjectsWithTag( "part_buttons" );
			for( i = 0; i < all_parts.Length; i++ )
				Destroy( all_parts[i] );
			GameObject clone = (GameObject)Instantiate( button, transform.position, transform.rotation );
			clone.SendMessage( "get_host", gameObject );
		}
	}
}

void unselected()
{
	if( was_click == 0 )
		select = 0;
}

void reset_click()
{
	was_click = 0;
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
