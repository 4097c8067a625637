/*
 * A base building that sums the price of the chosen spider parts, counts down a production timer
 * and spawns a configured spider unit when the timer drops below zero. OnMouseUp arms the mouse_up
 * countdown. FixedUpdate then selects the building, deselects units and opens the part-selection
 * panels, which get a back-reference to this object. Update drops the selection on a later left
 * release outside the panel areas, and FixedUpdate then removes the panels. Hit points drop
 * through damage(), heal each fixed step by the electro count clamped to 0..5, and at zero the
 * building and its panels are destroyed.
 */
using UnityEngine;

[System.Serializable]
public class plant_s : MonoBehaviour
{
	/// <summary>
	/// Set to 1 while the building is selected. FixedUpdate uses it to grow the marker under the
	/// building and to decide whether to tear down the panels.
	/// </summary>
	int select;
	/// <summary>
	/// Set to 1 in the fixed step that opens the panels and cleared at the end of each Update while
	/// before_build is 0. While set, a left release does not deselect.
	/// </summary>
	int was_click;
	GameObject[] all_units;
	int i;
	public GameObject under_obj;
	/// <summary>
	/// Instance of under_obj placed beneath the building. Its scale eases toward under_obj_size
	/// while selected and toward 0 otherwise, and it is destroyed together with the building.
	/// </summary>
	private GameObject my_under_obj;
	public float under_obj_size;
	float curr_under_obj_scale;
	minimap_s minimap_s;
	public Texture2D on_map;
	
	public GameObject button_leg1;
	public GameObject button_leg2;
	public GameObject button_leg3;
	public GameObject button_leg4;
	public GameObject button_leg5;
	public GameObject button_leg6;
	
	public GameObject button_body;
	
	public GameObject button_cannon;
	
	public GameObject button_create;
	public GameObject scale;
	public GameObject gui_back;
	
	/// <summary>
	/// Counts fixed steps since deselection. The panels are searched for and destroyed only when it
	/// equals 1, so the tag searches run once per deselection and not every step.
	/// </summary>
	int one_step;
	
	GameObject[] all_gui;
	GameObject[] all_parts;
	
	gui_plant_leg1_s gui_plant_leg1_s;
	gui_plant_leg2_s gui_plant_leg2_s;
	gui_plant_leg3_s gui_plant_leg3_s;
	gui_plant_leg4_s gui_plant_leg4_s;
	gui_plant_leg5_s gui_plant_leg5_s;
	gui_plant_leg6_s gui_plant_leg6_s;
	gui_plant_body_s gui_plant_body_s;
	gui_plant_cannon_s gui_plant_cannon_s;
	gui_plant_create_s gui_plant_create_s;
	gui_plant_scale_s gui_plant_scale_s;
	gui_plant_back_s gui_plant_back_s;
	
	GameObject obj;

	/// <summary>
	/// Values 1 to 5 pick a price tier in FixedUpdate, and any other value adds nothing. The same
	/// values seed the panels and are copied onto each spawned spider.
	/// </summary>
	public int selected_leg1;
	public int selected_leg2;
	public int selected_leg3;
	public int selected_leg4;
	public int selected_leg5;
	public int selected_leg6;
	public int selected_body;
	public int selected_cannon;
	
	/// <summary>
	/// OnMouseUp sets this to 3, and FixedUpdate decrements it before testing for 1. The click
	/// therefore acts on the second fixed step (3→2, 2→1 acts, 1→0).
	/// </summary>
	int mouse_up;
	
	/// <summary>
	/// Counted down by 0.0013 per fixed step only while positive, and a spider spawns once it goes
	/// below zero. A value of 1 spawns on the 770th step, since 1/0.0013 ≈ 769.2. An exact 0 never
	/// spawns.
	/// </summary>
	public float process;
	
	public GUIStyle font_base;
	
	public float cost;
	float text_x;
	float text_y;
	float text_width;
	float text_height;
	
	public float leg0_cost;
	public float leg1_cost;	
	public float leg2_cost;
	public float leg3_cost;
	public float leg4_cost;	
	public float leg5_cost;

	public float cannon0_cost;
	public float cannon1_cost;	
	public float cannon2_cost;
	public float cannon3_cost;
	public float cannon4_cost;	
	public float cannon5_cost;	
	
