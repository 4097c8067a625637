/*
 * Builds a spider-like unit from chosen parts when it starts, then each step aims its cannon,
 * animates a selection ring, handles a debug level-up and draws an info panel and minimap icon.
 * Start hides every child renderer, shows one body and six legs picked by the selected_* indices,
 * spawns a cannon prefab at an offset for the body, and adds each part's bonus to hp; that total
 * then sets max_hp, the unit's scale, the ring size and the first experience threshold.
 * FixedUpdate and OnGUI depend on the ring instance, cannon mesh and screen rectangles that Start
 * sets up. Selection is shared with other "unit"-tagged objects through SendMessage calls to
 * unselected, using the select and was_click flags.
 */
using UnityEngine;

[System.Serializable]
public class spider_before_move : MonoBehaviour {

	//param select - нужен для определения было ли нажатие на спайдер
    public int select = 0;
    /// <summary>
    /// OnMouseDown sets this to 1 and only reset_click clears it; while it is 1, unselected leaves
    /// select unchanged.
    /// </summary>
    private int was_click = 0;

   	/// <summary>
   	/// Refilled on every click without Shift, so units tagged later are still reached.
   	/// </summary>
   	private GameObject[] all_units;
   	private int i;

	//Select_отображение под роботом
	public GameObject under_obj;
	/// <summary>
	/// Ring instance spawned in Start; FixedUpdate moves and scales it every step.
	/// </summary>
	private GameObject my_under_obj;
	/// <summary>
	/// Any inspector value is overwritten in Start with five times the unit's final scale.
	/// </summary>
	public float under_obj_size = 0;
	/// <summary>
	/// Current ring scale, eased toward under_obj_size or zero in FixedUpdate.
	/// </summary>
	private float curr_under_obj_scale = 0;

	//Получение скрипта Дисплея карты
	private minimap_s  minimap_s;
	//Иконка карты
	public Texture2D on_map;


	// grafic, animation
	public GameObject robo0_body;
    /// <summary>
    /// Each roboN group is one visual variant; Start enables variant N of a slot when that slot's
    /// selected_* value equals N.
    /// </summary>
    public GameObject robo0_leg1;
    public GameObject robo0_leg2;
    public GameObject robo0_leg3;
    public GameObject robo0_leg4;
    public GameObject robo0_leg5;
    public GameObject robo0_leg6;

    public GameObject robo1_body;
    public GameObject robo1_leg1;
    public GameObject robo1_leg2;
    public GameObject robo1_leg3;
    public GameObject robo1_leg4;
    public GameObject robo1_leg5;
    public GameObject robo1_leg6;

    public GameObject robo2_body;
    public GameObject robo2_leg1;
    public GameObject robo2_leg2;
    public GameObject robo2_leg3;
    public GameObject robo2_leg4;
    public GameObject robo2_leg5;
    public GameObject robo2_leg6;

    public GameObject robo3_body;
    public GameObject robo3_leg1;
    public GameObject robo3_leg2;
    public GameObject robo3_leg3;
    public GameObject robo3_leg4;
    public GameObject robo3_leg5;
    public GameObject robo3_leg6;

    public GameObject robo4_body;
    public GameObject robo4_leg1;
    public GameObject robo4_leg2;
    public GameObject robo4_leg3;
    public GameObject robo4_leg4;
    public GameObject robo4_leg5;
    public GameObject robo4_leg6;

    public GameObject robo5_body;
    public GameObject robo5_leg1;
    public GameObject robo5_leg2;
    public GameObject robo5_leg3;
    public GameObject robo5_leg4;
    public GameObject robo5_leg5;
    public GameObject robo5_leg6;

    /// <summary>
    /// Used twice in Start: first to hide everything, then to find the cannon mesh after the cannon
    /// is spawned and parented.
    /// </summary>
    private Component[] renderers;
    private Renderer curr_rend;
    private int curr = 5;

    /// <summary>
    /// Valid values are 0 to 5, matching robo0 to robo5; any other value shows no mesh for that
    /// slot and adds no hp.
    /// </summary>
    public int selected_leg1;
    public int selected_leg2;
    public int selected_leg3;
    public int selected_leg4;
    public int selected_leg5;
    public int selected_leg6;
    /// <summary>
    /// Body bonus to hp is 0, 20, 40, 80, 160 or 250 for values 0 to 5.
    /// </summary>
    public int selected_body;
	/// <summary>
	/// Values 1 to 5 spawn cannon1 to cannon5; any other value spawns nothing and leaves attack at
	/// its default.
	/// </summary>
	public int selected_cannon;

