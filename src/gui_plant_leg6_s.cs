/*
 * The same leg selector as gui_plant_leg5_s, placed lower on the screen. It draws a base texture
 * with the leg image picked by curr_leg, dimmed while plant_s.process is above zero, and hit-tests
 * touches and, on Windows, the mouse in Update. press only acts when process is 0: it plays a
 * select sound, destroys every object tagged part_buttons and spawns six leg-part prefabs, each
 * pointed back at this button. This class only reads curr_leg and never assigns it.
 */
using UnityEngine;


[System.Serializable]
public class gui_plant_leg6_s : MonoBehaviour
{
	public Texture2D	button_image;				
	[HideInInspector]	public 	float 		touch_x;
	[HideInInspector]	public	float 		touch_y;
	[HideInInspector]	public 	float 		width;
	[HideInInspector]	public 	float 		height;
	[HideInInspector]	public 	float 		mask_width;
	[HideInInspector]	public 	float 		mask_height;
	[HideInInspector]	public	float		x;
	[HideInInspector]	public 	float		y;
	[HideInInspector]	public	float		mask_x;
	[HideInInspector]	public 	float		mask_y;
						private	float		scale=1;
						private float		test_x;
						private float		test_y;
						private float		test_width;
						private float		test_height;
	
	private	int				time;
	private int i;
	private float mouse_x,mouse_y;
	private int activate;
	public GameObject my_plant;
	
private plant_part_leg0_s plant_part_leg0_s;
private plant_part_leg1_s plant_part_leg1_s;
private plant_part_leg2_s plant_part_leg2_s;
private plant_part_leg3_s plant_part_leg3_s;
private plant_part_leg4_s plant_part_leg4_s;
private plant_part_leg5_s plant_part_leg5_s;
public int curr_leg;
public Texture2D image_leg0,image_leg1,image_leg2,image_leg3,image_leg4,image_leg5;

private GameObject[] all_parts;
public GameObject part_leg0,part_leg1,part_leg2,part_leg3,part_leg4,part_leg5;
	
private plant_s plant_s;
	
	
	
	public GameObject sound_select;
	
	public Texture2D image_leg0_rus;
	