	public float body0_cost;
	public float body1_cost;	
	public float body2_cost;
	public float body3_cost;
	public float body4_cost;	
	public float body5_cost;	
	
	public base_vars_s base_vars_s;
	
	public spider_s spider_s;
	public GameObject spider;
	
	public Texture2D second_hp_image;
	
	public Vector3 second_hp_scale_coord;
	
	public float second_hp_scale_width;
	public float second_hp_scale_height;
	/// <summary>
	/// Step counter: the on-screen visibility test for the hit-point bar runs only every 31st fixed
	/// step.
	/// </summary>
	int second_hp_rel;
	int show_second_scale;
	
	GameObject my_camera;
	
	float hp = 1000;
	float max_hp = 1000;
	
	cursor_s cursor_s;
	
	/// <summary>
	/// Counted at Start from objects tagged building that are named electro, then adjusted through
	/// up_electro and down_electro. Healing clamps it to 0..5.
	/// </summary>
	public float electro_count;
	
	GameObject[] all_buildings;
	GameObject[] all_smeltery;
	
	float me_on_minimap_x;
	float me_on_minimap_y;
	
	float terr_size;
	
	public GameObject sound_unit;
	public GameObject sound_constr;
	public GameObject sound_select;
	public GameObject exp;
	
	float cam_f_x;
	float cam_f_z;
	
	public GameObject sound_exp;
	
	worker_buy_s worker_buy_s;
	int allow;
	
	string lang;
	
	public virtual void Start()
	{
		lang = PlayerPrefs.GetString("lang");
		
		Instantiate(this.sound_constr, this.transform.position, Quaternion.Euler(0, 0, 0));
		
		terr_size = Terrain.activeTerrain.terrainData.size.x;
		
		gameObject.name = "plant";
		
		this.cursor_s = GameObject.Find("gui_drawer").GetComponent("cursor_s") as cursor_s; 
		
		// Bar width is 15% of screen width and height is 3% of that. On a 1920-pixel screen this
		// gives 288 by 8.64 pixels.
		second_hp_scale_width = Screen.width*0.15f;
		second_hp_scale_height = second_hp_scale_width*0.03f;
		
		// The spawn offset of 2 below is overridden right after by a fixed y of -1.32, so only x
		// and z come from the building.
		my_under_obj = (GameObject)Instantiate(under_obj, transform.position - new Vector3(0,2,0), Quaternion.Euler(0, 0, 0));
		
		var under_pos = my_under_obj.transform.position;
		under_pos.y = -1.32f;
		my_under_obj.transform.position = under_pos;
		
		this.minimap_s = GameObject.Find("gui_drawer").GetComponent("minimap_s") as minimap_s; 
		
		text_x = Screen.width*0.5719997f;
		text_y = Screen.height*0.6919982f;
		text_width = Screen.width*0.07799998f;
		text_height = Screen.height*0.08399997f;
		
		// These assignments replace whatever the public cost fields held from the Inspector. The
		// tables below are therefore what FixedUpdate actually charges.
		leg0_cost = 0;
		leg1_cost = 10;		
		leg2_cost = 30;		
		leg3_cost = 80;		
		leg4_cost = 150;		
		leg5_cost = 300;		
		
		cannon0_cost = 0;
		cannon1_cost = 20;		
		cannon2_cost = 50;		
		cannon3_cost = 80;		
		cannon4_cost = 130;		
		cannon5_cost = 200;			
		
		body0_cost = 0;
		body1_cost = 30;		
		body2_cost = 60;		
		body3_cost = 100;		
		body4_cost = 200;		
		body5_cost = 300;		
		
		base_vars_s = GameObject.Find("base_vars").GetComponent("base_vars_s") as base_vars_s;
		
		my_camera = GameObject.Find("camera");
		
		all_buildings = GameObject.FindGameObjectsWithTag("building");
		
		for(i = 0; i < all_buildings.Length; i++){
			if(all_buildings[i].name == "electro") electro_count += 1;
		}
		
		// Computed once here, so the minimap marker does not follow later movement. Z is flipped
		// through terr_size - z, so larger z sits higher on the map. Example: terr_size 2000 and x
		// 1000 give 1000·2000·0.000000242 = 0.484 of map_width from map_x.
		me_on_minimap_x = minimap_s.map_x + minimap_s.map_width*transform.position.x*terr_size*0.000000242f;
		me_on_minimap_y = minimap_s.map_y + minimap_s.map_height*(terr_size - transform.position.z)*terr_size*0.00000024f;
	}
	
