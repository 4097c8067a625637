/*
 * Handles box selection of units with the left mouse button and shows fading status text. While
 * before_build is 0, Update records where a drag starts and updates the rectangle while the button
 * is held. On release it deselects selected nests, deselects units unless LeftShift is held,
 * selects units whose viewport position lies inside the rectangle, numbers the selected spiders
 * and workers, and destroys worker buttons unless exactly one unit is selected. Input is ignored
 * while minimap_s reports a click over the map corner, and OnGUI then draws nothing.
 */
using UnityEngine;

[System.Serializable]
public class cursor_s : MonoBehaviour {

	public Texture2D selecter_image;
	private int			draw;
	private float		x_start;
	private float		y_start;
	private float		x_end;
	private float		y_end;
	
	private GameObject[]	all_units;
	private GameObject[]	all_buildings;
	private int				i;
	private GameObject		my_camera;
	private Vector3			unit_coord;
	private float			point_x;
	private float			point_y;
	private Vector2			cursor_centr;
	private float			x_part;
	private float			y_part;
	private camera_s		camera_s;
	private Ray				ray;
	private RaycastHit		r_hit;
	
	public GameObject		obj;
	private Vector3			coord_3d;
	private Vector3			coord_2d;
	
	public float			units_count;
	private spider_s		spider_s;

	private float			text_alpha;
	private string			my_text;
	private int				array_in;
	
	public GUIStyle			base_font;
	private worker_s				worker_s;
	private minimap_s		minimap_s;
	private GameObject[]	all_worker_buttons;
	public int				before_build = 0;
	private nest_s			nest_s;
	
	public GameObject sound_no_money;
	
	void Start () 
	{
	my_camera = GameObject.Find("camera");
	this.camera_s = GameObject.Find("camera").GetComponent("camera_s") as camera_s;
	
	// The minimap_s found here is read every Update and OnGUI, so an object named "gui_drawer"
	// with that component must exist.
	this.minimap_s = GameObject.Find("gui_drawer").GetComponent("minimap_s") as minimap_s;
	}

