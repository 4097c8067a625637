/*
 * Shows a textured button and reacts to touch or mouse input. Start sizes the hit rectangle to a
 * fifth of the screen width and an eighth of its height. Update waits five frames, then tests
 * touches against the mask rectangle and, on desktop platforms, tests the mouse against x, y,
 * width and height, calling press on a new touch or a left click. The drawn rectangle comes
 * instead from the test_* fractions, which the arrow keys change and space prints.
 */
using UnityEngine;

[System.Serializable]
public class base_button : MonoBehaviour
{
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
	private float	scale = 1;	
	
	private float	test_x;
	private float	test_y;
	private float	test_width;
	private float	test_height;
	
	private int		time;
	private int		i;
	private float	mouse_x;
	private float	mouse_y;
	private	int		activate;	
	void Start ()
	{
		// Width and height are set first, so x and y centre the button on the screen.
		width = Screen.width/5;
		height = Screen.height/8;
		x = Screen.width/2-width/2;
		y = Screen.height/2-height/2;
		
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
	}
	
	void Update ()
	{
		// time stops at 5, so all input handling is skipped for the first four Update calls after
		// the component starts.
		if (time<5) time++;
		if (time==5)
		{
		mouse_x=Input.mousePosition.x;
		// Screen y is flipped so it grows downward, matching the GUI rectangles drawn in OnGUI.
		mouse_y=Screen.height-Input.mousePosition.y;
		if (Input.touchCount>0)
		{
		// activate is set once finger 0 begins a touch and is never reset here, so touch
		// hit-testing stays on afterwards.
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
	scale=1.1f;
	print("pressed");
	// Only a touch in its Began phase calls press, so a held finger fires it once.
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
		if (Input.GetMouseButton(0))	scale=1.1f;
		// GetMouseButtonDown fires press once per click, while a held button only sets scale.
		if (Input.GetMouseButtonDown(0))	press();
		}
		else
		{
		scale=1;
		}
		}

		
		
// Holding LeftShift switches the arrow keys from moving the drawn rectangle to resizing it, in
// steps of 0.002 of the screen per frame.
if (Input.GetKey(KeyCode.LeftShift)) 
{
if(Input.GetKey("left")) test_width -= 0.002f;
if(Input.GetKey("right")) test_width += 0.002f;
if(Input.GetKey("up")) test_height -=0.002f;
if(Input.GetKey("down")) test_height +=0.002f;
}
else
{
if(Input.GetKey("left")) test_x -= 0.002f;
if(Input.GetKey("right")) test_x += 0.002f;
if(Input.GetKey("up")) test_y -=0.002f;
if(Input.GetKey("down")) test_y +=0.002f;
}
if (Input.GetKeyDown("space"))
{
string result = "";
// For example, test_x of 0.25 prints "x=Screen.width*0.25;".
result+="x=Screen.width*"+test_x+";\n";
result+="y=Screen.height*"+test_y+";\n";
result+="width=Screen.width*"+test_width+";\n";
result+="height=Screen.height*"+test_height+";\n";
print(result);
}
		}
	}

	void OnGUI ()
	{ 
	GUI.DrawTexture(new Rect(Screen.width*test_x,Screen.height*test_y,Screen.width*test_width,Screen.height*test_height), button_image);
	}
	
	public void press ()
	{
	print("!!!!!!!!!!!!!!!!!!");
	}
}
