/*
 * A building placement marker follows the mouse over the ground until a left click fixes it. While
 * following, it turns red if any tagged object lies within 40 horizontal units or the ground hit
 * point is above 0.3 high. Once placed, it sends its host worker to the spot. When that worker
 * comes within 20 units, FixedUpdate destroys the worker and the marker grows taller each physics
 * step until its y scale reaches 1, then spawns electro and destroys itself. A right click before
 * placement refunds 700 money and removes the marker.
 */
using UnityEngine; 
using System.Linq;

[System.Serializable]
public partial class electro_on_button_s : MonoBehaviour
{
  private Ray world_ray_start;
  private RaycastHit world_ray_hit;
  private GameObject my_camera;
  public GameObject electro;
  private GameObject[] all_obj;
  private int i;

  /// <summary>
  /// 0 while the marker follows the mouse, 1 once placed. All of Update's work past the progress
  /// bar position runs only while this is 0.
  /// </summary>
  private int end_pos = 0;
  
  private cursor_s cursor_s;
  
  private GameObject[] all_units;
  
public GameObject ef;
  
private GameObject[] all_buttons;

public Texture2D second_hp_image;

public Vector3 second_hp_scale_coord = Vector3.zero;
public float second_hp_scale_width = 0;
public float second_hp_scale_height = 0;

/// <summary>
/// Frame counter: viewport visibility is rechecked only every 31st frame.
/// </summary>
int second_hp_rel = 0;

/// <summary>
/// 1 when the last check found the position strictly inside the viewport. It gates both the bar
/// coordinate math and the drawing in OnGUI.
/// </summary>
int show_second_scale = 0;

/// <summary>
/// Rises by speed each physics step of construction. With max_hp at 1 it is directly the bar's fill
/// fraction.
/// </summary>
float hp = 0;
float max_hp = 1;

/// <summary>
/// Per-step gain for both hp and y scale. Starting from 0.1, the scale reaches 1 after about 300
/// physics steps.
/// </summary>
float speed = 0.003f;

/// <summary>
/// Set by get_host. It is skipped by the blocking check and ordered to the site on placement.
/// </summary>
GameObject my_host;

/// <summary>
/// Becomes 1 once the bound worker arrived and was consumed; growth waits for it.
/// </summary>
int start_build = 0;

/// <summary>
/// The worker bound to this site, taken from my_host on placement or set in OnMouseOver by a right
/// click.
/// </summary>
worker_s worker_s = null;
worker_s worker_s2 = null;

public GameObject mesh;

base_vars_s base_vars_s;

int allow_rel = 0;

public GameObject sound_build_start;

string lang;

  public virtual void Start()
  {
    lang = PlayerPrefs.GetString("lang");
    my_camera = GameObject.Find("camera");
    cursor_s = GameObject.Find("gui_drawer").GetComponent<cursor_s>() as cursor_s;
    // Raised while placing; both placement and cancelling set it back to 0.
    cursor_s.before_build = 1;
    // Bar is 15% of screen width and 3% of that tall, so a 1920 wide screen gives 288 by 8.64
    // pixels.
    second_hp_scale_width = Screen.width*0.15f;
    second_hp_scale_height = second_hp_scale_width*0.03f;

    // Collider stays off while following so the placement ray cannot hit the marker itself. It is
    // switched on at placement, which also lets OnMouseOver receive clicks.
    this.collider.enabled = false;
    
    base_vars_s = GameObject.Find("base_vars").GetComponent<base_vars_s>() as base_vars_s;
  }

