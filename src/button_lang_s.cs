/*
 * Draws a semi-transparent language toggle button on the right side of the screen and flips the
 * saved "lang" preference between "rus" and "eng" when it is tapped or clicked. Start sizes the
 * button from the screen dimensions and seeds the preference. Update waits five frames, then polls
 * touch and mouse input. OnGUI draws whichever texture matches the current language at the scale
 * Update chose. The same "lang" key is read by mission_info_s to pick the briefing language.
 */
using UnityEngine;

[System.Serializable]
public class button_lang_s:MonoBehaviour{
	public Texture2D button_rus;
	public Texture2D button_eng;
	
	/// <summary>
	/// Chosen every frame in Update from lang; OnGUI draws it.
	/// </summary>
	private Texture2D button_image;
	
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
	
	/// <summary>
	/// Draw scale around the button's centre: 1 when idle, 1.05 when hovered, 1.1 while held.
	/// </summary>
	private float scale = 1;
	
	private float test_x;
	private float test_y;
	private float test_width;
	private float test_height;
	
	public virtual void Start(){
		// Position and size are fractions of the screen size in GUI coordinates (origin top-left);
		// on a 1000x500 screen x = 828, y = 336, width = 138, height = 42.
		x = Screen.width * 0.8279964f;
		y = Screen.height * 0.6719984f;
		width = Screen.width * 0.1379999f;
		height = Screen.height * 0.08399997f;
		
		// The touch hit area (mask) starts equal to the drawn rectangle; the checks below would
		// shift a larger mask left and up by half the difference to keep it centred, e.g. a mask
		// 20 wider moves mask_x back by 10.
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
		
		// An empty "lang" is replaced with English before it is read, so the field initialiser
		// "rus" only lasts until Start.
		if (PlayerPrefs.GetString("lang") == string.Empty) PlayerPrefs.SetString("lang","eng");
		lang = PlayerPrefs.GetString("lang");
	}
	
	private int time;
	private int i;
	
	private float mouse_x;
	private float mouse_y;
	
	private int activate;
	
	public virtual void Update(){
		// time counts up to 5 and stays there, so input is ignored for the first four Update calls
		// after the scene loads.
		if (time < 5) time++;
		if (time == 5){
			mouse_x = Input.mousePosition.x;
			// Input.mousePosition has its origin at bottom-left, so y is flipped to match GUI
			// coordinates.
			mouse_y = Screen.height - Input.mousePosition.y;
			
			// Touch handling is armed by the first touch that begins and then stays armed.
			if (Input.touchCount > 0) if (Input.GetTouch(0).phase == TouchPhase.Began) activate = 1;
			if (activate == 1){
				for (i = 0; i < Input.touchCount; i++){
					touch_x = Input.GetTouch(i).position.x;
					touch_y = Screen.height - Input.GetTouch(i).position.y;
					
					// Strict comparisons mean a touch exactly on an edge misses; press runs only
					// in the touch's Began phase, so a held finger does not keep toggling.
					if (touch_x > mask_x && touch_x < mask_x + mask_width && touch_y > mask_y && touch_y < mask_y + mask_height){
						scale = 1.1f;
						print("pressed");
						if (Input.GetTouch(i).phase == TouchPhase.Began) press();
					}
				}
			}
			
			// Mouse input is only checked on the Windows player and editor; GetMouseButtonDown is
			// true for one frame, so one click toggles once.
			if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor){
				if (Screen.height - Input.mousePosition.y > y && Screen.height - Input.mousePosition.y < y + height && Input.mousePosition.x > x && Input.mousePosition.x < x + width){
					scale = 1.05f;
					if (Input.GetMouseButton(0)) scale = 1.1f;
					
					if (Input.GetMouseButtonDown(0)) press();
				}else{
					scale = 1;
				}
			}
		}
		
		// Runs every frame, including the first five, so the texture follows lang on the frame
		// after press.
		if (lang == "rus") button_image = button_rus; else button_image = button_eng;
	}
	
	public virtual void OnGUI(){
		GUI.color = new Color(1,1,1,0.8f);
		
		// ScaleAroundPivot changes GUI.matrix for the rest of this OnGUI call, enlarging the
		// texture about its centre.
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width/2, y + height/2));
		GUI.DrawTexture(new Rect(x,y,width,height),button_image);
	}
	
	private string lang = "rus";
	
	/// <summary>
	/// Writes through to PlayerPrefs; any value other than "rus" switches to "rus".
	/// </summary>
	public virtual void press(){
		if (lang == "rus"){
			lang = "eng";
			PlayerPrefs.SetString("lang","eng");
		}else{
			lang = "rus";
			PlayerPrefs.SetString("lang","rus");
		}
	}
}
