/*
 * Runs an enemy structure that spawns enemy units on a timer. It either sends one unit to fill an
 * empty defence point or, when not in defence mode, sends attackers after an initial wait. Like
 * enemy_electro_s, it also repairs itself, shows a floating health bar and a minimap mark, and
 * explodes at zero health. Start finds the defence points once, so the set of points stays fixed
 * for the object's life. The prefab in enemy must carry an enemy_s component.
 */
using UnityEngine;
[System.Serializable]
public class enemy_plant_s : MonoBehaviour {
	public GameObject under_obj;
	private GameObject my_under_obj;
	public float under_obj_size;
	private float curr_under_obj_scale;
	private GameObject[] all_points;
	public float enemy_rel = 0;
	private float curr_enemy_rel = 0;
	private int i = 0;
	private RaycastHit vertical_ray;
	public GameObject enemy;
	private enemy_s enemy_s;
	public int enemy_power=0;
	private int defence_full = 1;
	public int attack_awaiting = 0;
	private int curr_attack_awaiting = 0;
	public float hp=1000;
	private float max_hp = 1000;
	public Texture2D second_hp_image;
	public Vector3 second_hp_scale_coord;
	public float second_hp_scale_width=0.0f;
	public float second_hp_scale_height;
	private int second_hp_rel=0;
	private int show_second_scale=0;
	private GameObject my_camera;
	private GameObject[] all_units;
	private spider_s spider2_s;
	private worker_s worker2_s;
	private float me_on_minimap_x;
	private float me_on_minimap_y;
	private float terr_size;
	private int allow_map=0;
	private minimap_s minimap_s;
	public Texture2D on_map;
	private int start_on_step=0;
	public float repair_time = 0;
	public int building_on_def=0;
	public GameObject exp;
	private float cam_f_x;
	private float cam_f_z;
	public GameObject sound_exp;
	public virtual void Start () {
		hp=max_hp;
		terr_size = Terrain.activeTerrain.terrainData.size.x;
		minimap_s = GameObject.Find("gui_drawer").GetComponent("minimap_s") as minimap_s;
		my_under_obj = Instantiate(under_obj, (this.transform.position + new Vector3(0,2,0)), Quaternion.Euler(0,0,0)) as GameObject;
		Vector3 temp_3v = my_under_obj.transform.position;
		temp_3v.y = -1;
		my_under_obj.transform.position = temp_3v;
		my_under_obj.SendMessage("set_red");
		my_under_obj.transform.localScale = new Vector3(under_obj_size,under_obj_size,under_obj_size);
		all_points = GameObject.FindGameObjectsWithTag ("defence_point");
		second_hp_scale_width = Screen.width*0.15f;
		second_hp_scale_height = second_hp_scale_width*0.03f;
		my_camera = GameObject.Find("camera");
	}
	public virtual void FixedUpdate () {
		if(hp<max_hp){
			hp = hp+repair_time;
		}
		if(start_on_step==0){
			start_on_step=1;
			// The minimap position is computed once, on the first physics step, and reused.
			me_on_minimap_x = (minimap_s.map_x + (minimap_s.map_width * this.transform.position.x * terr_size * 0.000000242f ));
			me_on_minimap_y = (minimap_s.map_y + (minimap_s.map_height * (terr_size - this.transform.position.z ) * terr_size * 0.00000024f ));
		}
		second_hp_scale_coord=new Vector3(0.0f,0.0f,0.0f);
		second_hp_rel++;
		// Health-bar visibility is refreshed every 31st step from a viewport check. The lines
		// below turn the viewport point into GUI pixels, placing the bar 50 above the projected
		// point.
		if(second_hp_rel>30){
			second_hp_rel=0;
			second_hp_scale_coord = my_camera.camera.WorldToViewportPoint (this.transform.position);
			if((second_hp_scale_coord.x>0)&&(second_hp_scale_coord.x<1)&&(second_hp_scale_coord.y>0)&&(second_hp_scale_coord.y<1)){
				show_second_scale=1;
			}
		else{show_second_scale=0;}
		
		}
		if(show_second_scale==1){
			if(second_hp_scale_coord==Vector3.zero){second_hp_scale_coord = my_camera.camera.WorldToViewportPoint (this.transform.position);}
			second_hp_scale_coord.x=second_hp_scale_coord.x*Screen.width;
			second_hp_scale_coord.x=second_hp_scale_coord.x-second_hp_scale_width/2;
			second_hp_scale_coord.y=second_hp_scale_coord.y*Screen.height;
			second_hp_scale_coord.y=Screen.height-second_hp_scale_coord.y;
			second_hp_scale_coord.y=second_hp_scale_coord.y-50;		
		}
		curr_attack_awaiting++;
		defence_full=1;
		curr_enemy_rel = curr_enemy_rel+1;
		// A spawn cycle runs every enemy_rel+1 steps: with enemy_rel 100, at steps 101, 202 and so
		// on.
		if(curr_enemy_rel > enemy_rel){
			curr_enemy_rel = 0;
			// In defence mode each cycle casts a 200-unit ray down from each defence point in
			// turn. The first point whose hit is not named "enemy" gets one new unit, set to
			// defence mode, sent to that point and told to move.
			if(building_on_def==1){
				i=0;
				while(i < all_points.Length){
					vertical_ray = my_ray(all_points[i].transform.position, new Vector3(0,-1,0),200);
					print(vertical_ray.collider.gameObject.name);
					if(vertical_ray.collider.gameObject.name!="enemy"){
						// New units appear 50 units along x from the structure.
						enemy_s = (Instantiate(enemy, (this.transform.position + new Vector3(50,0,0)), Quaternion.Euler(0,0,0)) as GameObject).GetComponent("enemy_s") as enemy_s;
						enemy_s.mode="defence";
						enemy_s.enemy_power = enemy_power;
						enemy_s.target_coord.x = all_points[i].transform.position.x;
						enemy_s.target_coord.z = all_points[i].transform.position.z;
						enemy_s.deff_coord.x = all_points[i].transform.position.x;
						enemy_s.deff_coord.z = all_points[i].transform.position.z;
						enemy_s.move = 1;
						// Setting i to the array length ends the loop, so at most one defender
						// spawns per cycle.
						i=all_points.Length;
						defence_full = 0;
					}
					i++;
				}
			}
			// curr_attack_awaiting is never reset, so once the wait is over an attacker spawns on
			// every cycle. With enemy_rel 100 and attack_awaiting 1000, the first comes at step
			// 1010 and then one every 101 steps.
			if(curr_attack_awaiting > attack_awaiting){
				// Attackers spawn only when building_on_def is not 1, so a structure in defence
				// mode never sends them.
				if(building_on_def!=1){
				enemy_s = (Instantiate(enemy, (this.transform.position + new Vector3(50,0,0)), Quaternion.Euler(0,0,0)) as GameObject).GetComponent("enemy_s") as enemy_s;
				enemy_s.mode="attack";
				enemy_s.enemy_power = enemy_power;}
			}
		}
		// At zero hp the explosion, sound and camera shake appear only when the camera lies within
		// 200 on x and within -260 to 40 on z of the structure. The structure and its marker are
		// removed either way.
		if(hp<=0){
			cam_f_x=Mathf.Abs(my_camera.transform.position.x-this.transform.position.x);
			cam_f_z=my_camera.transform.position.z-this.transform.position.z;
			if((cam_f_x<200)&&(cam_f_z>-260)&&(cam_f_z<40)){
				Instantiate(exp, (this.transform.position + new Vector3(0,10,0)), Quaternion.Euler(0,0,0));
				Instantiate(sound_exp, this.transform.position, Quaternion.Euler(0,0,0));
		    	GameObject.Find("camera").SendMessage("set_quake",10);}
			Destroy(this.gameObject);
			Destroy(my_under_obj);
		}
	}
	public virtual RaycastHit my_ray (Vector3 start_pos, Vector3 dir, float dist) {
		Debug.DrawRay(start_pos,((start_pos+dir-start_pos).normalized*dist),Color.white);
		Debug.DrawRay(start_pos,((start_pos+dir-start_pos).normalized*0.1f),Color.blue);
		RaycastHit hit = new RaycastHit();
		Physics.Raycast(start_pos, (start_pos+dir-start_pos).normalized, out hit, dist);
		return hit;
	}
	public virtual void damage (float value) {
		allow_map = 1;
		hp = hp-value;
	}
	public virtual void OnGUI () {
		GUI.depth = 1000;
		if((show_second_scale==1)&&(hp>0)&&(hp<max_hp)){
			// Bar width follows hp/max_hp, pinned at its left edge, and the GUI matrix is restored
			// afterwards so later drawing is unscaled.
			GUIUtility.ScaleAroundPivot(new Vector2(hp/max_hp,1), new Vector2(second_hp_scale_coord.x,second_hp_scale_coord.y));
			GUI.DrawTexture(new Rect(second_hp_scale_coord.x,second_hp_scale_coord.y,second_hp_scale_width,second_hp_scale_height),second_hp_image);
			GUI.matrix = Matrix4x4.identity; 
		}
		if(allow_map==1){
			  // The 7x7 mark at the cached minimap position appears once damage or on_minimap has
			  // set allow_map.
			  GUI.DrawTexture(new Rect(me_on_minimap_x,me_on_minimap_y,7,7),on_map);
		}
	}
	public virtual void OnMouseOver () {
		// Right-clicking the structure assigns it as the target of every selected spider and
		// worker.
		if((this.enabled)&&(Input.GetMouseButtonDown(1))){
			all_units = GameObject.FindGameObjectsWithTag ("unit");
			i=0;
			while(i < all_units.Length){
				if (all_units[i].name=="spider"){
					spider2_s = all_units[i].GetComponent("spider_s") as spider_s;
					if (spider2_s.select==1){
						spider2_s.enemy=this.gameObject;
						spider2_s.click_on_enemy = 1;
						spider2_s.force_point = 0;
					}
				}
				if (all_units[i].name=="worker"){
					worker2_s = all_units[i].GetComponent("worker_s") as worker_s;
					if (worker2_s.select==1){
						worker2_s.enemy=this.gameObject;
						worker2_s.click_on_enemy = 1;
					}
				}
				i=i+1;
			}
		}
	}
	public virtual void on_minimap () {
		allow_map = 1;
	}
	public virtual void pause () {
		enabled = false;
	}
	public virtual void play () {
		enabled = true;
	}
	public virtual void Main () {}
}
