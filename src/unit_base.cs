/*
 * Each unit keeps a ring object that follows it, growing while the unit is selected and shrinking
 * otherwise, and draws its minimap marker. Clicking a unit selects it and deselects others unless
 * left shift is held.
 */
using UnityEngine; 


[System.Serializable]
public partial class unit_base : MonoBehaviour
{

  private int select = 0;
  private int was_click = 0;
  private GameObject[] all_units;
  private int i = 0;
  public GameObject under_obj;
  private GameObject my_under_obj;
  public float under_obj_size = 0;
  private float curr_under_obj_scale = 0;
  private minimap_s minimap_s;
  public Texture2D on_map;

  public virtual void Start()
  {
    // The spawn offset does not last: FixedUpdate moves the ring to 0.2 above the unit every step.
    my_under_obj = Instantiate(under_obj,transform.position-new Vector3(0,1.6f,0),Quaternion.Euler(0,0,0)) as GameObject;
    minimap_s = GameObject.Find("gui_drawer").GetComponent<minimap_s>() as minimap_s;
  }

  public virtual void FixedUpdate()
  {
    my_under_obj.transform.position = transform.position+new Vector3(0,0.2f,0);
    my_under_obj.transform.localScale = new Vector3(curr_under_obj_scale,curr_under_obj_scale,curr_under_obj_scale);
  if(select == 1)
  {
  	// Grows 0.1 per step and can overshoot under_obj_size by less than 0.1. It shrinks by 1 per
  	// step, clamped at 0.
  	if(curr_under_obj_scale < under_obj_size) curr_under_obj_scale+=0.1f;
  }
  else
  {
  	if(curr_under_obj_scale > 0) 
  	{
  		curr_under_obj_scale -= 1;
  		if(curr_under_obj_scale<0) curr_under_obj_scale = 0f;
  	}
  }

  }

  public virtual void  selected()
  {
    select = 1;
  }

  public virtual void  unselected()
  {

            // While was_click is 1 the unit ignores deselection, so the clicked unit survives its
            // own broadcast. Only reset_click clears the flag.
            if(was_click == 0)
            select = 0;
  }

	public virtual void OnMouseDown()
	{
		was_click = 1;
		if(!Input.GetKey("left shift"))
		{
			all_units = GameObject.FindGameObjectsWithTag("unit");
			for(i = 0; i < all_units.Length; i++)
			{
				all_units[i].SendMessage("unselected");

			}
		}

		select = 1;
	}
	public virtual void reset_click()
	{
		was_click = 0;
	}
	
	public virtual void OnGUI()
	{
			// World x and z map into the minimap rectangle: x of 1000 lands 0.49 of the map width
			// from map_x. The marker is 10 by 10 pixels.
			GUI.DrawTexture(new Rect(minimap_s.map_x+minimap_s.map_width*transform.position.x*0.00049f,minimap_s.map_y+minimap_s.map_height*transform.position.z*0.00048f,10,10),on_map);
	}
}
