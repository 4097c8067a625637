/*
 * A centred button area is checked against touches, and against the mouse only in the editor; a
 * new press calls press. Separately, arrow keys nudge a test rectangle in screen fractions, with
 * left shift resizing instead of moving. Space prints the rectangle as code lines, and OnGUI draws
 * the texture only at that rectangle.
 */
using UnityEngine;

[System.Serializable]
public partial class test_s : MonoBehaviour
{

  public Texture2D button_image;
  [HideInInspector]
	public float touch_x = 0;
	[HideInInspector]	
	public float touch_y = 0;
	[HideInInspector]	
	public float width = 0;
	[HideInInspector]	
	public float height = 0;
	[HideInInspector]	
	public float mask_width = 0;
	[HideInInspector]	
	public float mask_height = 0;
	[HideInInspector]	
	public float x = 0;
	[HideInInspector]	
	public float y = 0;
	[HideInInspector]
	public float mask_x = 0;
	[HideInInspector]
	public float mask_y = 0;
	
	private float scale = 1;
	
	private float test_x = 0;
	private float test_y = 0;
	private float test_width = 0;
	private float test_height = 0;
	
	private int time = 0;
	
	private int i = 0;
	
	private float mouse_x;
	private float mouse_y;
	
	private int activate = 0;
	
  public virtual void Start()
  {
		// Screen.width and Screen.height are ints, so this divides with truncation: 1366/5 gives
		// 273.
		width = Screen.width/5;
		height = Screen.height/8;
  	x = Screen.width/2 - width/2;
		y = Screen.height/2 - height/2;
		
		mask_width = width;
		mask_height = height;
	
		mask_x = x;
		mask_y = y;
		
		
		// Keeps the mask centred on the button when its size differs: a mask 20 wider shifts
		// mask_x left by 10.
		if(mask_width != width)
		{
			mask_x -= (mask_width - width)/2;
		}
		if(mask_height != height)
		{
			mask_y -= (mask_height - height)/2;
		}
  }
	
  public virtual void Update()
  {
  	// Input is ignored for the first 5 frames.
  	if(time<5) time++;
  	if(time>=5)
  	{
  		mouse_x = Input.mousePosition.x;
		mouse_y = Screen.height-Input.mousePosition.y;
		
		// activate latches to 1 on the first touch that begins and is never cleared.
		if(Input.touchCount > 0)
		if(Input.GetTouch(0).phase == TouchPhase.Began) activate = 1;
		
		if(activate == 1)
		{
			for(i=0;i<Input.touchCount;i++)
			{
				touch_x = Input.GetTouch(i).position.x;
				// y is flipped to a top-left origin to match the mask rectangle.
				touch_y = Screen.height-Input.GetTouch(i).position.y;
				
				// Left and top edges are exclusive, right and bottom edges inclusive.
				if(touch_x>mask_x&&touch_x<=mask_x+mask_width&&touch_y>mask_y&&touch_y<=mask_y+mask_height)//проверка наведениния
				{
					scale = 1.1f;
					print("pressed");
					if(Input.GetTouch(i).phase == TouchPhase.Began) press();//если было касание(клик) на кнопку
				}
			}
		}

		// Mouse hover and click run only in the Windows or macOS editor.
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			if(Screen.height-Input.mousePosition.y>y&&Screen.height-Input.mousePosition.y<y+height&&Input.mousePosition.x>x&&Input.mousePosition.x<x+width)//проверка наведениния
				{
					scale = 1.05f;
					if(Input.GetMouseButton(0)) scale = 1.1f;
					if(Input.GetMouseButtonDown(0)) press();

				}
				else scale = 1;
		}  

   #region Custom

	if(Input.GetKey("left shift"))
	{
		
		// Each held key changes a value by 0.002 of the screen per frame.
		if(Input.GetKey("left")) test_width -= 0.002f;
		if(Input.GetKey("right")) test_width += 0.002f;
		if(Input.GetKey("up")) test_height -= 0.002f;
		if(Input.GetKey("down")) test_height += 0.002f;
	}
	else
	{
 	if(Input.GetKey("left")) test_x -= 0.002f;
	if(Input.GetKey("right")) test_x += 0.002f;
	if(Input.GetKey("up")) test_y -= 0.002f;
	if(Input.GetKey("down")) test_y += 0.002f;	

	}	
	
	if(Input.GetKeyDown("space"))
	{
		string new_text = "";
		// Values are printed as ready-to-paste screen-fraction assignments.
		new_text +="x=Screen.width*"+test_x+";"+"\n";
		new_text +="y=Screen.height*"+test_y+";"+"\n";
		new_text +="width=Screen.width*"+test_width+";"+"\n";
		new_text +="height=Screen.height*"+test_height+";"+"\n";
		print(new_text); 
	}
	

	#endregion
	
  	}
  }

	public virtual void OnGUI()
	{
			GUI.DrawTexture(new Rect(Screen.width*test_x,Screen.height*test_y,Screen.width*test_width,Screen.height*test_height), button_image);

	}

	public virtual void press()
	{
		print("!!!!!!!!!!!!!!!!!!");

	}
}
