/*
 * Runs the radar build button for a selected worker: a paid press spends 800 money from
 * base_vars_s and spawns radar_on_button bound to that worker. Start places the button and locks
 * it on missions 1 to 4. Update hit-tests touch and, on Windows, mouse input to set scale, the
 * tooltip flag and calls to press, and it destroys the button once the host is gone or deselected.
 * press also nudges the host's worker_s to a new target and clears every worker button.
 */
using UnityEngine;

[System.Serializable]
public class button_radar_s : MonoBehaviour {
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

	/// <summary>
	/// Scale applied around the button centre in OnGUI: 1 at rest, 1.05 while hovered, 1.1 while
	/// held or touched.
	/// </summary>
	private float scale;
	private float test_x;
	private float test_y;
	private float test_width;
	private float test_height;

	private int time;

	private int i;
	private float mouse_x;
	private float mouse_y;
	/// <summary>
	/// Latched to 1 by the first touch that begins; nothing here resets it, so touch hit tests run
	/// on every later frame.
	/// </summary>
	private int activate;
	private int draw_text;
	
	public GUIStyle font;

	private GameObject my_host;

	private worker_s host_s;

	public GameObject radar_on_button;

	private GameObject[] all_buttons;

	private base_vars_s base_vars_s;

	private int available;

	public Texture2D @lock;

	private string lang;

	public button_radar_s () {
		scale = 1;
		available = 1;
	}

	public virtual void Start () {
		lang = PlayerPrefs.GetString("lang");
		x = (Screen.width*0.3440003f);
		y = (Screen.height*0.668f);
		width = (Screen.width*0.051f);
		height = (Screen.height*0.092f);
		// Five widths to the right makes this the sixth slot; on a 1920-wide screen x is about
		// 660.48 + 489.6 = 1150.08.
		x += (width*5);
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
		// Missions 1 through 4 lock the radar; any other mission value leaves it available.
		if ((((this.base_vars_s.mission == 1) || (this.base_vars_s.mission == 2)) || (this.base_vars_s.mission == 3)) || (this.base_vars_s.mission == 4)) {
			available = 0;
		}
	}

	public virtual void Update () {
		if (time<5) {
			time++;
		}
		if (time == 5) {
			mouse_x = Input.mousePosition.x;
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
					// The test uses the mask rectangle, which Start sets equal to the drawn
					// rectangle, so touch and mouse hit areas match.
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
			// Mouse hover, hold and click are read only in the Windows player and editor; other
			// platforms rely on touch.
			if ((Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.WindowsEditor)) {
				if ((((((((Screen.height-Input.mousePosition.y) > y) && ((Screen.height-Input.mousePosition.y) < (y+height))) && (Input.mousePosition.x > x)) && (Input.mousePosition.x < (x+width)))))) {
					scale = 1.05f;
					draw_text = 1;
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
		if (my_host == null) {
			Destroy(gameObject);
		}
		// A host whose select is 0 has been deselected, so its buttons remove themselves.
		if ((my_host != null) && (host_s.select == 0)) {
			Destroy(gameObject);
		}
	}

	public virtual void OnGUI () {
		// The scaling matrix stays set for the rest of this OnGUI call, so the tooltip and the
		// lock overlay grow with the button.
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2((x+(width/2)), (y+(height/2))));
		GUI.DrawTexture(new Rect(x, y, width, height), button_image);
		if (draw_text == 1) {
			if (available == 1) {
				if (lang == "eng") {
					GUI.Label(new Rect(((Input.mousePosition.x-50)), (((Screen.height-Input.mousePosition.y)-100)), 100, 100), "-RADAR-\nClear the map from a fog\nCost: 800", font);
				}
				else {
					GUI.Label(new Rect(((Input.mousePosition.x-50)), (((Screen.height-Input.mousePosition.y)-100)), 100, 100), "-РАДАР-\nОткрывает всю карту и отображает всех врагов\nЦена: 800", font);
				}
			}
		}
		// When locked, the lock texture covers the button image and no tooltip is drawn.
		if (available == 0) {
			GUI.DrawTexture(new Rect((x), (y), width, height), @lock);
		}
	}

	public virtual void press () {
		// A locked button ignores presses without any message.
		if (available == 1) {
			// Money is checked and deducted before anything spawns; with too little money nothing
			// changes except the notice below.
			if (this.base_vars_s.money >= 800) {
				this.base_vars_s.money -= 800;
				(Instantiate(radar_on_button, transform.position, Quaternion.Euler(0, 0, 0)) as  GameObject).SendMessage("get_host", my_host);
				my_host.SendMessage("unselected");
				var host_worker_s = (my_host.GetComponent("worker_s") as  worker_s );
				host_worker_s.force_point = 1;
				// Each axis gets a random offset between 0 and 1 from the host's current position.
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
				// The purchase ends by destroying all active objects tagged worker_buttons.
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
					GameObject.Find("gui_drawer").SendMessage("show_text", "Не хватает ресурсов");
				}
			}
		}
	}

	/// <summary>
	/// Update's destroy checks depend on this having been called with a host that carries worker_s.
	/// </summary>
	public virtual void get_host ( GameObject obj ) {
		my_host = obj;
		host_s = (my_host.GetComponent("worker_s") as  worker_s );
	}
}