  public virtual void Update()
  {
    
    
    // Zeroed each frame so the check below can tell whether this frame already computed a viewport
    // point.
    second_hp_scale_coord = Vector3.zero;
    
    
    second_hp_rel += 1;
    if(second_hp_rel > 30)
    {
    	second_hp_rel = 0;
    	
    	second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(this.transform.position);
		
		// Bounds are strict, so a point exactly on a viewport edge counts as hidden.
		if(second_hp_scale_coord.x <= 0 || second_hp_scale_coord.x >= 1 || second_hp_scale_coord.y <= 0 || second_hp_scale_coord.y >= 1) show_second_scale = 0;
		else show_second_scale = 1;

    }
    
    
    if(show_second_scale == 1)
    {
    	
    	// On frames between visibility checks the point is recomputed here, so the bar tracks the
    	// object every frame.
    	if(second_hp_scale_coord == Vector3.zero) second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(this.transform.position);
    	
    	// Viewport to GUI pixels. x is centred by half the bar width; y is flipped for GUI's
    	// top-left origin and lifted 50 pixels. Viewport (0.5, 0.5) on 1920x1080 with a 288 bar
    	// gives (816, 490).
    	second_hp_scale_coord.x = second_hp_scale_coord.x*Screen.width;
    	second_hp_scale_coord.x = second_hp_scale_coord.x-second_hp_scale_width/2;
    	
    	second_hp_scale_coord.y = second_hp_scale_coord.y*Screen.height;
    	second_hp_scale_coord.y = Screen.height-second_hp_scale_coord.y;
    	second_hp_scale_coord.y = second_hp_scale_coord.y-50;
    
    }
  

    if(end_pos == 0)
    {

                // Every frame while placing, all units get reset_click then unselected, and worker
                // buttons are destroyed.
                all_units = GameObject.FindGameObjectsWithTag("unit");
                       for(i = 0; i < all_units.Length; i++)
                       { 
                       	all_units[i].SendMessage("reset_click");
                       all_units[i].SendMessage("unselected");
                       }

                 all_buttons = GameObject.FindGameObjectsWithTag("worker_buttons");
                       for(i = 0; i < all_buttons.Length; i++)
                       { 
                       Destroy(all_buttons[i]);
                       }

	    world_ray_start = my_camera.camera.ScreenPointToRay(Input.mousePosition);

	    // Only x and z follow the hit point; the marker keeps its own height. On a miss it stays
	    // put and world_ray_hit keeps its previous value.
	    if(Physics.Raycast(world_ray_start.origin,world_ray_start.direction,out world_ray_hit,10000))
	    {
	    
	    transform.position = new Vector3(world_ray_hit.point.x, transform.position.y, transform.position.z);
	    transform.position = new Vector3(transform.position.x, transform.position.y, world_ray_hit.point.z);
	    }
	    
	    // Candidate blockers are gathered from seven tags, including Player, which placed sites
	    // receive below.
	    all_obj = GameObject.FindGameObjectsWithTag("for_allow");
	    
        all_obj = all_obj.Concat(GameObject.FindGameObjectsWithTag("unit")).ToArray();
	    
        all_obj = all_obj.Concat(GameObject.FindGameObjectsWithTag("enemy")).ToArray();
	    
	    all_obj = all_obj.Concat(GameObject.FindGameObjectsWithTag("building")).ToArray();
	    all_obj = all_obj.Concat(GameObject.FindGameObjectsWithTag("enemy_building")).ToArray();
	    all_obj = all_obj.Concat(GameObject.FindGameObjectsWithTag("smeltery")).ToArray();
	    
	    all_obj = all_obj.Concat(GameObject.FindGameObjectsWithTag("Player")).ToArray();
	    

	    var blocked = 0;
	    // Distance is measured in x and z only. The marker itself, its host and objects named
	    // Terrain, no_cycle or camera never block.
	    for(i = 0; i < all_obj.Length; i++)
	    {
	    //если растояние между объектом и активной кнопкой меньше 40, кнопка не активна
	    if(all_obj[i].gameObject != this.gameObject&&all_obj[i].gameObject.name != "Terrain"&&all_obj[i].gameObject.name != "no_cycle"&&all_obj[i].gameObject.name != "camera"&&all_obj[i] != my_host&&Vector2.Distance(new Vector2(all_obj[i].transform.position.x,all_obj[i].transform.position.z),new Vector2(this.transform.position.x,this.transform.position.z)) < 40)
	    {
	    	blocked = 1;

	    }
	    
	    }
	    
	    // Ground hit points above 0.3 height also block placement.
	    if(world_ray_hit.point.y>0.3f) blocked = 1;
	    
	    if(blocked == 1)
	    mesh.renderer.material.color = new Color(1,0,0,1);
	    else
	    mesh.renderer.material.color = new Color(1,1,1,1);
	    	
	    
        if(Input.GetMouseButtonDown(0))
        {
        
        
        
        //если растояние между объектом и активной кнопкой меньше 40, кнопка не активирована
        
        	if(blocked == 0)
        	{
	    	// From here Update stops acting. The y scale drops to 0.1 as the construction starting
	    	// height.
	    	end_pos = 1;
	    
	    var new_size_y =  0.1f;
	    transform.localScale = new Vector3(transform.localScale.x, new_size_y, transform.localScale.z);
        
        ((GameObject) Instantiate(ef,this.transform.position,this.transform.rotation)).transform.parent = this.transform;
        
        Instantiate(sound_build_start,this.transform.position,Quaternion.Euler(0,0,0));
                
                cursor_s.before_build = 0;

                // Other markers' blocking check includes the Player tag, so a placed site keeps
                // later ones 40 units away.
                gameObject.tag = "Player";//тег для игрока

                this.collider.enabled = true;
                
                //если есть хозяин
                if(my_host != null)
                {//создание целей для хозяина(рабочего)
                

                worker_s = my_host.GetComponent<worker_s>() as worker_s;
                  
                	worker_s.build_id = this.gameObject;
                worker_s.to_build = 1;

                  
              	        worker_s.force_point = 1;
              	        worker_s.to_x = transform.position.x;
              	        worker_s.to_z = transform.position.z;
              	        //позиция цели
              	        worker_s.target_coord.x = transform.position.x;
              	        worker_s.target_coord.z = transform.position.z;
              	        
              	        worker_s.to_free_x = 0;
              	        worker_s.to_free_z = 0;
              	        
              	        worker_s.rot_time = 2;
              	        worker_s.move = 1;
              	        

                worker_s.start_drill = 0;
                worker_s.min_dist_from_coord = 5;
                worker_s.mine = null;
                worker_s.smeltery_s = null;
                worker_s.go_to_smeltery = 0;
                
                }
              
        	}
        	else
        	{
        		// A blocked click only shows a message, in English when lang is eng and otherwise
        		// in Russian.
        		if(lang == "eng")
        		{
        		GameObject.Find("gui_drawer").SendMessage("show_text","KEEP DISTANCE!");

        		}
        		else
        		{
        		GameObject.Find("gui_drawer").SendMessage("show_text","Нужно больше места!");
        		
        		}
        	}
        
        }

            //отмена строительства
            if(Input.GetMouseButtonDown(1))
            {
                // Cancelling works whether or not the spot is blocked, and only before placement.
                base_vars_s.money += 700;

                Destroy(this.gameObject);
          
                cursor_s.before_build = 0;
            }

    }

  }
  