	public GameObject cannon1;
	public GameObject cannon2;
    public GameObject cannon3;
    public GameObject cannon4;
    public GameObject cannon5;
    
    /// <summary>
    /// Offset from the unit's position, picked per body and cannon pair so the cannon sits on that
    /// body.
    /// </summary>
    private Vector3 add_coord;
    private GameObject my_cannon;
    
    public GameObject cannon_mesh;

    private float rot = 0;
    public GameObject target;
    /// <summary>
    /// Yaw in radians from Atan2, converted to degrees when applied.
    /// </summary>
    private float target_angle;

    //Health
    public float hp;

    // Use this for initialization
    void Start () {
		// Panel rectangles are fractions of the screen size, computed only here, so they match the
		// resolution at startup.
		exp_x = Screen.width * 0.4660006f;
		exp_y = Screen.height * 0.935995f;
		exp_width = Screen.width * 0.182f;
		exp_height = Screen.height * 0.054f;
		
		attack_x = Screen.width * 0.4680006f;
		attack_y = Screen.height * 0.8919956f;
		attack_width = Screen.width * 0.182f;
		attack_height = Screen.height * 0.034f;
		
		level_x = Screen.width * 0.4660006f;
		level_y = Screen.height * 0.8019968f;
		level_width = Screen.width * 0.184f;
		level_height = Screen.height * 0.034f;
		
		back_x = Screen.width * 0.3440003f;
		back_y = Screen.height * 0.7559974f;
		back_width = Screen.width * 0.3080003f;
		back_height = Screen.height * 0.2420001f;

		hp_scale_x = Screen.width * 0.4680006f;
		hp_scale_y = Screen.height * 0.845f;
		hp_scale_width = Screen.width * 0.180f;
		hp_scale_height = Screen.height * 0.034f;
		
		name_x = Screen.width * 0.3480003f;
		name_y = Screen.height * 0.7639973f;
		name_width = Screen.width * 0.3000003f;
		name_height = Screen.height * 0.028f;
        
       //Получение скрипта Дисплея карты
     	minimap_s = GameObject.Find("gui_drawer").GetComponent("minimap_s") as minimap_s;

       	// Its units_count gates the panel in OnGUI, so the panel only appears when exactly one
       	// unit is counted.
       	cursor_s = GameObject.Find("gui_drawer").GetComponent("cursor_s") as cursor_s;

        // Hiding every child renderer first means only the parts enabled below stay visible.
        renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
        foreach (Renderer curr_rend in renderers) {
            curr_rend.renderer.enabled = false;
        }
        
        
        // Leg bonus to hp is 0, 5, 15, 30, 60 or 100 for values 0 to 5; for example selected_leg1
        // = 3 shows robo3_leg1 and adds 30.
        if (selected_leg1 == 0) {
   			robo0_leg1.renderer.enabled = true;
   			hp += 0;
   		}
        if (selected_leg1 == 1) {
   			robo1_leg1.renderer.enabled = true;
   			hp += 5;
   		} 

        if (selected_leg1 == 2) {
   			robo2_leg1.renderer.enabled = true;
   			hp += 15;
   		} 

        if (selected_leg1 == 3) {
   			robo3_leg1.renderer.enabled = true;
   			hp += 30;
   		} 

        if (selected_leg1 == 4) {
   			robo4_leg1.renderer.enabled = true;
   			hp += 60;
   		} 
        if (selected_leg1 == 5) {
   			robo5_leg1.renderer.enabled = true;
   			hp += 100;
   		} 
        //----------------------------------------v2  
        if (selected_leg2 == 0) {
   			robo0_leg2.renderer.enabled = true;
   			hp += 0;
   		}
        if (selected_leg2 == 1) {
   			robo1_leg2.renderer.enabled = true;
   			hp += 5;
   		} 
        if (selected_leg2 == 2) {
   			robo2_leg2.renderer.enabled = true;
   			hp += 15;
   		} 
        if (selected_leg2 == 3) {
   			robo3_leg2.renderer.enabled = true;
   			hp += 30;
   		} 

        if (selected_leg2 == 4) {
   			robo4_leg2.renderer.enabled = true;
   			hp += 60;
   		} 
        if (selected_leg2 == 5) {
   			robo5_leg2.renderer.enabled = true;
   			hp += 100;
   		} 
        //----------------------------------v3
        if (selected_leg3 == 0) {
   			robo0_leg3.renderer.enabled = true;
   			hp += 0;
   		}
        if (selected_leg3 == 1) {
   			robo1_leg3.renderer.enabled = true;
   			hp += 5;
   		} 
        if (selected_leg3 == 2) {
   			robo2_leg3.renderer.enabled = true;
   			hp += 15;
   		} 
        if (selected_leg3 == 3) {
   			robo3_leg3.renderer.enabled = true;
   			hp += 30;
   		} 

        if (selected_leg3 == 4) {
   			robo4_leg3.renderer.enabled = true;
   			hp += 60;
   		} 
        if (selected_leg3 == 5) {
   			robo5_leg3.renderer.enabled = true;
   			hp += 100;
   		} 
        //----------------------v4
        if (selected_leg4 == 0) {
   			robo0_leg4.renderer.enabled = true;
   			hp += 0;
   		}
        if (selected_leg4 == 1) {
   			robo1_leg4.renderer.enabled = true;
   			hp += 5;
   		} 
        if (selected_leg4 == 2) {
   			robo2_leg4.renderer.enabled = true;
   			hp += 15;
   		} 
        if (selected_leg4 == 3) {
   			robo3_leg4.renderer.enabled = true;
   			hp += 30;
   		} 

        if (selected_leg4 == 4) {
   			robo4_leg4.renderer.enabled = true;
   			hp += 60;
   		} 
        if (selected_leg4 == 5) {
   			robo5_leg4.renderer.enabled = true;
   			hp += 100;
   		} 
        //----------------------v5
        if (selected_leg5 == 0) {
   			robo0_leg5.renderer.enabled = true;
   			hp += 0;
   		}
        if (selected_leg5 == 1) {
   			robo1_leg5.renderer.enabled = true;
   			hp += 5;
   		} 
        if (selected_leg5 == 2) {
   			robo2_leg5.renderer.enabled = true;
   			hp += 15;
   		} 
        if (selected_leg5 == 3) {
   			robo3_leg5.renderer.enabled = true;
   			hp += 30;
   		} 

        if (selected_leg5 == 4) {
   			robo4_leg5.renderer.enabled = true;
   			hp += 60;
   		} 
        if (selected_leg5 == 5) {
   			robo5_leg5.renderer.enabled = true;
   			hp += 100;
   		} 
        //-------------------------v6
        if (selected_leg6 == 0) {
   			robo0_leg6.renderer.enabled = true;
   			hp += 0;
   		}
        if (selected_leg6 == 1) {
   			robo1_leg6.renderer.enabled = true;
   			hp += 5;
   		} 
        if (selected_leg6 == 2) {
   			robo2_leg6.renderer.enabled = true;
   			hp += 15;
   		} 
        if (selected_leg6 == 3) {
   			robo3_leg6.renderer.enabled = true;
   			hp += 30;
   		} 

        if (selected_leg6 == 4) {
   			robo4_leg6.renderer.enabled = true;
   			hp += 60;
   		} 
        if (selected_leg6 == 5) {
   			robo5_leg6.renderer.enabled = true;
   			hp += 100;
   		} 
        //-------------------------
        if (selected_body == 0) {
   			// Example total with base hp 0: six legs at 2 give 90, body 3 gives 80 and cannon 2
   			// gives 12, so hp ends at 182.
   			robo0_body.renderer.enabled = true;
   			hp += 0;
   		}
        if (selected_body == 1) {
   			robo1_body.renderer.enabled = true;
   			hp += 20;
   		} 
        if (selected_body == 2) {
   			robo2_body.renderer.enabled = true;
   			hp += 40;
   		} 

        if (selected_body == 3) {
   			robo3_body.renderer.enabled = true;
   			hp += 80;
   		} 
        if (selected_body == 4) {
   			robo4_body.renderer.enabled = true;
   			hp += 160;
   		} 
        if (selected_body == 5) {
   			robo5_body.renderer.enabled = true;
   			hp += 250;
   		} 
        //------------------------- cannon
        if (selected_cannon==1){
        	// Offsets differ per body because each body mesh has a different mount height and
        	// depth.
        	if (selected_body == 0) add_coord = new Vector3(0,-0.5f,0);
		    if (selected_body == 1) add_coord = new Vector3(0,1,0);
		    if (selected_body == 2) add_coord = new Vector3(0,1,0); 

		    if (selected_body == 3) add_coord = new Vector3(0,1.3f,0); 
		    if (selected_body == 4) add_coord = new Vector3(0,1.6f,0); 
		    if (selected_body == 5) add_coord = new Vector3(0,1.3f,0); 
       		my_cannon = (GameObject)Instantiate(cannon1, transform.position  + add_coord, Quaternion.Euler(0, 0, 0));
            hp += 7;
            // Attack is assigned, not added, so only the chosen cannon sets it.
            this.attack = 5;

        }

        if (selected_cannon==2){
        	if (selected_body == 0) add_coord = new Vector3(0,2,0);
		    if (selected_body == 1) add_coord = new Vector3(0,4,0);
		    if (selected_body == 2) add_coord = new Vector3(0,3.6f,-2.5f); 
		    if (selected_body == 3) add_coord = new Vector3(0,5,-1.4f); 
		    if (selected_body == 4) add_coord = new Vector3(0,4.6f,0); 
		    if (selected_body == 5) add_coord = new Vector3(0,4.5f,-1); 
       		my_cannon = (GameObject)Instantiate(cannon2, transform.position  + add_coord, Quaternion.Euler(0, 0, 0));
            hp += 12;
            attack = 12;

        }

        if (selected_cannon==3){
        	if (selected_body == 0) add_coord = new Vector3(0,2,0.5f);
		    if (selected_body == 1) add_coord = new Vector3(0,4,1);
		    if (selected_body == 2) add_coord = new Vector3(0,3.6f,-2); 
		    if (selected_body == 3) add_coord = new Vector3(0,4.7f,- 1.2f); 
		    if (selected_body == 4) add_coord = new Vector3(0,4.6f, 0.3f); 
		    if (selected_body == 5) add_coord = new Vector3(0,4.5f,-1); 
       		my_cannon = (GameObject)Instantiate(cannon3, transform.position  + add_coord, Quaternion.Euler(0, 0, 0));
            hp += 20;
            attack = 20;

        }

        if (selected_cannon==4){
        	if (selected_body == 0) add_coord = new Vector3(0,2,0.5f);
		    if (selected_body == 1) add_coord = new Vector3(0,4,0.8f);
		    if (selected_body == 2) add_coord = new Vector3(0,3.6f,-2.3f); 
		    if (selected_body == 3) add_coord = new Vector3(0,4.3f,- 1.2f); 
		    if (selected_body == 4) add_coord = new Vector3(0,4.3f, 0.3f); 
		    if (selected_body == 5) add_coord = new Vector3(0,4.5f,-1); 
       		my_cannon = (GameObject)Instantiate(cannon4, transform.position  + add_coord, Quaternion.Euler(0, 0, 0));
            hp += 40;
            attack = 40;

        }

        if (selected_cannon==5){
        	if (selected_body == 0) add_coord = new Vector3(0,-0.5f,0);
		    if (selected_body == 1) add_coord = new Vector3(0,1,0);
		    if (selected_body == 2) add_coord = new Vector3(0,1,-2.7f); 
		    if (selected_body == 3) add_coord = new Vector3(0,1.3f,0); 
		    if (selected_body == 4) add_coord = new Vector3(0,1.6f,0); 
		    if (selected_body == 5) add_coord = new Vector3(0,1.3f,0); 

       		my_cannon = (GameObject)Instantiate(cannon5, transform.position  + add_coord, Quaternion.Euler(0, 0, 0));
       		
            hp += 80;
            attack = 60;

        }

        // The cannon is parented to robo0_body whichever body is shown, so it follows that
        // transform; if robo0_body lies under this unit, the renderer search below can reach the
        // cannon.
        if (my_cannon != null) my_cannon.transform.parent = robo0_body.transform;

       
        // Instantiated roots get a "(Clone)" suffix, so this matches objects named exactly cannon1
        // to cannon5, such as children inside the prefab; if several match, the last one wins.
        renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
        foreach (Renderer curr_rend in renderers) {
            if (curr_rend.renderer.gameObject.name == "cannon1" ||
            	curr_rend.renderer.gameObject.name == "cannon2" ||
            	curr_rend.renderer.gameObject.name == "cannon3" ||
            	curr_rend.renderer.gameObject.name == "cannon4" ||
            	curr_rend.renderer.gameObject.name == "cannon5") { 
            		cannon_mesh = curr_rend.renderer.gameObject;

            }
        }
 
		//pivot
        target = GameObject.Find("target");

       	// Scale resets to 0.3 and grows by hp/1000 per axis; with hp 182 it becomes 0.482.
       	transform.localScale = new Vector3(0.3f,0.3f,0.3f);
		
 		transform.localScale = transform.localScale+new Vector3(hp/1000, hp/1000,hp/1000);

		
		// The ring starts 1.6 units below at zero scale, so it is invisible until FixedUpdate
		// grows it.
		my_under_obj = (GameObject)Instantiate(under_obj,transform.position-new Vector3(0,1.6f,0),Quaternion.Euler(0,0,0));
		my_under_obj.transform.localScale = Vector3.zero;

       	// With scale 0.482 the ring's target size is 2.41.
       	under_obj_size = transform.localScale.x * 5;
        // This 180° turn comes after the cannon is parented, so the cannon turns with the body.
        transform.Rotate(0,180,0);

        // max_hp is fixed from the built total; need_exp is half of it rounded up, so 182 gives
        // 91.
        max_hp = hp;
        need_exp = Mathf.Ceil(max_hp/2);
    }
    
