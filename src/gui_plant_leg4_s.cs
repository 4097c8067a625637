/*
 * Draws a button at the horizontal middle of the screen with a background and an overlay chosen by
 * curr_leg, mirrored for values 1 to 5. On click or touch it clears objects tagged part_buttons
 * and spawns six part prefabs that point back to it. Start sets the rect and caches plant_s, and
 * Update hit-tests input and sets the scale OnGUI uses. press and the dimming in OnGUI both depend
 * on plant_s.process.
 */
using UnityEngine;

[System.Serializable]
public class gui_plant_leg4_s : MonoBehaviour
{
	public Texture2D button_image;
	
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

	private float scale = 1;

	private float test_x;
	private float test_y;
	private float test_width;
	private float test_height;

	private int time;

	private int i;

	private float mouse_x;
	private float mouse_y;

	private int activate;

	public GameObject my_plant;
	private plant_part_leg0_s plant_part_leg0_s;
	private plant_part_leg1_s plant_part_leg1_s;
	private plant_part_leg2_s plant_part_leg2_s;
	private plant_part_leg3_s plant_part_leg3_s;
	private plant_part_leg4_s plant_part_leg4_s;
	private plant_part_leg5_s plant_part_leg5_s;
	public int curr_leg;

	public Texture2D image_leg0;
	public Texture2D image_leg1;
	public Texture2D image_leg2;
	public Texture2D image_leg3;
	public Texture2D image_leg4;
	public Texture2D image_leg5;

	private GameObject[] all_parts;

	public GameObject part_leg0;
	public GameObject part_leg1;
	public GameObject part_leg2;
	public GameObject part_leg3;
	public GameObject part_leg4;
	public GameObject part_leg5;

	private plant_s plant_s;

	public GameObject sound_select;

	public Texture2D image_leg0_rus;

   	void Start()
   	{
   	if(PlayerPrefs.GetString("lang")=="rus") image_leg0=image_leg0_rus;
   	// The left edge, not the center, sits at mid-screen: on 1920x1080 this gives x 960, y about
   	// 741, width 108, height 95.
   	x = Screen.width*0.5f;
		y = Screen.height*0.6859983f;
		width = Screen.width*0.056f;
		height = Screen.height*0.08799996f;

		mask_width=width;
		mask_height=height;
		mask_x=x;
		mask_y=y;
		// With the mask just set equal to the button rect, both conditions are false; only a
		// larger mask size would shift mask_x and mask_y to center it.
		if(mask_width!=width)
		{
		mask_x-=(mask_width-width)/2;
		}
		if(mask_height!=height)
		{
		mask_y-=(mask_height-height)/2;
		}

		plant_s = my_plant.GetComponent("plant_s") as plant_s;
   	}

   	void Update ()
	{
	
	// Input is skipped until this counter reaches 5, then checked every frame.
	if(time<5) time++;
	if(time==5)
	{


	mouse_x=Input.mousePosition.x;
	mouse_y=Screen.height-Input.mousePosition.y;
	
		// After the first began touch, activate stays 1, so the loop below checks every touch each
		// frame.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			activate=1;
		}
	
		
		if(activate==1){
		for (i = 0;i < Input.touchCount;++i) {
		touch_x=Input.GetTouch(i).position.x;
		touch_y=Screen.height-Input.GetTouch(i).position.y;		
		// Edges of the mask rect are outside the hit area; holding inside keeps scale at 1.1 but
		// presses only once, on Began.
		if( !(touch_x<=mask_x) && !(touch_x>=mask_x+mask_width) && !(touch_y<=mask_y) && !(touch_y>=mask_y+mask_height))
		{	
		scale=1.1f;
		print("pressed");
		
		if (Input.GetTouch(i).phase == TouchPhase.Began) {press();}
		}
		}
		}
		

	// On Windows, mouse hover, hold and click are judged against the button rect, setting scale to
	// 1.05, to 1.1 or back to 1.
	if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) 
	{
	if( !(Screen.height-Input.mousePosition.y<=y) && !(Screen.height-Input.mousePosition.y>=y+height) && !(Input.mousePosition.x<=x) && !(Input.mousePosition.x>=x+width))
		{
		scale=1.05f;
		if(Input.GetMouseButton(0)){scale=1.1f;}
		if(Input.GetMouseButtonDown(0))
		{press();}
		
		}
		else {scale=1;}
		}
	}
	}

