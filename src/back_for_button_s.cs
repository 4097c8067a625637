/*
 * Draws a semi-transparent texture over a region on the right of the screen, sized from the screen
 * dimensions in Start and repainted at 80% opacity on every GUI pass. The class has no Update, so
 * nothing here calls press.
 */
using UnityEngine;


[System.Serializable]
public class back_for_button_s : MonoBehaviour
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
	
	public void  Start ()
		{ 
			
			x=Screen.width*0.7679972f;
			y=Screen.height*0.4080005f;
			width=Screen.width*0.3120003f;
			height=Screen.height*0.5939994f;
			mask_width = Screen.width * 0.3120003f;
			mask_height = Screen.height * 0.5939994f;
			mask_x=x;
			mask_y=y;
			// Mask and drawn sizes use the same factors, so both tests are false and the mask
			// equals the drawn rect; a wider mask, e.g. 120 against a width of 100, would shift
			// mask_x left by 10 to stay centred.
			if (mask_width!=width)mask_x-=(mask_width-width)/2;
			if (mask_height!=height)mask_y-=(mask_height-height)/2;
			
				
		}
	
	
	//_------------------------- 	GUI buttons ------------------------------
       public void  OnGUI ()
       { 
       	//-------------depth of gui------
         GUI.color=new Color(1,1,1,0.8f);
// Depth 100 places this behind GUI scripts with lower depth, such as the plant buttons at depth 0.
GUI.depth=100;
		    GUIUtility.ScaleAroundPivot (new Vector2 (scale,scale),new Vector2 (x+width/2,y+height/2));
		     					//------draw button-------
GUI.DrawTexture (new Rect(x,y,width ,height ), button_image);
		    
}



	public void  press (){ 
	print("!!!!!!!!!!!!!!!!!!");}
				//------------------------------------------------------
	
	

	public void  Main (){}
}