    void FixedUpdate () {

        // The aim target is looked up by name every step, replacing the "target" object found in
        // Start.
        target = GameObject.Find("Cylinder");
        if (cannon_mesh != null) {
            rot +=3;
            if (target != null ){
            // Atan2(dx, dz) gives yaw from +z; dx and dz run from target to cannon, so adding 180°
            // turns the mesh toward the target. If the target is straight along +x, Atan2 gives
            // -90°, and adding 180° gives 90°. The 270° X tilt orients the mesh.
            target_angle = Mathf.Atan2(cannon_mesh.transform.position.x - target.transform.position.x, cannon_mesh.transform.position.z - target.transform.position.z);

            cannon_mesh.transform.rotation = Quaternion.Euler(270,target_angle * 57.29578f + 180,0);
            }
        }

        //Select_отображение под роботом
     	my_under_obj.transform.position = transform.position + new Vector3(0,0.2f,0);
     	// The scale is applied before this step's easing, so the ring lags one step. Each step
     	// closes a fifth of the gap: from 0 toward 2.41 it goes 0.482, then 0.868, and so on
     	// without ever reaching it exactly.
     	my_under_obj.transform.localScale = new Vector3(curr_under_obj_scale,curr_under_obj_scale,curr_under_obj_scale);

    	//Анимация под юнитом (появление/ затухание)
    	if (select == 1)
     		curr_under_obj_scale -= (curr_under_obj_scale - under_obj_size ) / 5 ;
     	else curr_under_obj_scale -= (curr_under_obj_scale - 0 ) / 5 ;
     	
     	// Holding space adds 10 exp per fixed step; when exp passes need_exp (strictly greater) it
     	// resets to 0 and any excess is lost.
     	if (Input.GetKey("space")){
     		curr_exp += 10; 
     		if (curr_exp > need_exp){
     		curr_exp = 0;
			level += 1;
     		// With need_exp 91, the next threshold is 91 + 46 = 137.
     		need_exp += Mathf.Ceil(need_exp* 0.5f);
     		// max_hp grows by 15% rounded up (182 becomes 210), but hp itself is not raised, so
     		// the bar shows less than full after a level-up.
     		max_hp += Mathf.Ceil(max_hp* 0.15f);
     		// Attack grows the same way: 12 becomes 12 + 2 = 14.
     		attack += Mathf.Ceil(attack* 0.15f);
     		}
 		}
	 }

