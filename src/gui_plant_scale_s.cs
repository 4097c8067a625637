/*
 * A progress indicator for the linked plant: OnGUI always draws a frame texture and, while
 * plant_s.process is above zero, a bar inside it that narrows as process grows. Update is empty
 * and press only prints, so the object takes no input.
 */
using UnityEngine;


[System.Serializable]
public class gui_plant_scale_s : MonoBehaviour
{
	public Texture2D	button_image;	
	public Texture2D	scale_image;			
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
	
	private plant_s plant_s;
	
	
private float x2,y2,width2,height2;
	
	public void  Start ()
		{ 
			x=Screen.width*(1-0.4340002f);
			y=Screen.height*(1-0.2040038f);
			width=Screen.width*0.08999996f;
			height=Screen.height*0.064f;
			
			// The bar has its own rect, set inside the frame rect; it is the only texture that
			// gets scaled.
			x2=Screen.width*(1-0.4185f);
			y2=Screen.height*(1-0.185f);
			width2=Screen.width*0.059f;
			height2=Screen.height*0.025f;
			mask_width = Screen.width * 0.08999996f;
			mask_height = Screen.height * 0.064f;
			mask_x=x;
			mask_y=y;
			if (mask_width!=width)mask_x-=(mask_width-width)/2;
			if (mask_height!=height)mask_y-=(mask_height-height)/2;
			
			// my_plant must be set and carry plant_s, since OnGUI reads its process every call.
			plant_s=my_plant.GetComponent("plant_s") as plant_s;
		}
	
	
	public void  Update ()
	{ 

	}
	
	
	
	
	//_------------------------- 	GUI buttons ------------------------------
       public void  OnGUI ()
       { 
       	//-------------depth of gui------
GUI.depth=0;


		    GUI.DrawTexture (new Rect(x,y,width ,height ), button_image);

if(plant_s.process>0){

    // The horizontal factor is 1 minus process, pivoted at the bar's left edge so the bar shrinks
    // from the right; e.g. process 0.25 gives 0.751, about three quarters of width2, and the added
    // 0.001 keeps the factor above zero at process 1.
    GUIUtility.ScaleAroundPivot (new Vector2 (1-plant_s.process+0.001f,scale),new Vector2 (x2,y2+height2/2));
		     					//------draw button-------
GUI.DrawTexture (new Rect(x2,y2,width2 ,height2 ), scale_image);
					 }
}



	public void  press (){ 
	print("!!!!!!!!!!!!!!!!!!");}
				//------------------------------------------------------
	
	
	
	

	public void  Main (){}
}
