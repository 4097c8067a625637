/*
 * Draws one part-removal button in a plant part menu and, when pressed, clears the part slot it
 * belongs to. Start picks textures and tooltip language from PlayerPrefs, sets a fixed screen
 * rectangle, and fetches the gui_plant_* component on my_button that matches its name. press uses
 * that component's my_plant to zero the matching selected_* field on plant_s, then destroys every
 * object tagged part_buttons. Update waits five frames before handling input, and OnGUI draws the
 * button scaled about its centre with a part overlay and a tooltip at the cursor.
 */
using UnityEngine;

[System.Serializable]
public class plant_part_leg0_s : MonoBehaviour {
	public Texture2D button_image;
	[HideInInspector]
	public float	touch_x;
	[HideInInspector]
	public float	touch_y;
	[HideInInspector]
	public float	width;
	[HideInInspector]
	public float	height;
	[HideInInspector]
	public float	mask_width;
	[HideInInspector]
	public float	mask_height;
	[HideInInspector]
	public float	x;
	[HideInInspector]
	public float	y;
	[HideInInspector]
	public float	mask_x;
	[HideInInspector]
	public float	mask_y;
	
	
	private float	scale;	
	
	private float	test_x;
	private float	test_y;
	private float	test_width;
	private float	test_height;
	
	private int		time;
	private int		i;
	private float	mouse_x;
	private float	mouse_y;
	private	int		activate;

	public GameObject	my_button;
	private gui_plant_leg1_s	my_gui_plant_leg1;
	private gui_plant_leg2_s	my_gui_plant_leg2;
	private gui_plant_leg3_s	my_gui_plant_leg3;
	private gui_plant_leg4_s	my_gui_plant_leg4;
	private gui_plant_leg5_s	my_gui_plant_leg5;
	private gui_plant_leg6_s	my_gui_plant_leg6;
	private gui_plant_body_s	my_gui_plant_body;
	private gui_plant_cannon_s	my_gui_plant_cannon;
	private GameObject[]		all_parts;
	
	public Texture2D			image_cannon;
	public Texture2D			image_leg;
	public Texture2D			image_body;
	private plant_s	plant_s;
	string text;
	string my_text;
	public GUIStyle			font;
	
	public GameObject			sound_select;
	
	public Texture2D		image_cannon_rus;
	public Texture2D		image_leg_rus;
	public Texture2D		image_body_rus;


