/*
 * Draws a semi-transparent static texture just above the language toggle button, using the same
 * layout code as the buttons. It has no Update method, so scale stays at 1 and the image is never
 * enlarged.
 */
using UnityEngine;

[System.Serializable]
public class language_text_s:MonoBehaviour{
	public Texture2D button_image;
	
	[HideInInspector]
	public float touch_x, touch_y;
	[HideInInspector]
	public float width, height;
	[HideInInspector]
	public float mask_width, mask_height;
	[HideInInspector]
	public float x, y;
	[HideInInspector]
	public float mask_x, mask_y;
	
	private float scale = 1;
	
	private float test_x;
	private float test_y;
	private float test_width;
	private float test_height;
	public virtual void Start(){
		// On a 1000x500 screen this gives x = 826, y = 313, width = 146, height = 22, so it ends
		// at about 335, next to the language button's top at 336.
		x = Screen.width * 0.8259965f;
		y = Screen.height * 0.625999f;
		width = Screen.width * 0.1459999f;
		height = Screen.height * 0.044f;
		
		mask_width = width;
		mask_height = height;
		mask_x = x;
		mask_y = y;
		
		if (mask_width != width){
			float ret;
			ret = mask_width - width;
			mask_x -= ret / 2;
		}
		if (mask_height != height){
			float ret;
			ret = mask_height - height;
			mask_y -= ret / 2;
		}
	}
	
	private int time;
	private int i;
	
	private float mouse_x;
	private float mouse_y;
	
	private int activate;
	
	public virtual void OnGUI(){
		GUI.color = new Color(1,1,1,0.8f);
		
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width/2, y + height/2));
		GUI.DrawTexture(new Rect(x,y,width,height),button_image);
	}
	
	public virtual void press(){
		print("!!!!!!!!!!!!!!!!!!");
	}
}
