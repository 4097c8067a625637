/*
 * Runs an enemy structure that repairs itself slowly, shows a floating health bar while on screen,
 * marks itself on the minimap once damaged or revealed, and explodes when its health runs out.
 * Start creates a red marker object under it and caches the terrain size, minimap and camera.
 * FixedUpdate computes the screen positions that OnGUI draws from. A right-click on it sends every
 * selected spider and worker to attack it.
 */
using UnityEngine;
[System.Serializable]
public class enemy_electro_s : MonoBehaviour {
	public GameObject under_obj;
	private GameObject my_under_obj;
	public float under_obj_size;
	private float curr_under_obj_scale;
	private GameObject[] all_points;
	private float curr_enemy_rel = 0;
	private int i = 0;
	private RaycastHit vertical_ray;
	private enemy_s enemy_s;
	private int defence_full = 1;
	private int curr_attack_awaiting = 0;
	public float hp=1000;
	private float max_hp = 1000;
	public Texture2D second_hp_image;
	public Vector3 second_hp_scale_coord;
	public float second_hp_scale_width;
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
	public GameObject exp;
	private float cam_f_x;
	private float cam_f_z;
	public GameObject sound_exp;
	public virtual void Start () {
		// hp starts at max_hp whatever the Inspector sets for it.
		hp=max_hp;
		terr_size = Terrain.activeTerrain.terrainData.size.x;
		minimap_s = GameObject.Find("gui_drawer").GetComponent("minimap_s") as minimap_s;
		my_under_obj = Instantiate(under_obj, (this.transform.position + new Vector3(0,0.3f,0)), Quaternion.Euler(0,0,0)) as GameObject;
		my_under_obj.SendMessage("set_red");
		Vector3 temp_3v = my_under_obj.transform.position;
		temp_3v.y = -0.3f;
		my_under_obj.transform.position = temp_3v;
		my_under_obj.transform.localScale = new Vector3(under_obj_size,under_obj_size,under_obj_size);
		second_hp_scale_width = Screen.width*0.15f;
		second_hp_scale_height = second_hp_scale_width*0.03f;
		my_camera = GameObject.Find("camera");
	}
	public virtual void FixedUpdate () {
		if(hp<max_hp){
			// Repair adds repair_time per step, so hp can end above max_hp by less than one
			// repair_time.
			hp = hp+repair_time;
		}
		if(start_on_step==0){
			start_on_step=1;
			// The minimap position is worked out once, on the first step, and then reused. z is
			// subtracted from terr_size so that larger z lands higher on the map, whose GUI y
			// grows downward.
			me_on_minimap_x = (minimap_s.map_x + (minimap_s.map_width * this.transform.position.x * terr_size * 0.000000242f ));
			me_on_minimap_y = (minimap_s.map_y + (minimap_s.map_height * (terr_size - this.transform.position.z ) * terr_size * 0.00000024f ));
		}
		second_hp_scale_coord=new Vector3(0.0f,0.0f,0.0f);
		second_hp_rel++;
		// Visibility is rechecked only every 31st step, when the counter passes 30; between checks
		// show_second_scale keeps its last value.
		if(second_hp_rel>30){
			second_hp_rel=0;
			second_hp_scale_coord = my_camera.camera.WorldToViewportPoint (this.transform.position);
			if((second_hp_scale_coord.x>0)&&(second_hp_scale_coord.x<1)&&(second_hp_scale_coord.y>0)&&(second_hp_scale_coord.y<1)){
				show_second_scale=1;
			}
		else{show_second_scale=0;}
		
		}
		if(show_second_scale==1){
			// The coordinate is zeroed every step, so on steps without a check it is projected
			// again here.
			if(second_hp_scale_coord==Vector3.zero){second_hp_scale_coord = my_camera.camera.WorldToViewportPoint (this.transform.position);}
			// Viewport to GUI pixels: on a 1000x600 screen with the point at (0.5, 0.5), the bar
			// is 150 wide and starts at x=425, y=600-300-50=250.
			second_hp_scale_coord.x=second_hp_scale_coord.x*Screen.width;
			second_hp_scale_coord.x=second_hp_scale_coord.x-second_hp_scale_width/2;
			second_hp_scale_coord.y=second_hp_scale_coord.y*Screen.height;
			second_hp_scale_coord.y=Screen.height-second_hp_scale_coord.y;
			second_hp_scale_coord.y=second_hp_scale_coord.y-50;		
		}
		if(hp<=0){
			cam_f_x=Mathf.Abs(my_camera.transform.position.x-this.transform.position.x);
			cam_f_z=my_camera.transform.position.z-this.transform.position.z;
			// The explosion, sound and shake play only when the camera is near: within 200 on x,
			// with its z between 260 below and 40 above the structure.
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
			// Scaling x by hp/max_hp around the bar's left edge shortens it toward that edge, so
			// at hp 250 the bar is a quarter wide. The matrix is then reset so that later GUI
			// drawing is not scaled.
			GUIUtility.ScaleAroundPivot(new Vector2(hp/max_hp,1), new Vector2(second_hp_scale_coord.x,second_hp_scale_coord.y));
			GUI.DrawTexture(new Rect(second_hp_scale_coord.x,second_hp_scale_coord.y,second_hp_scale_width,second_hp_scale_height),second_hp_image);
			GUI.matrix = Matrix4x4.identity; 
		}
		if(allow_map==1){
			  GUI.DrawTexture(new Rect(me_on_minimap_x,me_on_minimap_y,7,7),on_map);
		}
	}
	public virtual void OnMouseOver () {
		// A right-click over the collider sets this object as the enemy of each selected spider
		// and worker; spiders also get force_point cleared.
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