	private string lang;
	void Start ()
	{
	lang = PlayerPrefs.GetString("lang");
	
	// Textures switch only for "rus", while the tooltip below is English only for "eng"; any other
	// value, including an unset one, gets the Russian tooltip.
	if (PlayerPrefs.GetString("lang")=="rus")
	{
	image_cannon = image_cannon_rus;
	image_leg = image_leg_rus;
	image_body = image_body_rus;
	}
	
	// Fixed fractions of the screen, e.g. 1000x600 gives x 268, y 330, width about 76, height
	// about 63.6.
	x = Screen.width*0.268f;
	y = Screen.height*0.55f;
	width = Screen.width*0.07599998f;
	height = Screen.height * 0.1059999f;
	
mask_width=width;
mask_height=height;
mask_x=x;
mask_y=y;
if (mask_width!=width)
{
var delta_x = mask_width-width;
mask_x-=delta_x/2;
}
if (mask_height!=height)
{
var delta_y = mask_height-height;
mask_y-=delta_y/2;
}
	if (lang=="eng")
	{
	// Names carry the "(Clone)" suffix, so my_button must be an instantiated copy; only the branch
	// matching its name fills its field, the other component fields stay null, and press relies on
	// the same name test to use the one that was set.
	if (my_button.name=="gui_plant_leg1(Clone)")
		{
		my_gui_plant_leg1 = my_button.GetComponent("gui_plant_leg1_s") as gui_plant_leg1_s;
		my_text="without this";
		}
	if (my_button.name=="gui_plant_leg2(Clone)")
		{
		my_gui_plant_leg2 = my_button.GetComponent("gui_plant_leg2_s") as gui_plant_leg2_s;
		my_text="without this";
		}
	if (my_button.name=="gui_plant_leg3(Clone)")
		{
		my_gui_plant_leg3 = my_button.GetComponent("gui_plant_leg3_s") as gui_plant_leg3_s;
		my_text="without this";
		}
	if (my_button.name=="gui_plant_leg4(Clone)")
		{
		my_gui_plant_leg4 = my_button.GetComponent("gui_plant_leg4_s") as gui_plant_leg4_s;
		my_text="without this";
		}
	if (my_button.name=="gui_plant_leg5(Clone)")
		{
		my_gui_plant_leg5 = my_button.GetComponent("gui_plant_leg5_s") as gui_plant_leg5_s;
		my_text="without this";
		}
	if (my_button.name=="gui_plant_leg6(Clone)")
		{
		my_gui_plant_leg6 = my_button.GetComponent("gui_plant_leg6_s") as gui_plant_leg6_s;
		my_text="without this";
		}
	if (my_button.name=="gui_plant_body(Clone)")
		{
		my_gui_plant_body = my_button.GetComponent("gui_plant_body_s") as gui_plant_body_s;
		my_text="without this";
		}
	if (my_button.name=="gui_plant_cannon(Clone)")
		{
		my_gui_plant_cannon = my_button.GetComponent("gui_plant_cannon_s") as gui_plant_cannon_s;
		my_text="without this";
		}
	}else{
	if (my_button.name=="gui_plant_leg1(Clone)")
		{
		my_gui_plant_leg1 = my_button.GetComponent("gui_plant_leg1_s") as gui_plant_leg1_s;
		my_text="Без детали";
		}
	if (my_button.name=="gui_plant_leg2(Clone)")
		{
		my_gui_plant_leg2 = my_button.GetComponent("gui_plant_leg2_s") as gui_plant_leg2_s;
		my_text="Без детали";
		}
	if (my_button.name=="gui_plant_leg3(Clone)")
		{
		my_gui_plant_leg3 = my_button.GetComponent("gui_plant_leg3_s") as gui_plant_leg3_s;
		my_text="Без детали";
		}
	if (my_button.name=="gui_plant_leg4(Clone)")
		{
		my_gui_plant_leg4 = my_button.GetComponent("gui_plant_leg4_s") as gui_plant_leg4_s;
		my_text="Без детали";
		}
	if (my_button.name=="gui_plant_leg5(Clone)")
		{
		my_gui_plant_leg5 = my_button.GetComponent("gui_plant_leg5_s") as gui_plant_leg5_s;
		my_text="Без детали";
		}
	if (my_button.name=="gui_plant_leg6(Clone)")
		{
		my_gui_plant_leg6 = my_button.GetComponent("gui_plant_leg6_s") as gui_plant_leg6_s;
		my_text="Без детали";
		}
	if (my_button.name=="gui_plant_body(Clone)")
		{
		my_gui_plant_body = my_button.GetComponent("gui_plant_body_s") as gui_plant_body_s;
		my_text="Без детали";
		}
	if (my_button.name=="gui_plant_cannon(Clone)")
		{
		my_gui_plant_cannon = my_button.GetComponent("gui_plant_cannon_s") as gui_plant_cannon_s;
		my_text="Без детали";
		}
	}
	}
	private int time2;
	/// <summary>
	/// scale starts at 0 and grows by 0.15 per fixed step while below 1, reaching about 1.05 after
	/// seven steps; time2 lets Update snap scale back to 1 only after ten steps, so this pop-in is
	/// not cut short.
	/// </summary>
	void FixedUpdate()
	{
	time2+=1;
	
	if (scale<1)	scale+=0.15f;
	}
	
	void Update ()
	{
	if (time<5) time++;
	if (time==5)
		{
		mouse_x=Input.mousePosition.x;
		mouse_y=Screen.height-Input.mousePosition.y;
		
		if (Input.touchCount>0)
		{
		if (Input.GetTouch(0).phase==TouchPhase.Began)
		{
		activate=1;
		}
		}
		if (activate==1)
		{
		for (i = 0;i<Input.touchCount;i++)
		{
	touch_x=Input.GetTouch(i).position.x;
	touch_y=Screen.height-Input.GetTouch(i).position.y;
	if ((touch_x>mask_x)
	&&(touch_x<(mask_x+mask_width))
	&&(touch_y>mask_y)
	&&(touch_y<(mask_y+mask_height)))
	{
	// A touch anywhere over the mask enlarges the button, but only a touch in its Began phase
	// calls press.
	scale=1.1f;
	print("pressed");
	if (Input.GetTouch(i).phase==TouchPhase.Began)
				{
				press();
				}
	}
		}
		}
		if ((Application.platform == RuntimePlatform.WindowsPlayer)
		||(Application.platform == RuntimePlatform.WindowsWebPlayer)
		||(Application.platform == RuntimePlatform.WindowsEditor)
		||(Application.platform == RuntimePlatform.OSXWebPlayer)
		||(Application.platform == RuntimePlatform.OSXPlayer)
		||(Application.platform == RuntimePlatform.OSXEditor))
		{
		if ((Screen.height-Input.mousePosition.y>y)
		&&(Screen.height-Input.mousePosition.y<(y+height))
		&&(Input.mousePosition.x>x)
		&&(Input.mousePosition.x<(x+width)))
		{
		scale=1.05f;
		// The tooltip appears only while the mouse hovers over the button and is cleared once it
		// leaves.
		text = my_text;
		if (Input.GetMouseButton(0))	scale=1.1f;
		// On desktop, press runs when the left button is released over the button, not when it is
		// pressed.
		if (Input.GetMouseButtonUp(0))	press();
		}
		else
		{
		if (time2>10)
		{
		scale=1;
		}
		text = string.Empty;
		}
		}
		}
	}
	
