/*
 * Draws a play button on the right side of the screen and loads the "mission_select" scene when it
 * is tapped or clicked. Hit testing and hover scaling follow the language button: five frames of
 * delay, then touch checks against the mask rectangle and mouse checks on Windows only. Pressing L
 * clears all saved preferences and writes "lang" back as "eng".
 */
using UnityEngine;

[System.Serializable]
public class button_play_s:MonoBehaviour{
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
		// On a 1000x500 screen this gives x = 812, y = 255, width = 172, height = 39, just above
		// the language label and button.
		x = Screen.width * 0.8119966f;
		y = Screen.height * 0.5100005f;
		width = Screen.width * 0.172f;
		height = Screen.height * 0.07799998f;
		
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
		// DeleteAll also removes progress keys such as "level2", which mission2_s reads; "lang" is
		// rewritten straight away so the language reads as English rather than empty.
		if (Input.GetKeyDown("l")){
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("lang","eng");
		}
		
		// Input is ignored until the fifth Update call.
		if (time < 5) time++;
		if (time == 5){
			mouse_x = Input.mousePosition.x;
			mouse_y = Screen.height - Input.mousePosition.y;
			
			if (Input.touchCount > 0) if (Input.GetTouch(0).phase == TouchPhase.Began) activate = 1;
			if (activate == 1){
				for (i = 0; i < Input.touchCount; i++){
					touch_x = Input.GetTouch(i).position.x;
					touch_y = Screen.height - Input.GetTouch(i).position.y;
					
					// Only a touch whose Began phase falls inside the mask rectangle loads the
					// scene.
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
					// Leaving the rectangle resets the scale at once, with no easing.
					scale = 1;
				}
			}
		}
	}
	
	public virtual void OnGUI(){
		GUI.color = new Color(1,1,1,0.8f);
		
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width/2, y + height/2));
		GUI.DrawTexture(new Rect(x,y,width,height),button_image);
	}
	
	/// <summary>
	/// LoadLevel replaces the current scene, discarding this object and its state.
	/// </summary>
	public virtual void press(){
		Application.LoadLevel("mission_select");
	}
}
