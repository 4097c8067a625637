/*
 * Lets a left-button press and drag in the bottom-right minimap corner move the camera over the
 * terrain, and every frame clamps the camera's x to bounds derived from terrain size and its z to
 * fixed bounds. The public was_click is read by cursor_s to keep box selection off during a
 * minimap drag. OnGUI only draws the background texture; the map rectangle is computed in Start
 * from the screen size.
 */
using UnityEngine;

[System.Serializable]
public class minimap_s : MonoBehaviour {

	public Texture2D map;
	
	public float map_x;
	public float map_y;
	public float map_width;
	public float map_height;
	
	public int	was_click;
	
	private GameObject my_camera;
	private float terr_size;
	private float camera_max;
	
	public Texture2D map_back;
	private float map_back_x;
	private float map_back_y;
	private float map_back_width;
	private float map_back_height;
	
	
	void Start () 
	{
	map_back_x = Screen.width*0.786f;
	map_back_y = Screen.height*0.624f;
	map_back_width = Screen.width*0.242f;
	map_back_height = Screen.height*0.412f;
	
	terr_size = Terrain.activeTerrain.terrainData.size.x;
	
	// The map is a square 18% of the screen width on a side, anchored at the bottom-right, e.g. a
	// 1000x600 screen gives side 180, map_x 820, map_y 420.
	map_height = Screen.width*0.18f;
	map_width = map_height;
	map_x = Screen.width-map_width;
	map_y = Screen.height - map_height;
	
	my_camera = GameObject.Find("camera");
	camera_max = terr_size*0.05f;
	}
	void FixedUpdate ()
	{
	
	}
	void Update ()
	{
	if ((Input.mousePosition.x > map_x)
	&&(Screen.height-Input.mousePosition.y > map_y))
	{
	if (Input.GetMouseButtonDown(0))		was_click = 1;
	
	if (was_click == 1)
	{
	var temp1_2 = my_camera.transform.position;
	// Cursor x maps proportionally onto terrain x, e.g. 90 pixels into a 180-pixel map on a
	// 2000-unit terrain puts the camera at x 1000.
	temp1_2.x = (Input.mousePosition.x-map_x)/map_width*terr_size;
	my_camera.transform.position = temp1_2;
	
	var temp2_2 = my_camera.transform.position;
	// GUI y is inverted so the top edge of the map gives z equal to terr_size and the bottom edge
	// gives 0.
	temp2_2.z = (map_height-(Screen.height-Input.mousePosition.y-map_y))/map_height*terr_size;
	my_camera.transform.position = temp2_2;
	}
	}
	if (Input.GetMouseButtonUp(0)) was_click = 0;
	
	
	// camera_max is 5% of the terrain width, keeping x between 5% and 95% of it; z bounds below
	// are fixed at 70 and 1900.
	if (my_camera.transform.position.x>terr_size-camera_max)
	{
	var temp5_2 = my_camera.transform.position;
	temp5_2.x = terr_size-camera_max;
	my_camera.transform.position = temp5_2;
	}
	if (my_camera.transform.position.x<camera_max)
	{
	var temp6_2 = my_camera.transform.position;
	temp6_2.x = camera_max;
	my_camera.transform.position = temp6_2;
	}
	
	
	if (my_camera.transform.position.z>1900)
	{
	var temp7_2 = my_camera.transform.position;
	temp7_2.z = 1900;
	my_camera.transform.position = temp7_2;
	}
	if (my_camera.transform.position.z<70)
	{
	var temp8_2 = my_camera.transform.position;
	temp8_2.z = 70;
	my_camera.transform.position = temp8_2;
	}
	}
	void OnGUI()
	{
	GUI.depth = 0;
	GUI.DrawTexture(new Rect(map_back_x,map_back_y,map_back_width,map_back_height),map_back);
	}
	public void pause ()
	{
	enabled = false;
	}
	public void play ()
	{
	enabled = true;
	}
}