  public virtual void  FixedUpdate()
  {
  //рабочий дошёл до места, он расходуется и строительство начинается
            if(start_build == 0&&worker_s!=null&&worker_s.build_id == this.gameObject)
            {
            if(Vector2.Distance(new Vector2(this.transform.position.x,this.transform.position.z),new Vector2(worker_s.transform.position.x,worker_s.transform.position.z)) < 20)
            {
					// Every worker still heading here and not unloading is released: it stops in
					// place with its target set to its own position.
					all_units = GameObject.FindGameObjectsWithTag("unit");
					
					for(i = 0; i < all_units.Length; i++)
					{
						if(all_units[i].name == "worker")
						{
							//только для рабочего
							worker_s2 = all_units[i].GetComponent<worker_s>() as worker_s;
							
							
	                	  if(worker_s2.in_unload == 0&&worker_s2.to_build == 1&&worker_s2.build_id == this.gameObject)
	                	  {
	                	          worker_s2.to_build = 0;
	                	          worker_s2.build_id = null;

	                	          //сброс времени останова
	                	          worker_s2.target_coord.x = worker_s2.transform.position.x;
	                	          worker_s2.target_coord.z = worker_s2.transform.position.z;
	                	          worker_s2.min_dist_from_coord = 3;
	                	          worker_s2.move = 0;

	                	  }
							
						}
					
					}
            
            // The bound worker is consumed along with its my_under_obj, and construction begins.
            Destroy(worker_s.my_under_obj);
            
   	        Destroy(worker_s.gameObject);
   	        
   	        start_build = 1;
   	        
            }
            }

        if(end_pos == 1 && start_build == 1)
        
        {
        	
        	// hp starts at 0 while scale starts at 0.1, so when the scale hits 1 after about 300
        	// steps, hp is about 0.9.
        	if(this.transform.localScale.y < 1)
        	{
			hp += speed;
        	
        	var new_val = this.transform.localScale.y+speed*1;
	    	transform.localScale = new Vector3(transform.localScale.x, new_val, transform.localScale.z);
    	    }
    	    else
    	    {
    	    	// Finished: the electro prefab replaces this object. Workers sent here meanwhile
    	    	// through OnMouseOver are released again before the destroy.
    	    	Instantiate(electro,this.transform.position,Quaternion.Euler(0,0,0));
    	    	
		all_units = GameObject.FindGameObjectsWithTag("unit");
		
		for(i = 0; i < all_units.Length; i++)
		{
			if(all_units[i].name == "worker")
			{
				//только для рабочего
				worker_s2 = all_units[i].GetComponent<worker_s>() as worker_s;
				
				
        	  if(worker_s2.in_unload == 0&&worker_s2.to_build == 1&&worker_s2.build_id == this.gameObject)
        	  {
        	          worker_s2.to_build = 0;
        	          worker_s2.build_id = null;

        	          //сброс времени останова
        	          worker_s2.target_coord.x = worker_s2.transform.position.x;
        	          worker_s2.target_coord.z = worker_s2.transform.position.z;
        	          worker_s2.min_dist_from_coord = 3;
        	          worker_s2.move = 0;

        	  }
				
			}

		}

		Destroy(gameObject);
    	    }
      
      }

  }
  
  
  
  
  public virtual void OnGUI()
  
