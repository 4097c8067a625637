/*
 * A plant-leg selector button near the bottom centre of the screen, showing a base texture with
 * the chosen leg image on top, greyed out while the linked plant_s reports process above zero.
 * Update hit-tests touches and, on Windows, the mouse against the button. press, allowed only when
 * process is 0, plays a select sound, removes every object tagged part_buttons and spawns six
 * leg-part prefabs that each get a reference back to this button. curr_leg is never set in this
 * class, so the image shown is chosen from outside it.
 */
using UnityEngine;


[System.Serializable]
public class gui_plant_leg5_s : MonoBehaviour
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
			// A stored lang of "rus" swaps the first leg image for its localized texture before
			// any drawing uses it.
			if(PlayerPrefs.GetString ("lang")=="rus")image_leg0=image_leg0_rus;
			x=Screen.width*0.5f;
			// GUI y runs down from the top, so 1 minus the factor puts the button that fraction of
			// the screen height above the bottom edge.
			y=Screen.height*(1-0.2120031f);
			width=Screen.width*0.05600001f;
			height=Screen.height*0.08599997f;
			mask_width = Screen.width * 0.05600001f;
			mask_height = Screen.height * 0.08599997f;
			mask_x=x;
			mask_y=y;
			if (mask_width!=width)mask_x-=(mask_width-width)/2;
			if (mask_height!=height)mask_y-=(mask_height-height)/2;
			
			// my_plant must be assigned and carry a plant_s component, since OnGUI and press read
			// its process with no check.
			plant_s=my_plant.GetComponent("plant_s") as plant_s;
		}
	
	
	//-------------- FIND TOUCH OR MOUSE ON BUTTON --------------
	public void  Update ()
	{ 
		if(time<5)time++;
		// Hit-testing starts on the fifth Update call, once time has counted up from 0 and stopped
		// at 5.
		if(time==5)
		{
		mouse_x=Input.mousePosition.x;
		mouse_y=Screen.height-Input.mousePosition.y;
		
		//ТАЧ
		if(Input.touchCount>0) if(Input.GetTouch(0).phase==TouchPhase.Began)activate=1;
		if(activate==1)
		{
			//------find which number of touch is on button------
		for (i=0; i < Input.touchCount; i++){
		    touch_x=Input.GetTouch(i).position.x;
		    touch_y=Screen.height-Input.GetTouch(i).position.y;
		    //------when touch is on button x,y changed and call "press"-------
			if(touch_x<=mask_x)continue;
			if(touch_x>=mask_x+mask_width)continue;
			if(touch_y<=mask_y)continue;
			if(touch_y>=mask_y+mask_height)continue;
			//--------------------
			scale=1.1f;
			 print("pressed");
		      
		     // Only a touch in its Began phase calls press; a held touch just keeps the enlarged
		     // scale.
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
		    	// The early return keeps scale 1.05 or 1.1 for this frame; a cursor outside the
		    	// rect falls through to scale 1.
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

         // A process above zero darkens both textures to 30% grey, matching press, which does
         // nothing until process is back to 0.
         if(plant_s.process>0)GUI.color=new Color(0.3f,0.3f,0.3f,1); else GUI.color=new Color(1f,1f,1f,1);
		    GUIUtility.ScaleAroundPivot (new Vector2 (scale,scale),new Vector2 (x+width/2,y+height/2));
		     					//------draw button-------
GUI.DrawTexture (new Rect(x,y,width ,height ), button_image);

if(curr_leg==0)GUI.DrawTexture (new Rect(x,y,width ,height ), image_leg0);
// Leg images other than 0 are drawn with negative width from x+width, filling the same rect with
// the texture mirrored horizontally; a curr_leg outside 0 to 5 leaves only the base texture.
if(curr_leg==1)GUI.DrawTexture (new Rect(x+width,y,-width ,height ), image_leg1);
if(curr_leg==2)GUI.DrawTexture (new Rect(x+width,y,-width ,height ), image_leg2);
if(curr_leg==3)GUI.DrawTexture (new Rect(x+width,y,-width ,height ), image_leg3);
if(curr_leg==4)GUI.DrawTexture (new Rect(x+width,y,-width ,height ), image_leg4);
if(curr_leg==5)GUI.DrawTexture (new Rect(x+width,y,-width ,height ), image_leg5);
}



	public void  press (){ 
		if(plant_s.process==0)
		{
		Instantiate(sound_select, transform.position, Quaternion.Euler(0, 0, 0));
					
					// Old part buttons are found and destroyed before the new ones are spawned, so
					// the fresh instances are not caught by the search.
					all_parts=GameObject.FindGameObjectsWithTag("part_buttons");
					for ( i=0; i < all_parts.Length; i++) {
						Destroy(all_parts[i]);
					}
					
// Each prefab must be a GameObject carrying the matching plant_part_leg component, or the cast or
// the my_button assignment below fails.
plant_part_leg0_s=((GameObject)Instantiate(part_leg0, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg0_s") as plant_part_leg0_s;
plant_part_leg1_s=((GameObject)Instantiate(part_leg1, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg1_s") as plant_part_leg1_s;
plant_part_leg2_s=((GameObject)Instantiate(part_leg2, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg2_s") as plant_part_leg2_s;
plant_part_leg3_s=((GameObject)Instantiate(part_leg3, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg3_s") as plant_part_leg3_s;
plant_part_leg4_s=((GameObject)Instantiate(part_leg4, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg4_s") as plant_part_leg4_s;
plant_part_leg5_s=((GameObject)Instantiate(part_leg5, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg5_s") as plant_part_leg5_s;

// Every spawned part receives this button's GameObject, tying all six to this selector.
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