	/// <summary>
	/// Called from other scripts by name; it sets the flag without touching was_click.
	/// </summary>
	public void selected()
	{
		select = 1;
	}
	
	/// <summary>
	/// Receives the SendMessage broadcast from OnMouseDown on any unit.
	/// </summary>
	public void unselected()
	{
		//если последний клик был не на этом юните - то теперь не(не очень адекватно работает)
		if (was_click == 0){
		select = 0;
		}
	}
	
	/// <summary>
	/// Without LeftShift, every "unit" is told to deselect, including this one; select is set again
	/// afterward, so the clicked unit always ends up selected. With Shift held, other units keep
	/// their selection.
	/// </summary>
	public void OnMouseDown() {
		was_click =1;
		if (!Input.GetKey(KeyCode.LeftShift)){
			all_units = GameObject.FindGameObjectsWithTag("unit");
	   		for (i = 0; i < all_units.Length; i++)
	   			all_units[i].SendMessage("unselected");
   		}
		select =1;
	}
	
	/// <summary>
	/// The only path that clears was_click, which lets a later unselected take effect.
	/// </summary>
	public void reset_click()
	{
		was_click =0;
	}
	
	
	//Отрисовка GUI при селекте
	
	private float back_x;
    /// <summary>
    /// Panel rectangles, all filled in Start from the screen size.
    /// </summary>
    private float back_y;
    private float back_width;
    private float back_height;
    
