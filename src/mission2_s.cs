/*
 * Draws the second mission tile directly right of the first and loads "mission2_info" when
 * pressed, but only once the "level2" preference reads "open". Otherwise a lock texture is drawn
 * over it and presses change nothing. It grows in from scale 0 like the first tile, at 0.045 per
 * physics step, and the mouse-off reset to 1 waits for 25 steps.
 */
using UnityEngine;

[System.Serializable]
public class mission2_s:MonoBehaviour{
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
	
	public Texture2D @lock;
	/// <summary>
	/// 1 means locked; Start clears it only when "level2" is exactly "open", so a missing key stays
	/// locked.
	/// </summary>
	private int lock_me = 1;
	
	public virtual void Start(){
		if (PlayerPrefs.GetString("level2") == "open") lock_me = 0;
		
		x = Screen.width * 0.008f;
		y = Screen.height * 0.4f;
		width = Screen.width * 0.198f;
		height = Screen.height * 0.2220001f;
		
		// Shifting by one tile width puts this tile flush against the first: on 1000 wide, x = 8 +
		// 198 = 206. The mask is copied afterwards, so the hit area moves too.
		x += width;
		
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
	
	private int time2;
	public virtual void FixedUpdate(){
		time2++;
		// At 0.045 per step, scale is 0.99 after 22 steps and about 1.035 after the 23rd, before
		// time2 passes 25.
		if (scale < 1){
			scale += 0.045f;	
		}
	}
	
	private int time;
	private int i;
	
	private float mouse_x;
	private float mouse_y;
	
	private int activate;
	public virtual void Update(){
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
					// Until 25 physics steps have passed, moving off the tile leaves the grow-in
					// running.
					if (time2 > 25) scale = 1;
				}
			}
		}
	}
	
	public virtual void OnGUI(){
		if (scale != 0){
			GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width/2, y + height/2));
			GUI.DrawTexture(new Rect(x,y,width,height),button_image);
			
			// The lock uses the same rectangle inside the scaled GUI matrix, so it grows and
			// hovers with the tile.
			if (lock_me == 1)
				GUI.DrawTexture(new Rect(x, y, width, height), @lock);
		}
	}
	
	public virtual void press(){
		// A locked tile still scales on hover and press but stays on this scene.
		if (lock_me == 0)Application.LoadLevel("mission2_info");
	}
}