  {
  
  // A higher GUI depth draws further back, behind lower-depth GUI.
  GUI.depth = 1000;
  
  // hp stays 0 until construction starts, so no bar shows while placing.
  if(hp != 0&&show_second_scale == 1)//масштаб хп
  {
  
  // Scales horizontally by hp/max_hp around the bar's top-left corner, so the bar fills rightward.
  // The matrix is reset afterwards so later GUI is unscaled.
  GUIUtility.ScaleAroundPivot(new Vector2(hp/max_hp,1),new Vector2(second_hp_scale_coord.x,second_hp_scale_coord.y));
            
	GUI.DrawTexture(new Rect(second_hp_scale_coord.x,second_hp_scale_coord.y,second_hp_scale_width,second_hp_scale_height), second_hp_image);
	
	GUI.matrix = Matrix4x4.identity;
  
  }

 
  }
  
  public virtual void get_host(GameObject obj)
  {
  	my_host = obj;

  }
  
  public virtual void  OnMouseOver()
  {
  	
  	var check = true;
  	
  	// Clicks are ignored while pause has disabled the component.
  	if(this.enabled == check)
  	{
  	if(Input.GetMouseButtonDown(1))
  {

                                all_units = GameObject.FindGameObjectsWithTag("unit");

                                        for(i = 0; i < all_units.Length; i++)
                                        {
                                                if(all_units[i].name == "worker")
                                                {
                                                
                                                worker_s2 = all_units[i].GetComponent<worker_s>() as worker_s;

                                                // Each selected worker that is not unloading is sent
                                                // here with to_build and build_id set. The last one
                                                // in the loop becomes this.worker_s for the arrival
                                                // check.
                                                if(worker_s2.select == 1&&worker_s2.in_unload == 0)
                                                {

                                                worker_s2.enemy = gameObject;



                                                worker_s2.rot_time = 1;
                                                worker_s2.move =  1;
                                                
                                        worker_s2.target_coord.x = this.transform.position.x;
                                        worker_s2.target_coord.z = this.transform.position.z;

                                        //отменить самостоятельные движения
                                        worker_s2.force_point = 1;
                                          worker_s2.to_free_x = 0;
			              worker_s2.to_free_z = 0;

			              worker_s2.min_dist_from_coord = 10;
			              
			              worker_s2.to_build = 1;
			              worker_s2.build_id = this.gameObject;
			              
                                      this.worker_s = worker_s2;

                                        }
                                                }
                                        }
                                        }
  	}
  }
  
  /// <summary>
  /// Disabling stops Update, FixedUpdate and OnGUI until play re-enables the component.
  /// </summary>
  public virtual void pause()
  {
  	this.enabled = false;
  }
  
  public virtual void play()
  {
    this.enabled = true;
  }
}
