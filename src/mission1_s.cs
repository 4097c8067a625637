/*
 * Draws the first mission tile on the left of the screen, growing it in from nothing, and loads
 * "mission1_info" when it is tapped or clicked; Escape returns to "menu". scale starts at 0 and
 * FixedUpdate raises it by 0.05 per step toward 1, while Update sets hover and press sizes once
 * its five-frame delay has passed. time2 counts physics steps and gates the mouse-off reset.
 */
using UnityEngine;

[System.Serializable]
public class mission1_s:MonoBehaviour{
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
	
	private float scale;
	
	private float test_x;
	private float test_y;
	private float test_width;
	private float test_height;
	public virtual void Start(){
		x = Screen.width * 0.008f;
		// On a 1000x500 screen: x = 8, y = 200, width = 198, height = 111; mission2_s uses the
		// same size one width to the right.
		y = Screen.height * 0.4f;
		width = Screen.width * 0.198f;
		height = Screen.height * 0.2220001f;
		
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
	
	public virtual void Update(){
		// Checked before the five-frame delay, so Escape works from the first frame.
		if (Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("menu");
		if (time < 5) time++;
		if (time == 5){
			mouse_x = Input.mousePosition.x;
			mouse_y = Screen.height - Input.mousePosition.y;
			
			if (Input.touchCount > 0) if (Input.GetTouch(0).phase == TouchPhase.Began) activate = 1;
			if (activate == 1){
				for (i = 0; i < Input.touchCount; i++){
					touch_x = Input.GetTouch(i).position.x;
					touch_y = Screen.height - Input.GetTouch(i).position.y;
					
					if (touch_x > mask_x && touch_x < mask_x + mask_width && touch_y > mask_y && touch_y < mask_y + mask_height){
						scale = 1.1f;
						print("pressed");
						if (Input.GetTouch(i).phase == TouchPhase.Began) press();
					}
				}
			}
			
			if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor){
				if (Screen.height - Input.mousePosition.y > y && Screen.height - Input.mousePosition.y < y + height && Input.mousePosition.x > x && Input.mousePosition.x < x + width){
					scale = 1.05f;
					if (Input.GetMouseButton(0)) scale = 1.1f;
					
					if (Input.GetMouseButtonDown(0)) press();
				}else{
					// For the first 20 physics steps, moving off the tile does not force scale to
					// 1, so the grow-in started from 0 keeps running; 20 steps of 0.05 bring it to
					// about 1.
					if (time2 > 20) scale = 1;
				}
			}
		}
	}
	
	private int time2;
	public virtual void FixedUpdate(){
		time2++;
		// Only grows while below 1, so hover sizes of 1.05 and 1.1 are left alone.
		if (scale < 1){
			scale += 0.05f;	
		}
	}
	
	public virtual void OnGUI(){
		// Nothing is drawn while scale is still 0, before FixedUpdate has started the grow-in.
		if (scale != 0){
			GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width/2, y + height/2));
			GUI.DrawTexture(new Rect(x,y,width,height),button_image);
		}
	}
	
	public virtual void press(){
		Application.LoadLevel("mission1_info");
	}
}