	public void  Start ()
		{ 
			// With the stored language "rus", the localized texture replaces the first leg image
			// before OnGUI draws it.
			if(PlayerPrefs.GetString ("lang")=="rus")image_leg0=image_leg0_rus;
			x=Screen.width*0.5f;
			// A factor of 1 minus 0.112 sets this button nearer the bottom edge than the leg5
			// selector, which uses 1 minus 0.212.
			y=Screen.height*(1-0.1120043f);
			width=Screen.width*0.05600001f;
			height=Screen.height*0.08599997f;
			mask_width = Screen.width * 0.05600001f;
			mask_height = Screen.height * 0.08599997f;
			mask_x=x;
			mask_y=y;
			if (mask_width!=width)mask_x-=(mask_width-width)/2;
			if (mask_height!=height)mask_y-=(mask_height-height)/2;
			
			// The plant_s found here is read by OnGUI and press without a null check, so my_plant
			// must be set and carry that component.
			plant_s=my_plant.GetComponent("plant_s") as plant_s;
		}
	
	
	//-------------- FIND TOUCH OR MOUSE ON BUTTON --------------
	public void  Update ()
	{ 
		if(time<5)time++;
		// Detection waits until the fifth Update call, when time has reached 5, and stays on from
		// then.
		if(time==5)
		{
		mouse_x=Input.mousePosition.x;
		mouse_y=Screen.height-Input.mousePosition.y;
		
		//ТАЧ
		if(Input.touchCount>0) if(Input.GetTouch(0).phase==TouchPhase.Began)activate=1;
		// Once touch 0 has begun, activate stays 1 for the rest of the object's life and all
		// touches are checked each frame.
		if(activate==1)
		{
			//------find which number of touch is on button------
		for (i=0; i < Input.touchCount; i++){
		    touch_x=Input.GetTouch(i).position.x;
		    touch_y=Screen.height-Input.GetTouch(i).position.y;
		    //------when touch is on button x,y changed and call "press"-------
			if(touch_x<=mask_x)continue;
			// Edges are exclusive: a touch lying exactly on the mask border is skipped.
			if(touch_x>=mask_x+mask_width)continue;
			if(touch_y<=mask_y)continue;
			if(touch_y>=mask_y+mask_height)continue;
			//--------------------
			scale=1.1f;
			 print("pressed");
		      
		     // press fires only in a touch's Began frame; continuing touches inside the mask only
		     // hold the scale at 1.1.
		     if (Input.GetTouch(i).phase == TouchPhase.Began){
		     press();
		     }
		   
			
			}												//------find which number of touch is under the button------
		}
		
		
		//key MOUSE
		if( Application.platform==RuntimePlatform.WindowsPlayer || Application.platform==RuntimePlatform.WindowsEditor)
		{
		if(Screen.height-Input.mousePosition.y>y) if(Screen.height-Input.mousePosition.y<y+height)   if(Input.mousePosition.x>x)   if(Input.mousePosition.x<x+width)
               { 
		         scale=1.05f;
		         
		         if(Input.GetMouseButton(0)) scale=1.1f;
		         if(Input.GetMouseButtonDown(0))press();
		    	// Returning here keeps the hover scale of 1.05, or 1.1 while the left button is
		    	// held; the reset below runs only when the cursor is outside.
		    	return;
		    	
		                }
		    	scale=1;
		    }
		
		}
	}
	
	
	
	
	//_------------------------- 	GUI buttons ------------------------------
       public void  OnGUI ()
       { 
       	//-------------depth of gui------
GUI.depth=0;

         // Both textures turn 30% grey while process is above zero, the same condition under which
         // press ignores input.
         if(plant_s.process>0)GUI.color=new Color(0.3f,0.3f,0.3f,1); else GUI.color=new Color(1f,1f,1f,1);
		    GUIUtility.ScaleAroundPivot (new Vector2 (scale,scale),new Vector2 (x+width/2,y+height/2));
		     					//------draw button-------
GUI.DrawTexture (new Rect(x,y,width ,height ), button_image);

if(curr_leg==0)GUI.DrawTexture (new Rect(x,y,width ,height ), image_leg0);
// A negative width starting at x+width covers the same rect but draws the leg texture mirrored
// horizontally; leg 0 is drawn unmirrored, and values outside 0 to 5 draw no leg.
if(curr_leg==1)GUI.DrawTexture (new Rect(x+width,y,-width ,height ), image_leg1);
if(curr_leg==2)GUI.DrawTexture (new Rect(x+width,y,-width ,height ), image_leg2);
if(curr_leg==3)GUI.DrawTexture (new Rect(x+width,y,-width ,height ), image_leg3);
if(curr_leg==4)GUI.DrawTexture (new Rect(x+width,y,-width ,height ), image_leg4);
if(curr_leg==5)GUI.DrawTexture (new Rect(x+width,y,-width ,height ), image_leg5);
}



	public void  press (){ 
		if(plant_s.process==0)
		{
		// The sound prefab is spawned at this button's position.
		Instantiate(sound_select, transform.position, Quaternion.Euler(0, 0, 0));
					
					// Destroying the tagged objects before instantiating the new set keeps the new
					// instances out of the search.
					all_parts=GameObject.FindGameObjectsWithTag("part_buttons");
					for ( i=0; i < all_parts.Length; i++) {
						Destroy(all_parts[i]);
					}
					
// Each instance is cast to GameObject and queried for its plant_part_leg component, so every
// prefab must be a GameObject carrying that component for the assignments below to work.
plant_part_leg0_s=((GameObject)Instantiate(part_leg0, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg0_s") as plant_part_leg0_s;
plant_part_leg1_s=((GameObject)Instantiate(part_leg1, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg1_s") as plant_part_leg1_s;
plant_part_leg2_s=((GameObject)Instantiate(part_leg2, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg2_s") as plant_part_leg2_s;
plant_part_leg3_s=((GameObject)Instantiate(part_leg3, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg3_s") as plant_part_leg3_s;
plant_part_leg4_s=((GameObject)Instantiate(part_leg4, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg4_s") as plant_part_leg4_s;
plant_part_leg5_s=((GameObject)Instantiate(part_leg5, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg5_s") as plant_part_leg5_s;

// Every new part is handed this button's GameObject, linking all six to it.
plant_part_leg0_s.my_button=gameObject;
plant_part_leg1_s.my_button=gameObject;
plant_part_leg2_s.my_button=gameObject;
plant_part_leg3_s.my_button=gameObject;
plant_part_leg4_s.my_button=gameObject;
plant_part_leg5_s.my_button=gameObject;
		}}
				//------------------------------------------------------
	
	
	
	

	public void  Main (){}
}