	void OnGUI ()
	{ 
	// While scale is 0, nothing is drawn, the tooltip included.
	if (scale!=0)
	{
	// ScaleAroundPivot changes GUI.matrix for the rest of this OnGUI call, so the part overlay and
	// tooltip drawn after it are scaled around the button centre as well.
	GUIUtility.ScaleAroundPivot(new Vector2(scale,scale),new Vector2(x+width/2,y+height/2));
	GUI.DrawTexture(new Rect(x,y,width,height), button_image);
	
	
	if ((my_button.name=="gui_plant_leg1(Clone)")
	||(my_button.name=="gui_plant_leg2(Clone)")
	||(my_button.name=="gui_plant_leg3(Clone)")
	||(my_button.name=="gui_plant_leg4(Clone)")
	||(my_button.name=="gui_plant_leg5(Clone)")
	||(my_button.name=="gui_plant_leg6(Clone)"))
	GUI.DrawTexture(new Rect(x,y,width,height), image_leg);
	
	if (my_button.name=="gui_plant_body(Clone)")
	GUI.DrawTexture(new Rect(x,y,width,height), image_body);
	if (my_button.name=="gui_plant_cannon(Clone)")
	GUI.DrawTexture(new Rect(x,y,width,height), image_cannon);
	// The tooltip sits 40 pixels above the cursor in top-down GUI coordinates.
	GUI.Label(new Rect(Input.mousePosition.x, Screen.height-Input.mousePosition.y-40, 100, 100), text, font);
	
	}
	}
	
	public void press ()
	{
	Instantiate(sound_select, transform.position, Quaternion.Euler(0,0,0));
	if (my_button.name=="gui_plant_leg1(Clone)")
		{
		// Each branch zeroes the GUI component's curr_* value and the matching selected_* field on
		// the plant_s of its my_plant; plant_s is kept in a field as well as in the local.
		my_gui_plant_leg1.curr_leg=0;
		
		plant_s plant_s = (my_gui_plant_leg1.my_plant).GetComponent("plant_s") as plant_s;
		this.plant_s = plant_s;
		this.plant_s.selected_leg1=0;
		}
		
	if (my_button.name=="gui_plant_leg2(Clone)")
		{
		my_gui_plant_leg2.curr_leg=0;
		
		plant_s plant_s = (my_gui_plant_leg2.my_plant).GetComponent("plant_s") as plant_s;
		this.plant_s = plant_s;
		this.plant_s.selected_leg2=0;
		}	
		
	if (my_button.name=="gui_plant_leg3(Clone)")
		{
		my_gui_plant_leg3.curr_leg=0;
		
		plant_s plant_s = (my_gui_plant_leg3.my_plant).GetComponent("plant_s") as plant_s;
		this.plant_s = plant_s;
		this.plant_s.selected_leg3=0;
		}		
		
	if (my_button.name=="gui_plant_leg4(Clone)")
		{
		my_gui_plant_leg4.curr_leg=0;
		
		plant_s plant_s = (my_gui_plant_leg4.my_plant).GetComponent("plant_s") as plant_s;
		this.plant_s = plant_s;
		this.plant_s.selected_leg4=0;
		}		
		
	if (my_button.name=="gui_plant_leg5(Clone)")
		{
		my_gui_plant_leg5.curr_leg=0;
		
		plant_s plant_s = (my_gui_plant_leg5.my_plant).GetComponent("plant_s") as plant_s;
		this.plant_s = plant_s;
		this.plant_s.selected_leg5=0;
		}		
		
	if (my_button.name=="gui_plant_leg6(Clone)")
		{
		my_gui_plant_leg6.curr_leg=0;
		
		plant_s plant_s = (my_gui_plant_leg6.my_plant).GetComponent("plant_s") as plant_s;
		this.plant_s = plant_s;
		this.plant_s.selected_leg6=0;
		}
		
	if (my_button.name=="gui_plant_body(Clone)")
		{
		my_gui_plant_body.curr_body=0;
		
		plant_s plant_s = (my_gui_plant_body.my_plant).GetComponent("plant_s") as plant_s;
		this.plant_s = plant_s;
		this.plant_s.selected_body=0;
		}
		
	if (my_button.name=="gui_plant_cannon(Clone)")
		{
		my_gui_plant_cannon.curr_cannon=0;
		
		plant_s plant_s = (my_gui_plant_cannon.my_plant).GetComponent("plant_s") as plant_s;
		this.plant_s = plant_s;
		this.plant_s.selected_cannon=0;
		}
		
		
	// Destroy takes effect at the end of the frame, so the rest of this call still runs even if
	// this button's own object carries the part_buttons tag.
	all_parts = GameObject.FindGameObjectsWithTag("part_buttons");
	for (i=0; i<all_parts.Length; i++) Destroy(all_parts[i]);
	}
}