	void Update ()
	{
	if (before_build == 0)
	{
		// While a minimap drag is in progress and the cursor is right of map_x and below map_y,
		// the whole update is skipped, so that drag never starts a box selection.
		if ((Input.mousePosition.x > minimap_s.map_x)
		&&(Screen.height-Input.mousePosition.y > minimap_s.map_y)
		&&(minimap_s.was_click==1))	return;
	if (Input.GetMouseButtonDown(0))
		{
		x_start=Input.mousePosition.x;
		y_start=Screen.height-Input.mousePosition.y;
		}
	if (Input.GetMouseButton(0))
		{
		draw=1;
		// x_end and y_end hold the drag's width and height relative to the start, not an end
		// point; they go negative when dragging left or up, and only positive values are capped.
		x_end=Input.mousePosition.x-x_start;
		y_end=Screen.height-Input.mousePosition.y-y_start;
		if  (x_end>Screen.width) 	x_end=Screen.width;
		if  (y_end>Screen.height)	y_end=Screen.height;
	    }
	if ((draw==1)&&(Input.GetMouseButtonUp(0)))
		{
		draw=0;
		
		all_units = GameObject.FindGameObjectsWithTag("unit");
		all_buildings = GameObject.FindGameObjectsWithTag("building");
		
		//deselect buildings
	for (i=0; i<all_buildings.Length; i++)
		{
		if (all_buildings[i].name=="nest")
				{
				this.nest_s = all_buildings[i].GetComponent("nest_s") as nest_s;
				if (this.nest_s.select==1)
					{
			// A release inside the area from 44.4% to 56.6% of the width and from 80.2% of the
			// height downward leaves a selected nest selected.
			if ((Input.mousePosition.x>=Screen.width*0.444f)
			&&(Input.mousePosition.x<=Screen.width*0.444f+Screen.width*0.122f)
			&&(Screen.height-Input.mousePosition.y>=Screen.height*0.802f)
			&&(Screen.height-Input.mousePosition.y<=Screen.height*0.802f+Screen.height*0.2f))
			{}else
			{
			all_buildings[i].SendMessage("unselected");
			all_buildings[i].SendMessage("reset_click");
			}
					}
				}
	}
	
		
		//deselect units
		if (!Input.GetKey(KeyCode.LeftShift)) {
		// With LeftShift held, existing unit selections are kept and new ones are added.
		for (i=0; i<all_units.Length; i++) 
			{all_units[i].SendMessage("unselected");	all_units[i].SendMessage("reset_click");}
									}
		// Centre and half extents of the drag, e.g. start (100,50) with x_end -40 and y_end 60
		// gives centre (80,80), x_part 20, y_part 30; Abs makes left or upward drags work, and the
		// values are then divided into 0..1 screen fractions.
		cursor_centr.x=(x_start+x_end/2);
		cursor_centr.y=(y_start+y_end/2);
		x_part=Mathf.Abs(cursor_centr.x-x_start);
		y_part=Mathf.Abs(y_start-cursor_centr.y);
		cursor_centr.x=cursor_centr.x/Screen.width;
		cursor_centr.y=cursor_centr.y/Screen.height;
		x_part=x_part/Screen.width;
		y_part=y_part/Screen.height;
		for (i=0; i<all_units.Length; i++)
		{
		all_units[i].SendMessage("reset_click");
		unit_coord=my_camera.camera.WorldToViewportPoint(all_units[i].transform.position);
		// Viewport y grows upward, so it is flipped to match the top-down y of the rectangle.
		unit_coord.y=1-unit_coord.y;
		if ((unit_coord.x>(cursor_centr.x - x_part))
		&&(unit_coord.x<(cursor_centr.x + x_part))
		&&(unit_coord.y>(cursor_centr.y - y_part))
		&&(unit_coord.y<(cursor_centr.y + y_part)))
		{
		all_units[i].SendMessage("selected");
		}   
		point_x=unit_coord.x-cursor_centr.x;
		point_y=unit_coord.y-cursor_centr.y;
		}
	
	units_count=0;
	array_in=0;
	// Only units named "spider" or "worker" are counted; selected ones get my_number 1, 2, 3… in
	// the order FindGameObjectsWithTag returned them.
	for (i=0; i<all_units.Length; i++)
		{
		if (all_units[i].name=="spider")	
			{
			this.spider_s = all_units[i].GetComponent("spider_s") as spider_s;
			if (this.spider_s.select == 1) 
				{
				array_in+=1;
				this.spider_s.my_number=array_in;
				units_count+=1;
				}
			}
		if (all_units[i].name=="worker")	
			{
			this.worker_s = all_units[i].GetComponent("worker_s") as worker_s;
			if (this.worker_s.select == 1) 
				{
				array_in+=1;
				this.worker_s.my_number=array_in;
				units_count+=1;
				}
			}
		}
		// Zero or several selected units remove every object tagged "worker_buttons".
		if (units_count!=1)
		{
		//destroy worker's buttons
		all_worker_buttons = GameObject.FindGameObjectsWithTag("worker_buttons");
		for (i=0; i<all_worker_buttons.Length; i++) Destroy(all_worker_buttons[i]);
		}
		}
	}
	}

	void FixedUpdate ()
	{
	// show_text sets alpha to 2, so at 0.04 per fixed step the text takes 50 steps to disappear.
	if (text_alpha>0)				text_alpha-=0.04f;
	}
	
	void OnGUI()
	{
		if (minimap_s.was_click==0)
		{
	if (draw==1)
		{
		// A depth of 1000 draws the selection box and text behind GUI with lower depth, such as
		// the minimap background at depth 0.
		GUI.depth=1000; 
		GUI.color = new Color(1, 1, 1, 0.6f);
		GUI.DrawTexture(new Rect(x_start,y_start,x_end,y_end),selecter_image);
		}
		if (text_alpha>0)
		{
		GUI.color = new Color(1, 1, 1, text_alpha);
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), my_text, base_font);
		}
		}
	}
	
	
	public void show_text(string text)
	{
	// These three messages also spawn sound_no_money at this object's position.
	if ((text=="Not enough uranium!")||(text=="Не хватает ресурсов!")||(text=="Не хватает ресурсов"))
	Instantiate(sound_no_money, transform.position, Quaternion.Euler(0,0,0));
	
	my_text=text;
	text_alpha=2;
	}
	
	public void pause ()
	{
	// A disabled component gets no Update, FixedUpdate or OnGUI calls, so selection and drawing
	// stop until play.
	enabled = false;
	}
	public void play ()
	{
	enabled = true;
	}
	
}
