/*
 * Draws and handles a buy-worker button bound to a nest through get_host. It reads the nest's
 * start_process and process to show progress, and destroys itself once the nest is deselected or
 * gone. Pressing it charges 200 money from base_vars_s and starts production. Touch input is
 * handled on every platform, and mouse input with a hover tooltip in English or Russian only on
 * the Windows player or editor.
 */
using UnityEngine;

public class worker_buy_s : MonoBehaviour {

public Texture2D button_image;
public Texture2D build_scale;
[HideInInspector]
public float touch_x;
[HideInInspector]
public float touch_y;
[HideInInspector]
public float width;
[HideInInspector]
public float height;
[HideInInspector]
public float mask_width;
[HideInInspector]
public float mask_height;
[HideInInspector]
public float x;
[HideInInspector]
public float y;
[HideInInspector]
public float mask_x;
[HideInInspector]
public float mask_y;

private float scale = 1.0f;
private float test_x;
private float test_y;
private float test_width;
private float test_height;
private int time;

private int i;
private float mouse_x;
private float mouse_y;
private int activate;

private nest_s nest_s;
private int draw_text;
public GUIStyle font;
private base_vars_s base_vars_s;

public GameObject sound_select;
public Texture2D worker_buy_rus;
private string lang;
	
void Start (){
	
	lang = PlayerPrefs.GetString( "lang" );
	if( PlayerPrefs.GetString( "lang" ) == "rus" )
		button_image = worker_buy_rus;
	
	base_vars_s = GameObject.Find( "base_vars" ).GetComponent( "base_vars_s" ) as base_vars_s;
	// Position and size are fixed fractions of the screen, so the button keeps its place across
	// resolutions; on 1920x1080 it is about 234 by 216 pixels at (852, 866).
	x = Screen.width * 0.4440005f;
	y = Screen.height * 0.8019968f;
	width = Screen.width * 0.1219999f;
	height = Screen.height * 0.2f;

	mask_width = width;
	mask_height = height;
	mask_x = x;
	mask_y = y;

// If the touch mask's size differs from the button's, these offsets keep it centred: a mask 20
// pixels wider moves 10 pixels left.
if( mask_width != width )
        {
          mask_x -= (mask_width - width)/2;
        }
        if( mask_height != height )
        {
          mask_y -= (mask_height - height)/2;
        }

}

void Update (){
	
	// Input is ignored for the first four frames; time stops at 5, and the handling below runs
	// every frame after that.
	if( time < 5 )
		time += 1;
		
	if( time == 5 )
	{
		mouse_x = Input.mousePosition.x;
		mouse_y = Screen.height - Input.mousePosition.y;
		// activate latches once the first touch begins. After that, any touch inside the mask
		// enlarges the button, and a touch in its Began phase presses it.
		if( Input.touchCount > 0 )
			if( Input.GetTouch(0).phase == TouchPhase.Began )
				activate = 1;
		if( activate == 1 )
		{
			for( i = 0; i < Input.touchCount; i++ )
			{
				touch_x = Input.GetTouch(i).position.x;
				touch_y = Screen.height - Input.GetTouch(i).position.y;

				if( touch_x > mask_x && touch_x < mask_x + mask_width && touch_y > mask_y && touch_y < mask_y + mask_height )
				{
					scale = 1.1f;
					print( "pressed" );
					if( Input.GetTouch(i).phase == TouchPhase.Began )
						press();
				}
			}
		}
		if( Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor )
		{
			if( Screen.height - Input.mousePosition.y > y )
			{
				if( Screen.height - Input.mousePosition.y < y + height )
				{
					if( Input.mousePosition.x > x )
					{
						if( Input.mousePosition.x < x + width )
						{
							draw_text = 1;
							scale = 1.05f;
							if( Input.GetMouseButton(0) )
								scale = 1.1f;
							if( Input.GetMouseButtonDown(0) )
							{
								press();
							}
							// Returning keeps the hover scale and tooltip; falling through resets
							// both when the cursor is outside the button.
							return;
						}
			 		}
			    }
			}
			scale = 1;
			draw_text = 0;
		}
	}
}

void FixedUpdate (){
	
	if( nest_s.select == 0 )
		Destroy( gameObject );
	if( nest_s == null )
		Destroy( gameObject );
}

void OnGUI(){
	
	GUIUtility.ScaleAroundPivot( new Vector2( scale, scale ), new Vector2( x + width/2, y + height/2 ) );
	GUI.DrawTexture( new Rect( x, y, width, height ), button_image );
	if( nest_s.process > 0 )
	{
		// The progress overlay is drawn at 0.3 alpha and scaled vertically by process around the
		// button's bottom edge, so it fills upward as production advances.
		GUI.color = new Color( 1, 1 ,1 , 0.3f );
		GUIUtility.ScaleAroundPivot( new Vector2( 1, nest_s.process ), new Vector2( x + width/2, y+height ) );
		GUI.DrawTexture( new Rect( x, y, width, height ), build_scale );
		GUI.matrix = Matrix4x4.identity;
	}
	
	if( draw_text == 1 )
	{
		GUI.color = new Color( 1, 1 ,1 , 1 );
		if( lang == "eng" )
			GUI.Label( new Rect( Input.mousePosition.x - 50, Screen.height - Input.mousePosition.y - 100, 100, 100 ), "-WORKER-\nSpider worker - able to construct buildings\n and produce uranium\nCost: 200", font ); 	
		else
			GUI.Label( new Rect( Input.mousePosition.x - 50, Screen.height - Input.mousePosition.y - 100, 100, 100 ), "-РАБОЧИЙ-\nПаук - рабочий. Позволяет строить здания\n и собирать уран\nЦена: 200", font ); 	
	}
}

void press (){
	
	Instantiate( sound_select, transform.position, Quaternion.Euler( 0, 0, 0 ) );
	
	// Checks run in this order: production already running, more than 35 units, then money. Only
	// when all pass is 200 deducted and production started; otherwise a message goes to
	// gui_drawer. The selection sound plays in every case.
	if( nest_s.start_process == 0 )
		if( GameObject.FindGameObjectsWithTag( "unit" ).Length > 35 )
			if( lang == "eng" )
				GameObject.Find( "gui_drawer" ).SendMessage( "show_text", "Exceeded maximum of units!" );
			else
				GameObject.Find( "gui_drawer" ).SendMessage( "show_text", "Превышен максимум юнитов!" );
		else
			if( base_vars_s.money >= 200 )
			{
				base_vars_s.money -= 200;
				nest_s.start_process = 1;
			}
			else
				if( lang == "eng" )
					GameObject.Find( "gui_drawer" ).SendMessage( "show_text", "Not enough uranium!" );
				else
					GameObject.Find( "gui_drawer" ).SendMessage( "show_text", "Не хватает ресурсов!" );
	else
		if( lang == "eng" )
			GameObject.Find( "gui_drawer" ).SendMessage( "show_text", "Please, awaiting!" );
		else
			GameObject.Find( "gui_drawer" ).SendMessage( "show_text", "Пожалуйста, подождите" );
	
}

void get_host( GameObject obj ){
	
	nest_s = obj.GetComponent( "nest_s" ) as nest_s;	
	
}
}
