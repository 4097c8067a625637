/*
 * Represents a resource deposit holding res units. Right-clicking it sends every selected worker
 * that is not unloading to harvest it, and hovering shows the remaining amount beside the cursor
 * in English or Russian. A minimap marker appears only once the deposit has been drawn from, and
 * its position is computed once on the first physics step.
 */
using UnityEngine;

public class mine_s : MonoBehaviour {

public float res = 10000;

private GameObject[] all_units;
private worker_s worker_s;
private int i;
private GameObject my_camera;

private int draw_res;
public GUIStyle font;

public Texture2D on_map;
private minimap_s minimap_s;
private float me_on_minimap_x;
private float me_on_minimap_y;
private float terr_size;
private int start_on_step;

private int allow_map;

private string lang;

void Start (){
	
	terr_size = Terrain.activeTerrain.terrainData.size.x;
	my_camera = GameObject.Find( "camera" );
	minimap_s = GameObject.Find( "gui_drawer" ).GetComponent( "minimap_s" ) as minimap_s;
	lang = PlayerPrefs.GetString( "lang" );
	
}

 void FixedUpdate (){

	// This latches: once res falls below its starting 10000, the marker stays on even if res later
	// rises again.
	if( res < 10000 )
		allow_map = 1;

	if( start_on_step == 0 ) 
	{
		start_on_step = 1;
		me_on_minimap_x = minimap_s.map_x + minimap_s.map_width * transform.position.x * terr_size * 0.000000242f;
		me_on_minimap_y = minimap_s.map_y + minimap_s.map_height * ( terr_size - transform.position.z ) * terr_size * 0.00000024f;
	}

	// OnMouseOver sets draw_res while the cursor hovers and this step clears it, so the label
	// disappears shortly after the cursor leaves.
	draw_res = 0;

}

void OnMouseOver (){
	
	if( enabled == true )
	{	
		if( Input.GetMouseButtonDown(1) )
		{	
			all_units = GameObject.FindGameObjectsWithTag( "unit" );
			for( i = 0; i < all_units.Length; i++ )
				if( all_units[i].name == "worker" )
				{
					worker_s = all_units[i].GetComponent( "worker_s" ) as worker_s;
					// Only selected workers that are not unloading are retargeted. The assignments
					// below aim the worker's move at this deposit's x and z and record it as the
					// mine to work.
					if( worker_s.select == 1 && worker_s.in_unload == 0 ) 
					{
						worker_s.enemy = gameObject;
						worker_s.click_on_enemy = 1;
						worker_s.mine = gameObject;
						worker_s.rot_time = 1;
						worker_s.move = 1;
						worker_s.target_coord.x = transform.position.x;
						worker_s.target_coord.z = transform.position.z;
						worker_s.force_point = 1;
						worker_s.to_free_x = 0;
						worker_s.to_free_z = 0;
						worker_s.min_dist_from_coord = 0;
						worker_s.selected_mine = gameObject;
					}
				}
		}
		
		draw_res = 1;
	}
}

void OnGUI(){
	
	if( draw_res == 1 )
		if( lang == "eng" )
			GUI.Label( new Rect( Input.mousePosition.x - 50, Screen.height - Input.mousePosition.y - 100, 100, 100 ), "Resource:\n" + res, font );
		else
			GUI.Label( new Rect( Input.mousePosition.x - 50, Screen.height - Input.mousePosition.y - 100, 100, 100 ), "Ресурс:\n" + res, font );
			
	if( allow_map == 1 )
    		GUI.DrawTexture( new Rect( me_on_minimap_x, me_on_minimap_y, 7, 7 ), on_map );	
	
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