	public virtual void FixedUpdate(){
		
		// Zeroed each step so the check below can tell whether a fresh projection was made this
		// step. While shown, the position is re-projected every step, and the 30-step counter only
		// toggles visibility.
		second_hp_scale_coord = Vector3.zero;
		
		second_hp_rel++;
		
		if(second_hp_rel > 30){
			second_hp_rel = 0;
		
			second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
			
			if(second_hp_scale_coord.x > 0 && second_hp_scale_coord.x < 1 && second_hp_scale_coord.y > 0 && second_hp_scale_coord.y < 1){
				show_second_scale = 1;
			}else{
				show_second_scale = 0;
			}
		}
		
		if(show_second_scale == 1){
			if(second_hp_scale_coord == Vector3.zero) second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
			
			// Converts viewport to GUI pixels: x is centred on the bar width, y is flipped because
			// GUI space starts at the top, and the bar is lifted 50 pixels. On 1920×1080 with a
			// 288 bar, viewport (0.5, 0.5) becomes (816, 490).
			second_hp_scale_coord.x = second_hp_scale_coord.x*Screen.width;
			second_hp_scale_coord.x = second_hp_scale_coord.x - second_hp_scale_width/2;
			second_hp_scale_coord.y = second_hp_scale_coord.y*Screen.height;
			second_hp_scale_coord.y = Screen.height - second_hp_scale_coord.y;
			second_hp_scale_coord.y = second_hp_scale_coord.y - 50;
		}
		
		// Cost is rebuilt from zero every step. An override of cost_calc runs after the reset and
		// before the part sums, so it can add to the total.
		cost = 0;
		
		cost_calc();
		
		// Example: all six legs at tier 1 (6×10), cannon 2 (50) and body 3 (100) give 210.
		if(selected_leg1 == 1) cost += leg1_cost;
		if(selected_leg1 == 2) cost += leg2_cost;
		if(selected_leg1 == 3) cost += leg3_cost;
		if(selected_leg1 == 4) cost += leg4_cost;
		if(selected_leg1 == 5) cost += leg5_cost;
		
		if(selected_leg2 == 1) cost += leg1_cost;
		if(selected_leg2 == 2) cost += leg2_cost;
		if(selected_leg2 == 3) cost += leg3_cost;
		if(selected_leg2 == 4) cost += leg4_cost;
		if(selected_leg2 == 5) cost += leg5_cost;
		
		if(selected_leg3 == 1) cost += leg1_cost;
		if(selected_leg3 == 2) cost += leg2_cost;
		if(selected_leg3 == 3) cost += leg3_cost;
		if(selected_leg3 == 4) cost += leg4_cost;
		if(selected_leg3 == 5) cost += leg5_cost;
		
		if(selected_leg4 == 1) cost += leg1_cost;
		if(selected_leg4 == 2) cost += leg2_cost;
		if(selected_leg4 == 3) cost += leg3_cost;
		if(selected_leg4 == 4) cost += leg4_cost;
		if(selected_leg4 == 5) cost += leg5_cost;
		
		if(selected_leg5 == 1) cost += leg1_cost;
		if(selected_leg5 == 2) cost += leg2_cost;
		if(selected_leg5 == 3) cost += leg3_cost;
		if(selected_leg5 == 4) cost += leg4_cost;
		if(selected_leg5 == 5) cost += leg5_cost;
		
		if(selected_leg6 == 1) cost += leg1_cost;
		if(selected_leg6 == 2) cost += leg2_cost;
		if(selected_leg6 == 3) cost += leg3_cost;
		if(selected_leg6 == 4) cost += leg4_cost;
		if(selected_leg6 == 5) cost += leg5_cost;
		
		if(selected_cannon == 1) cost += cannon1_cost;
		if(selected_cannon == 2) cost += cannon2_cost;
		if(selected_cannon == 3) cost += cannon3_cost;
		if(selected_cannon == 4) cost += cannon4_cost;
		if(selected_cannon == 5) cost += cannon5_cost;
		
		if(selected_body == 1) cost += body1_cost;
		if(selected_body == 2) cost += body2_cost;
		if(selected_body == 3) cost += body3_cost;
		if(selected_body == 4) cost += body4_cost;
		if(selected_body == 5) cost += body5_cost;
		
		if(process > 0) process -= 0.0013f;
		
		if(process < 0){
			
			// Random.value·360 goes into Cos and Sin, which take radians. Either way the spawn
			// point lies on a circle of radius 30 around the building in the XZ plane, with y
			// unchanged.
			float rad = Random.value * 360;
			
			Vector3 spawn_coord = transform.position;
			
			spawn_coord.x += Mathf.Cos(rad)*30;
			spawn_coord.z += Mathf.Sin(rad)*30;
			
			// The spider gets the current selections and the cost computed in this same step.
			// process is then reset to 0, so nothing more spawns until something sets it positive
			// again.
			spider_s = ((GameObject)Instantiate(spider, spawn_coord, Quaternion.Euler(0, 0, 0))).GetComponent("spider_s") as spider_s;
			
			spider_s.selected_leg1 = selected_leg1;
			spider_s.selected_leg2 = selected_leg2;
			spider_s.selected_leg3 = selected_leg3;
			spider_s.selected_leg4 = selected_leg4;
			spider_s.selected_leg5 = selected_leg5;
			
			spider_s.selected_leg6 = selected_leg6;
			
			spider_s.selected_body = selected_body;
			spider_s.selected_cannon = selected_cannon;
			
			spider_s.cost = cost;
			
			process = 0;
			
			Instantiate(this.sound_unit, this.transform.position, Quaternion.Euler(0, 0, 0));
		}
		
		// The scale applied here is last step's value, because curr_under_obj_scale is updated
		// below.
		my_under_obj.transform.localScale = new Vector3(curr_under_obj_scale, curr_under_obj_scale, curr_under_obj_scale);
		
		if(select == 1){
			// Closes one fifth of the gap each step. Toward size 10 from 0 it goes 2, 3.6, 4.88,
			// and so on.
			curr_under_obj_scale = curr_under_obj_scale - (curr_under_obj_scale-under_obj_size)/5;
			one_step = 0;
		}else{
			// Shrinking decays by one fifth and then subtracts 1, clamped at 0. From 10 it goes 8
			// then 7, then 5.6 then 4.6, and so on.
			curr_under_obj_scale = curr_under_obj_scale - (curr_under_obj_scale-0)/5;
			
			one_step ++;
			if(one_step == 1){
				all_gui = GameObject.FindGameObjectsWithTag("plant_buttons");
				for(i = 0; i < all_gui.Length; i++) Destroy(all_gui[i]);
				
				all_parts = GameObject.FindGameObjectsWithTag("part_buttons");
				// Deselection keeps the worker_buy(Clone) button. The death path below destroys
				// every part button.
				for(i = 0; i < all_parts.Length; i++) if(all_parts[i].name != "worker_buy(Clone)") Destroy(all_parts[i]);
			}
			
			if(curr_under_obj_scale > 0) {
				curr_under_obj_scale -= 1;
				if(curr_under_obj_scale < 0) curr_under_obj_scale = 0;
			}
		}
		
		if(mouse_up > 0) mouse_up--;
		
		if(mouse_up == 1){
			Instantiate(this.sound_select, this.transform.position, Quaternion.Euler(0, 0, 0));
			
			all_units = GameObject.FindGameObjectsWithTag("unit");
			// Every unit tagged unit is deselected before the building selects itself. SendMessage
			// with default options logs an error if an object has no unselected receiver.
			for(i = 0; i < all_units.Length; i++) all_units[i].SendMessage("unselected");
			
			select = 1;
			was_click = 1;
			
			// The back panel serves as a marker that the panels are open, so selecting again while
			// they exist does not create duplicates.
			if(GameObject.Find("gui_plant_back(Clone)") == null){
				gui_plant_leg1_s = ((GameObject)Instantiate(button_leg1, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("gui_plant_leg1_s") as gui_plant_leg1_s;
				gui_plant_leg2_s = ((GameObject)Instantiate(button_leg2, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("gui_plant_leg2_s") as gui_plant_leg2_s;
				gui_plant_leg3_s = ((GameObject)Instantiate(button_leg3, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("gui_plant_leg3_s") as gui_plant_leg3_s;
				gui_plant_leg4_s = ((GameObject)Instantiate(button_leg4, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("gui_plant_leg4_s") as gui_plant_leg4_s;
				gui_plant_leg5_s = ((GameObject)Instantiate(button_leg5, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("gui_plant_leg5_s") as gui_plant_leg5_s;
				gui_plant_leg6_s = ((GameObject)Instantiate(button_leg6, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("gui_plant_leg6_s") as gui_plant_leg6_s;
				gui_plant_create_s = ((GameObject)Instantiate(button_create, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("gui_plant_create_s") as gui_plant_create_s;
				gui_plant_scale_s = ((GameObject)Instantiate(scale, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("gui_plant_scale_s") as gui_plant_scale_s;
				
				gui_plant_body_s = ((GameObject)Instantiate(button_body, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("gui_plant_body_s") as gui_plant_body_s;
				gui_plant_cannon_s = ((GameObject)Instantiate(button_cannon, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("gui_plant_cannon_s") as gui_plant_cannon_s;
				
				gui_plant_back_s = ((GameObject)Instantiate(gui_back, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("gui_plant_back_s") as gui_plant_back_s;
				
				// Each panel gets this building and its current choice, so it opens on the part
				// already selected and can write changes back.
				gui_plant_leg1_s.my_plant = gameObject;
				gui_plant_leg1_s.curr_leg = selected_leg1;
				
				gui_plant_leg2_s.my_plant = gameObject;
				gui_plant_leg2_s.curr_leg = selected_leg2;
				
				gui_plant_leg3_s.my_plant = gameObject;
				gui_plant_leg3_s.curr_leg = selected_leg3;
				
				gui_plant_leg4_s.my_plant = gameObject;
				gui_plant_leg4_s.curr_leg = selected_leg4;
				
				gui_plant_leg5_s.my_plant = gameObject;
				gui_plant_leg5_s.curr_leg = selected_leg5;
				
				gui_plant_leg6_s.my_plant = gameObject;
				gui_plant_leg6_s.curr_leg = selected_leg6;
				
				gui_plant_body_s.my_plant = gameObject;
				gui_plant_body_s.curr_body = selected_body;
				
				gui_plant_cannon_s.my_plant = gameObject;
				gui_plant_cannon_s.curr_cannon = selected_cannon;
				
				gui_plant_create_s.my_plant = gameObject;
				gui_plant_scale_s.my_plant = gameObject;
			}
		}
		
		// The explosion, sound and camera shake appear only when the camera is within 200 on x and
		// between -260 and 40 on z of the building. Destroy is deferred to the end of the frame,
		// so the rest of this step still runs.
		if(hp <= 0){
			
			cam_f_x = Mathf.Abs(my_camera.transform.position.x - transform.position.x);
			cam_f_z = my_camera.transform.position.z - transform.position.z;
			
			if(cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40){
				Instantiate(this.exp, transform.position + new Vector3(0,10,0), Quaternion.Euler(0, 0, 0));
				Instantiate(this.sound_exp, transform.position, Quaternion.Euler(0, 0, 0));
				
				GameObject.Find("camera").SendMessage("set_quake",10);
			}
			
			Destroy(my_under_obj);
			Destroy(gameObject);
			
			all_gui = GameObject.FindGameObjectsWithTag("plant_buttons");
			for(i = 0; i < all_gui.Length; i++) Destroy(all_gui[i]);
			
			all_parts = GameObject.FindGameObjectsWithTag("part_buttons");
			for(i = 0; i < all_parts.Length; i++) Destroy(all_parts[i]);
			
		}
		
		// Heals by the clamped electro count divided by 20 per fixed step. With 3 electro
		// buildings that is 0.15 per step, or 7.5 per second at 50 steps per second.
		if(hp < max_hp){
			float heal_electro = electro_count;
			if(heal_electro < 0) heal_electro = 0;
			if(heal_electro > 5) heal_electro = 5;
			
			hp += heal_electro/20;
			
			if(hp > max_hp) hp = max_hp;
		}
	}
	
	/// <summary>
	/// Only flips the flag. The marker, the panels and their removal follow in FixedUpdate.
	/// </summary>
	public virtual void selected(){
		select = 1;
	}
	
	public virtual void unselected(){
		select = 0;
	}
	
	/// <summary>
	/// Does nothing while the component is disabled by pause().
	/// </summary>
	public virtual void OnMouseUp(){	
		if(this.enabled){
			allow = 1;
			
			if(GameObject.Find("worker_buy(Clone)") != null){
				worker_buy_s = GameObject.Find("worker_buy(Clone)").GetComponent("worker_buy_s") as worker_buy_s;
			
			
				// Blocks the click when the pointer is inside the worker_buy rectangle, with y
				// flipped to GUI coordinates. The click is also ignored unless
				// cursor_s.before_build is 0.
				if(Input.mousePosition.x > worker_buy_s.x)
				if(Input.mousePosition.x < worker_buy_s.x+worker_buy_s.width)
				if(Screen.height - Input.mousePosition.y > worker_buy_s.y)
				if(Screen.height - Input.mousePosition.y < worker_buy_s.y+worker_buy_s.height) allow = 0;
			}
			
			if(allow == 1 && cursor_s.before_build == 0) mouse_up = 3;
		}
	}
	
	public virtual void OnGUI(){
		
		// Drawn only while alive and damaged. ScaleAroundPivot shrinks the width by hp/max_hp
		// about the left edge, so hp 250 of 1000 shows a quarter bar. The matrix is reset so the
		// minimap marker is not scaled.
		if(show_second_scale == 1 && hp > 0 && hp < max_hp){
			GUIUtility.ScaleAroundPivot(new Vector2(hp/max_hp, 1), new Vector2(second_hp_scale_coord.x, second_hp_scale_coord.y));
			GUI.DrawTexture(new Rect(second_hp_scale_coord.x,second_hp_scale_coord.y,second_hp_scale_width,second_hp_scale_height), second_hp_image);
			GUI.matrix = Matrix4x4.identity;
		}
		
		// A 7×7 pixel marker is drawn on every GUI event at the minimap position fixed in Start.
		GUI.DrawTexture(new Rect(me_on_minimap_x, me_on_minimap_y, 7, 7), on_map);
	}
	
	/// <summary>
	/// While before_build is 0, a left release deselects a selected building unless was_click is
	/// set or the pointer is inside either panel rectangle. The leg-list rectangle counts only
	/// while plant_part_leg0(Clone) exists.
	/// </summary>
	public virtual void Update(){
		if(cursor_s.before_build == 0){
			if (Input.GetMouseButtonUp (0)) {
				
				if(select == 0){
					// Leaves select at 0 either way, so a release while unselected changes
					// nothing.
					if(was_click == 0) select = 0;
				}else{
					var check_for_gui = 0;
					
					//если на кнопку создания
					if(Input.mousePosition.x > Screen.width*0.3100003f)
					if(Input.mousePosition.x < Screen.width*0.3100003f+Screen.width*0.3720004f)
					if(Screen.height - Input.mousePosition.y > Screen.height*0.6559986f)
					if(Screen.height - Input.mousePosition.y < Screen.height*0.6559986f+Screen.height*0.3480003f) check_for_gui = 1; 
					
					// Screen-relative rectangle checks, with y flipped because Input uses a
					// bottom-left origin and GUI uses a top-left origin.
					GameObject my_all_legs = null;
					my_all_legs = GameObject.Find("plant_part_leg0(Clone)");
					//если на список ног
					if(my_all_legs != null)
					if(Input.mousePosition.x > Screen.width*0.268f)
					if(Input.mousePosition.x < Screen.width*0.268f+Screen.width*0.460f)
					if(Screen.height - Input.mousePosition.y > Screen.height*0.55f)
					if(Screen.height - Input.mousePosition.y < Screen.height*0.55f+Screen.height*0.1059999f) check_for_gui = 1;
					
					if(check_for_gui == 0)
					if(was_click == 0) select = 0;
				}
				
			}
			was_click = 0;
		}
	}
	
	public virtual void cost_calc(){
	}
	
	/// <summary>
	/// No clamping: a negative value raises hp, and hp may pass max_hp until the next healing step
	/// caps it. Death is handled on the next FixedUpdate.
	/// </summary>
	public virtual void damage(float value){
		hp -= value;
	}
	
	public virtual void up_electro(){
		electro_count += 1;
	}
	
	public virtual void down_electro(){
		electro_count -= 1;
	}
	
	/// <summary>
	/// Disabling the component stops Unity from calling Update, FixedUpdate and OnGUI, which
	/// freezes production, healing and drawing until play() runs.
	/// </summary>
	public virtual void pause(){
		enabled = false;
	}
	
	public virtual void play(){
		enabled = true;
	}

}
