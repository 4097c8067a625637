/*
 * A quit button in the lower-right area of the screen. Start sizes it from the screen, Update
 * hit-tests touches and, on Windows builds and the editor, the mouse, and OnGUI draws it enlarged
 * by the scale those checks set. A touch that begins inside it, or a left click, calls press,
 * which quits the application.
 */
using UnityEngine;


[System.Serializable]
public class button_exit_s : MonoBehaviour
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
			x=Screen.width*0.8199965f;
			y=Screen.height*0.7939969f;
			width=Screen.width*0.158f;
			height=Screen.height*0.08599997f;
			mask_width = Screen.width * 0.158f;
			mask_height = Screen.height * 0.08599997f;
			mask_x=x;
			mask_y=y;
			if (mask_width!=width)mask_x-=(mask_width-width)/2;
			if (mask_height!=height)mask_y-=(mask_height-height)/2;
			
				
		}
	
	
	//-------------- FIND TOUCH OR MOUSE ON BUTTON --------------
	public void  Update ()
	{ 
		// Input is ignored for the first four Update calls; on the fifth, time reaches 5 and stays
		// there, so the checks run from then on.
		if(time<5)time++;
		if(time==5)
		{
		mouse_x=Input.mousePosition.x;
		// Input reports y upward from the bottom while GUI rects measure it down from the top, so
		// y is flipped against Screen.height; e.g. mouse y 100 on a 600-pixel screen becomes GUI y
		// 500.
		mouse_y=Screen.height-Input.mousePosition.y;
		
		//ТАЧ
		if(Input.touchCount>0) if(Input.GetTouch(0).phase==TouchPhase.Began)activate=1;
		// activate latches to 1 the first time touch 0 begins and is never cleared, so touch
		// checks run every frame after that.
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
		      
		     // Every touch inside the mask enlarges the button, but only one in its Began frame
		     // calls press, so a held finger does not call it again each frame.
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
		    	// Returning skips the reset below, keeping the hover or held scale for this frame.
		    	return;
		    	
		                }
		    	scale=1;
		    }
		
		}
	}
	
	
	
	
	//_------------------------- 	GUI buttons ------------------------------
       public void  OnGUI ()
       { 
         GUI.color=new Color(1,1,1,0.8f);
	
		    GUIUtility.ScaleAroundPivot (new Vector2 (scale,scale),new Vector2 (x+width/2,y+height/2));
		     					//------draw button-------
GUI.DrawTexture (new Rect(x,y,width ,height ), button_image);
		    
}



	public void  press (){ 
	Application.Quit ();}
				//------------------------------------------------------
	
	

	public void  Main (){}
}