void OnGUI()
{

GUI.depth = 0;
if(plant_s.process>0) GUI.color=new Color(0.3f,0.3f,0.3f, 1);
else 
{
GUI.color=new Color(1,1,1, 1);
}
GUIUtility.ScaleAroundPivot(new Vector2(scale,scale),new Vector2(x + width/2,y + height/2)); 
GUI.DrawTexture(new Rect(x,y,width,height),button_image);
	if(curr_leg==0) GUI.DrawTexture(new Rect(x,y,width,height),image_leg0);
	// Starting the rect at the right edge with a negative width draws the overlay mirrored
	// horizontally in the same area; the curr_leg 0 overlay above stays unmirrored.
	if(curr_leg==1) GUI.DrawTexture(new Rect(x+width,y,-width,height),image_leg1);
	if(curr_leg==2) GUI.DrawTexture(new Rect(x+width,y,-width,height),image_leg2);
	if(curr_leg==3) GUI.DrawTexture(new Rect(x+width,y,-width,height),image_leg3);
	if(curr_leg==4) GUI.DrawTexture(new Rect(x+width,y,-width,height),image_leg4);
	if(curr_leg==5) GUI.DrawTexture(new Rect(x+width,y,-width,height),image_leg5);
}


public void press()
{
if(plant_s.process==0){
	Instantiate(sound_select, transform.position, Quaternion.Euler(0,0,0));
	// Finding the tagged objects before spawning keeps the new parts out of the list, and Destroy
	// removes the old ones after the current update loop.
	all_parts = GameObject.FindGameObjectsWithTag("part_buttons");
	for(i=0; i<all_parts.Length;i++)
	{
	Destroy(all_parts[i]);
	}
	plant_part_leg0_s = (Instantiate(part_leg0,Vector3.zero,Quaternion.Euler(0,0,0)) as GameObject).GetComponent("plant_part_leg0_s") as plant_part_leg0_s;
	plant_part_leg1_s = (Instantiate(part_leg1,Vector3.zero,Quaternion.Euler(0,0,0)) as GameObject).GetComponent("plant_part_leg1_s") as plant_part_leg1_s;
	plant_part_leg2_s = (Instantiate(part_leg2,Vector3.zero,Quaternion.Euler(0,0,0)) as GameObject).GetComponent("plant_part_leg2_s") as plant_part_leg2_s;
	plant_part_leg3_s = (Instantiate(part_leg3,Vector3.zero,Quaternion.Euler(0,0,0)) as GameObject).GetComponent("plant_part_leg3_s") as plant_part_leg3_s;
	plant_part_leg4_s = (Instantiate(part_leg4,Vector3.zero,Quaternion.Euler(0,0,0)) as GameObject).GetComponent("plant_part_leg4_s") as plant_part_leg4_s;
	plant_part_leg5_s = (Instantiate(part_leg5,Vector3.zero,Quaternion.Euler(0,0,0)) as GameObject).GetComponent("plant_part_leg5_s") as plant_part_leg5_s;

	// Each new part gets this button's GameObject as its my_button.
	plant_part_leg0_s.my_button=gameObject;
	plant_part_leg1_s.my_button=gameObject;
	plant_part_leg2_s.my_button=gameObject;
	plant_part_leg3_s.my_button=gameObject;
	plant_part_leg4_s.my_button=gameObject;
	plant_part_leg5_s.my_button=gameObject;
}
}
}
