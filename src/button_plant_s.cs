/*
 * Draws a build button for a selected worker and, when pressed, spends 500 money from the shared
 * base_vars_s to spawn plant_on_button for that worker. Start sizes the button from the screen and
 * locks it on mission 1. Update turns touches, and on Windows the mouse, into hover scale, a
 * tooltip flag and calls to press. OnGUI draws from that state. The button destroys itself once
 * its host, given through get_host, is missing or deselected.
 */
using UnityEngine;

[System.Serializable]
public class button_plant_s : MonoBehaviour {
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

	private float scale;
	private float test_x;
	private float test_y;
	private float test_width;
	private float test_height;

	/// <summary>
	/// Counts up to 5 and then stops, so input is ignored until the fifth Update call after
	/// spawning and a click that opened the menu cannot also press this button.
	/// </summary>
	private int time;

	private int i;
	private float mouse_x;
	private float mouse_y;
	private int activate;
	private int draw_text;

	public GUIStyle font;

	private GameObject my_host;

	private worker_s host_s;

	public GameObject plant_on_button;

	private GameObject[] all_buttons;

	private base_vars_s base_vars_s;

	private int available;

	public Texture2D @lock;

	private string lang;

	public button_plant_s () {
		scale = 1;
		available = 1;
	}

	public virtual void Start () {
		lang = PlayerPrefs.GetString("lang");
		// Sizes are fractions of the screen; on 1920x1080 the width is 97.92, the height 99.36, y
		// is 721.44 and x starts near 660.48.
		x = (Screen.width*0.3440003f);
		y = (Screen.height*0.668f);
		width = (Screen.width*0.051f);
		height = (Screen.height*0.092f);
		// Two widths to the right puts this button in the third slot of the row, at about 856.32
		// on a 1920-wide screen.
		x += (width*2);
		mask_width = width;
		mask_height = height;
		mask_x = x;
		mask_y = y;
		if (mask_width != width) {
			mask_x -= (mask_width-width)/2;
		}
		if (mask_height != height) {
			mask_y -= (mask_height-height)/2;
		}
		this.base_vars_s = (GameObject.Find ("base_vars").GetComponent ("base_vars_s") as  base_vars_s );
		if (this.base_vars_s.mission == 1) {
			available = 0;
		}
	}

	public virtual void Update () {
		if (time<5) {
			time++;
		}
		if (time == 5) {
			mouse_x = Input.mousePosition.x;
			// Input measures y from the bottom of the screen but GUI rects measure from the top,
			// so y is flipped here and in every hit test below.
			mouse_y = (Screen.height-Input.mousePosition.y);

			if (Input.touchCount > 0) {
				if (Input.GetTouch(0).phase == TouchPhase.Began) {
					activate = 1;
				}
			}
			if (activate == 1) {
				i = 0;
				while (i < Input.touchCount) {
					touch_x = Input.GetTouch(i).position.x;
					touch_y = (Screen.height-Input.GetTouch(i).position.y);
					// Any touch inside the rectangle enlarges the button, but press runs only in
					// the touch's Began phase, so holding a finger buys once.
					if ((touch_x > mask_x) && (touch_x < (mask_x+mask_width)) && (touch_y > mask_y) && (touch_y<(mask_y+mask_height))) {
						scale = 1.1f;
						print("pressed");
						if (Input.GetTouch(i).phase == TouchPhase.Began) {
							press();
						}
					}
					i++;
				}
			}
			if ((Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.WindowsEditor)) {
				if ((((((((Screen.height-Input.mousePosition.y) > y) && ((Screen.height-Input.mousePosition.y) < (y+height))) && (Input.mousePosition.x > x)) && (Input.mousePosition.x < (x+width)))))) {
					draw_text = 1;
					scale = 1.05f;
					if (Input.GetMouseButton(0)) {
						scale = 1.1f;
					}
					if (Input.GetMouseButtonDown(0)) {
						press();
					}
				}
				else {
					scale = 1;
					draw_text = 0;
				}
			}
		}
		// my_host stays null until get_host runs, so without a host the button removes itself on
		// its first Update; a destroyed host also compares equal to null here.
		if (my_host == null) {
			Destroy(gameObject);
		}
		// The null test comes first so host_s is read only when a host exists.
		if ((my_host != null) && (host_s.select == 0)) {
			Destroy(gameObject);
		}
	}

	public virtual void OnGUI () {
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2((x+(width/2)), (y+(height/2))));
		GUI.DrawTexture(new Rect(x, y, width, height), button_image);
		if (draw_text == 1) {
			if (available == 1) {
				if (lang == "eng") {
					// Any lang other than "eng", including an unset preference, shows the Russian
					// tooltip, placed 50 pixels left of and 100 above the cursor.
					GUI.Label(new Rect(((Input.mousePosition.x-50)), (((Screen.height-Input.mousePosition.y)-100)), 100, 100), "-SPIDER PLANT-\nAllows to build robots spiders\nCost: 500", font);
				}
				else {
					GUI.Label(new Rect(((Input.mousePosition.x-50)), (((Screen.height-Input.mousePosition.y)-100)), 100, 100), "-ЗАВОД-\nПозволяет конструировать боевых пауков\nЦена: 500", font);
				}
			}
		}
		if (available == 0) {
			GUI.DrawTexture(new Rect((x), (y), width, height), @lock);
		}
	}

	public virtual void press () {
		if (available == 1) {
			if (this.base_vars_s.money >= 500) {
				this.base_vars_s.money -= 500;
				(Instantiate(plant_on_button, transform.position, Quaternion.Euler(0, 0, 0)) as  GameObject).SendMessage("get_host", my_host);
				my_host.SendMessage("unselected");
				var host_worker_s = (my_host.GetComponent("worker_s") as  worker_s );
				host_worker_s.force_point = 1;
				// Random.value is between 0 and 1, so a worker at x 10 gets a target between 10
				// and 11: a small nudge from where it stands.
				host_worker_s.to_x = (host_worker_s.transform.position.x+Random.value);
				host_worker_s.to_z = (host_worker_s.transform.position.z+Random.value);
				host_worker_s.target_coord.x = (host_worker_s.transform.position.x);
				host_worker_s.target_coord.z = (host_worker_s.transform.position.z);
				host_worker_s.to_free_x = 0;
				host_worker_s.to_free_z = 0;
				host_worker_s.rot_time = 2;
				host_worker_s.move = 1;
				host_worker_s.start_drill = 0;
				host_worker_s.min_dist_from_coord = 2;
				host_worker_s.mine = null;
				host_worker_s.smeltery_s = null;
				host_worker_s.go_to_smeltery = 0;
				// Removing all active objects tagged worker_buttons closes the whole button row
				// after a purchase.
				all_buttons = GameObject.FindGameObjectsWithTag("worker_buttons");
				i = 0;
				while (i < all_buttons.Length) {
					Destroy(all_buttons[i]);
					i++;
				}
			}
			else {
				if (lang == "eng") {
					GameObject.Find("gui_drawer").SendMessage("show_text", "Not enough uranium!");
				}
				else {
					GameObject.Find("gui_drawer").SendMessage("show_text", "Не хватает ресурсов!");
				}
			}
		}
	}

	/// <summary>
	/// Caches the host's worker_s, which Update reads for the select test and press reconfigures.
	/// </summary>
	public virtual void get_host ( GameObject obj ) {
		my_host = obj;
		host_s = (my_host.GetComponent("worker_s") as  worker_s );
	}
}