    private float hp_scale_x;
    private float hp_scale_y;
    private float hp_scale_width;
    private float hp_scale_height;

    private float name_x;
    private float name_y;
    private float name_width;
    private float name_height;
    
    public Texture2D gui_back;
    public Texture2D hp_scale;
    
    public GUIStyle base_font;
	public GUIStyle black_font;
	public GUIStyle black_font_sh;
	
	private float level_x;
    private float level_y;
    private float level_width;
    private float level_height;

	private float hp_x;
    private float hp_y;
    private float hp_width;
    private float hp_height;

	private float attack_x;
    private float attack_y;
    private float attack_width;
    private float attack_height;
    
	private float exp_x;
    private float exp_y;
    private float exp_width;
    private float exp_height;
    private cursor_s cursor_s;
    
    /// <summary>
    /// Sets the bar's full width, since the bar is drawn at hp / max_hp of its width.
    /// </summary>
    float max_hp;
    float level = 0;    
    float curr_exp = 0;
    float need_exp = 100;
    float attack;

    /// <summary>
    /// The panel is drawn only for a selected unit when exactly one unit is counted; the minimap
    /// icon is drawn every frame regardless.
    /// </summary>
    void OnGUI() {
    	if (select == 1 && cursor_s.units_count==1){
    		GUI.DrawTexture(new Rect (
            back_x, back_y, back_width, back_height), gui_back);
            // Horizontal scaling about the bar's top-left corner makes it shrink toward the left
            // as hp falls below max_hp.
            GUIUtility.ScaleAroundPivot(new Vector2(hp / max_hp, 1),
                new Vector2(hp_scale_x,hp_scale_y));
                
			GUI.DrawTexture(new Rect(
            hp_scale_x, hp_scale_y, hp_scale_width, hp_scale_height), hp_scale);
 
            // The matrix must be reset here, or the labels and icon below would also be squeezed.
            GUI.matrix = Matrix4x4.identity;

			// Drawn first and offset by (2, 1) as a shadow, then the black label is drawn over it.
			GUI.Label(new Rect(
			hp_scale_x+2, hp_scale_y+1, hp_scale_width, hp_scale_height), hp.ToString() + "/" + max_hp.ToString(),black_font_sh);

			GUI.Label(new Rect(
			hp_scale_x, hp_scale_y, hp_scale_width, hp_scale_height), hp.ToString() + "/" + max_hp.ToString(),black_font);

			GUI.Label(new Rect(
			name_x, name_y, name_width, name_height), "SPIDER - 323",base_font);
			
			GUI.Label(new Rect(
			level_x, level_y, level_width, level_height), "LEVEL: " + level.ToString(),base_font);

			GUI.Label(new Rect(
			attack_x, attack_y, attack_width, attack_height), "ATTACK: " + attack.ToString(),base_font);


			// The line break puts the ability note under the exp counter in the same label.
			GUI.Label(new Rect(
			exp_x, exp_y, exp_width, exp_height), "exp: " + curr_exp.ToString() + "/" + need_exp.ToString() + "\n no special ability",base_font);
		}

		// World x and z map onto the minimap with small factors; for example x = 1000 places the
		// 10×10 icon at map_x + 0.49 × map_width.
		GUI.DrawTexture(new Rect (

        	minimap_s.map_x+minimap_s.map_width*transform.position.x*0.00049f,
        	
        	minimap_s.map_y+minimap_s.map_height*transform.position.z*0.00048f, 
        	10, 10),
        
        
        on_map);
	}
}
