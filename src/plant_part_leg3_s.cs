/*
 * Draws one selectable option button and, when pressed, writes option number 3 into the plant slot
 * that the linked `my_button` stands for, then destroys every object tagged "part_buttons". Start
 * places the button from screen fractions, uses my_button's name to cache that slot's component
 * and pick a tooltip, and locks the button in missions 1 and 2. FixedUpdate grows `scale` from
 * zero for a pop-in, and Update reads touches and, on the Windows player or editor, the mouse.
 * OnGUI draws the scaled button, its slot icon, and a tooltip or lock overlay, all from the shared
 * x, y, width, height and scale.
 */
using System;
using UnityEngine;

[Serializable]
public class plant_part_leg3_s : MonoBehaviour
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
    /// <summary>
    /// Starts at 0, so OnGUI draws nothing until the first FixedUpdate; rises by 0.15 per fixed
    /// step, is 1.05 while hovered and 1.1 while pressed.
    /// </summary>
    private float scale;
    private float test_x;
    private float test_y;
    private float test_width;
    private float test_height;
    /// <summary>
    /// Counts Update calls up to 5; the first four calls after start ignore all input and the fifth
    /// is the first to handle it.
    /// </summary>
    private int time;
    private int i;
    private float mouse_x;
    private float mouse_y;
    /// <summary>
    /// Latches to 1 the first time touch 0 enters the Began phase and is never cleared, so touch
    /// hit tests run only after a fresh touch starts.
    /// </summary>
    private int activate;
    public GameObject my_button;
    private gui_plant_leg1_s my_gui_plant_leg1;
    private gui_plant_leg2_s my_gui_plant_leg2;
    private gui_plant_leg3_s my_gui_plant_leg3;
    private gui_plant_leg4_s my_gui_plant_leg4;
    private gui_plant_leg5_s my_gui_plant_leg5;
    private gui_plant_leg6_s my_gui_plant_leg6;
    private GameObject[] all_parts;
    private gui_plant_body_s my_gui_plant_body;
    private gui_plant_cannon_s my_gui_plant_cannon;
    public Texture2D image_cannon;
    public Texture2D image_leg;
    public Texture2D image_body;
    private plant_s plant_s;
    private string my_text;
    private string text;
    public Texture2D @lock;
    private base_vars_s base_vars_s;
    /// <summary>
    /// 1 lets press act and shows the tooltip; 0 turns press into a no-op and draws the lock
    /// texture over the button.
    /// </summary>
    private int available;
    public GUIStyle font;
    public GameObject sound_select;
    private string lang;
    /// <summary>
    /// Counts fixed steps; the mouse-away reset to scale 1 waits until this passes 10, since the
    /// pop-in needs 7 steps of 0.15 to reach 1.
    /// </summary>
    private int time2;
    public plant_part_leg3_s()
    {
        // Unlocked by default; only Start can lock it, based on the mission number.
        this.available = 1;
    }

    public virtual void Start()
    {
        // Only the exact value "eng" selects the English tooltips; any other value, including a
        // missing key, selects the second set with the same numbers.
        this.lang = PlayerPrefs.GetString("lang");
        // Example at 1920x1080: x = 514.56 and width ≈ 145.92, so after moving right by three
        // widths x ≈ 952.32; y = 594 and height ≈ 114.48.
        this.x = Screen.width * 0.268f;
        this.y = Screen.height * 0.55f;
        this.width = Screen.width * 0.07599998f;
        this.height = Screen.height * 0.1059999f;
        this.x = this.x + this.width * 3;
        // The mask copies the button rect. The two checks would centre a mask of another size,
        // e.g. a mask 160 wide on a 140-wide button moves mask_x left by 10; with equal sizes they
        // leave it as is.
        this.mask_width = this.width;
        this.mask_height = this.height;
        this.mask_x = this.x;
        this.mask_y = this.y;
        if (this.mask_width != this.width) {
            this.mask_x -= (this.mask_width - this.width) / 2;
        }
        if (this.mask_height != this.height) {
            this.mask_y -= (this.mask_height - this.height) / 2;
        }
        if (this.lang == "eng") {
            // At most one branch matches, since each compares my_button's name to a different
            // clone name; it caches the slot component that press writes to and sets the tooltip.
            if (this.my_button.name == "gui_plant_leg1(Clone)") {
                this.my_gui_plant_leg1 = this.my_button.GetComponent("gui_plant_leg1_s") as gui_plant_leg1_s;
                this.my_text = "cost: 80\nHP+30";
            }
            if (this.my_button.name == "gui_plant_leg2(Clone)") {
                this.my_gui_plant_leg2 = this.my_button.GetComponent("gui_plant_leg2_s") as gui_plant_leg2_s;
                this.my_text = "cost: 80\nHP+30";
            }
            if (this.my_button.name == "gui_plant_leg3(Clone)") {
                this.my_gui_plant_leg3 = this.my_button.GetComponent("gui_plant_leg3_s") as gui_plant_leg3_s;
                this.my_text = "cost: 80\nHP+30";
            }
            if (this.my_button.name == "gui_plant_leg4(Clone)") {
                this.my_gui_plant_leg4 = this.my_button.GetComponent("gui_plant_leg4_s") as gui_plant_leg4_s;
                this.my_text = "cost: 80\nHP+30";
            }
            if (this.my_button.name == "gui_plant_leg5(Clone)") {
                this.my_gui_plant_leg5 = this.my_button.GetComponent("gui_plant_leg5_s") as gui_plant_leg5_s;
                this.my_text = "cost: 80\nHP+30";
            }
            if (this.my_button.name == "gui_plant_leg6(Clone)") {
                this.my_gui_plant_leg6 = this.my_button.GetComponent("gui_plant_leg6_s") as gui_plant_leg6_s;
                this.my_text = "cost: 80\nHP+30";
            }
            if (this.my_button.name == "gui_plant_body(Clone)") {
                this.my_gui_plant_body = this.my_button.GetComponent("gui_plant_body_s") as gui_plant_body_s;
                this.my_text = "cost: 100\nHP+80";
            }
            if (this.my_button.name == "gui_plant_cannon(Clone)") {
                this.my_gui_plant_cannon = this.my_button.GetComponent("gui_plant_cannon_s") as gui_plant_cannon_s;
                this.my_text = "cost: 80\nattack: 4\nHP+20";
            }
        }
        else {
            if (this.my_button.name == "gui_plant_leg1(Clone)") {
                this.my_gui_plant_leg1 = this.my_button.GetComponent("gui_plant_leg1_s") as gui_plant_leg1_s;
                this.my_text = "цена: 80\nHP+30";
            }
            if (this.my_button.name == "gui_plant_leg2(Clone)") {
                this.my_gui_plant_leg2 = this.my_button.GetComponent("gui_plant_leg2_s") as gui_plant_leg2_s;
                this.my_text = "цена: 80\nHP+30";
            }
            if (this.my_button.name == "gui_plant_leg3(Clone)") {
                this.my_gui_plant_leg3 = this.my_button.GetComponent("gui_plant_leg3_s") as gui_plant_leg3_s;
                this.my_text = "цена: 80\nHP+30";
            }
            if (this.my_button.name == "gui_plant_leg4(Clone)") {
                this.my_gui_plant_leg4 = this.my_button.GetComponent("gui_plant_leg4_s") as gui_plant_leg4_s;
                this.my_text = "цена: 80\nHP+30";
            }
            if (this.my_button.name == "gui_plant_leg5(Clone)") {
                this.my_gui_plant_leg5 = this.my_button.GetComponent("gui_plant_leg5_s") as gui_plant_leg5_s;
                this.my_text = "цена: 80\nHP+30";
            }
            if (this.my_button.name == "gui_plant_leg6(Clone)") {
                this.my_gui_plant_leg6 = this.my_button.GetComponent("gui_plant_leg6_s") as gui_plant_leg6_s;
                this.my_text = "цена: 80\nHP+30";
            }
            if (this.my_button.name == "gui_plant_body(Clone)") {
                this.my_gui_plant_body = this.my_button.GetComponent("gui_plant_body_s") as gui_plant_body_s;
                this.my_text = "цена: 100\nHP+80";
            }
            if (this.my_button.name == "gui_plant_cannon(Clone)") {
                this.my_gui_plant_cannon = this.my_button.GetComponent("gui_plant_cannon_s") as gui_plant_cannon_s;
                this.my_text = "цена: 80\nатака: 4\nHP+20";
            }
        }
        // GameObject.Find returns null when no object is named "base_vars", so Start would throw
        // here and the lock check below would not run.
        this.base_vars_s = GameObject.Find("base_vars").GetComponent("base_vars_s") as base_vars_s;
        // Missions 1 and 2 lock this option; every other mission number leaves it available.
        if (this.base_vars_s.mission == 1 || this.base_vars_s.mission == 2) {
            this.available = 0;
        }
    }

    public virtual void FixedUpdate()
    {
        this.time2++;
        // Pop-in: 0.15, 0.30 … reaches about 1.05 after 7 fixed steps and stops; once hover or
        // press has set 1.05 or 1.1, it no longer grows.
        if (!(this.scale >= 1)) {
            this.scale += 0.15f;
        }
    }

    public virtual void Update()
    {
        if (this.time < 5) {
            this.time++;
        }
        if (this.time == 5) {
            this.mouse_x = Input.mousePosition.x;
            // Unity screen coordinates count y from the bottom; subtracting from Screen.height
            // matches the top-down GUI rect used for drawing.
            this.mouse_y = Screen.height - Input.mousePosition.y;
            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Began) {
                    this.activate = 1;
                }
            }
            if (this.activate == 1) {
                this.i = 0;
                // Every active touch is tested with exclusive edges. A touch inside sets scale 1.1
                // on each frame it stays, but press fires only on its Began frame, once for each
                // touch that begins inside in that frame.
                while (this.i < Input.touchCount) {
                    this.touch_x = Input.GetTouch(this.i).position.x;
                    this.touch_y = Screen.height - Input.GetTouch(this.i).position.y;
                    if (!(this.touch_x <= this.mask_x) && !(this.touch_x >= this.mask_x + this.mask_width) && !(this.touch_y <= this.mask_y) && !(this.touch_y >= this.mask_y + this.mask_height)) {
                        this.scale = 1.1f;
                        print("pressed");
                        if (Input.GetTouch(this.i).phase == TouchPhase.Began) {
                            this.press();
                        }
                    }
                    this.i++;
                }
            }
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
                // Strict inside test in GUI coordinates. Hovering sets scale 1.05 and shows the
                // tooltip, holding sets 1.1, and the press fires on mouse-up rather than on
                // mouse-down as with touch. The return skips the reset below.
                if (!(Screen.height - Input.mousePosition.y <= this.y)) if (!(Screen.height - Input.mousePosition.y >= this.y + this.height)) if (!(Input.mousePosition.x <= this.x)) if (!(Input.mousePosition.x >= this.x + this.width)) {
                    this.scale = 1.05f;
                    this.text = this.my_text;
                    if (Input.GetMouseButton(0)) {
                        this.scale = 1.1f;
                    }
                    if (Input.GetMouseButtonUp(0)) {
                        this.press();
                    }
                    return;
                }
                // Pointer outside: after the first 10 fixed steps scale snaps back to 1, and the
                // tooltip is cleared.
                if (this.time2 > 10) {
                    this.scale = 1;
                }
                this.text = string.Empty;
            }
        }
    }

    public virtual void OnGUI()
    {
        if ((double)this.scale != 0) {
            // Scales the GUI matrix around the button centre so that growth is symmetric; at 1.1 a
            // 145.92-wide button draws about 160.5 wide, about 7.3 past each edge.
            GUIUtility.ScaleAroundPivot(new Vector2(this.scale, this.scale), new Vector2(this.x + this.width / 2, this.y + this.height / 2));
            GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.button_image);
            // The icon depends on the slot type: all six leg names share image_leg, while body and
            // cannon have their own textures.
            if (this.my_button.name == "gui_plant_leg1(Clone)" || this.my_button.name == "gui_plant_leg2(Clone)" || this.my_button.name == "gui_plant_leg3(Clone)" || this.my_button.name == "gui_plant_leg4(Clone)" || this.my_button.name == "gui_plant_leg5(Clone)" || this.my_button.name == "gui_plant_leg6(Clone)") {
                GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.image_leg);
            }
            if (this.my_button.name == "gui_plant_body(Clone)") {
                GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.image_body);
            }
            if (this.my_button.name == "gui_plant_cannon(Clone)") {
                GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.image_cannon);
            }
            if (this.available == 1) {
                // The tooltip follows the mouse, 40 px above the pointer, in a 100x100 box.
                GUI.Label(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y - 40, 100, 100), this.text, this.font);
            }
            if (this.available == 0) {
                GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.@lock);
            }
        }
    }

    public virtual void press()
    {
        // When locked, press does nothing: no sound, no selection, and the buttons stay.
        if (this.available == 1) {
            // Spawns the select sound object at this object's transform position.
            Instantiate(this.sound_select, this.transform.position, Quaternion.Euler(0, 0, 0));
            // The value 3 is written both to the slot component's curr_* field and to the plant's
            // selected_* field. This relies on Start having cached the component for the same
            // name; otherwise that field is null here.
            if (this.my_button.name == "gui_plant_leg1(Clone)") {
                this.my_gui_plant_leg1.curr_leg = 3;
                this.plant_s = this.my_gui_plant_leg1.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg1 = 3;
            }
            if (this.my_button.name == "gui_plant_leg2(Clone)") {
                this.my_gui_plant_leg2.curr_leg = 3;
                this.plant_s = this.my_gui_plant_leg2.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg2 = 3;
            }
            if (this.my_button.name == "gui_plant_leg3(Clone)") {
                this.my_gui_plant_leg3.curr_leg = 3;
                this.plant_s = this.my_gui_plant_leg3.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg3 = 3;
            }
            if (this.my_button.name == "gui_plant_leg4(Clone)") {
                this.my_gui_plant_leg4.curr_leg = 3;
                this.plant_s = this.my_gui_plant_leg4.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg4 = 3;
            }
            if (this.my_button.name == "gui_plant_leg5(Clone)") {
                this.my_gui_plant_leg5.curr_leg = 3;
                this.plant_s = this.my_gui_plant_leg5.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg5 = 3;
            }
            if (this.my_button.name == "gui_plant_leg6(Clone)") {
                this.my_gui_plant_leg6.curr_leg = 3;
                this.plant_s = this.my_gui_plant_leg6.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg6 = 3;
            }
            if (this.my_button.name == "gui_plant_body(Clone)") {
                this.my_gui_plant_body.curr_body = 3;
                this.plant_s = this.my_gui_plant_body.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_body = 3;
            }
            if (this.my_button.name == "gui_plant_cannon(Clone)") {
                this.my_gui_plant_cannon.curr_cannon = 3;
                this.plant_s = this.my_gui_plant_cannon.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_cannon = 3;
            }
            // Removes every object tagged "part_buttons"; Unity's Destroy takes effect at the end
            // of the frame, so the rest of this frame's Update still runs.
            this.all_parts = GameObject.FindGameObjectsWithTag("part_buttons");
            this.i = 0;
            for (; this.i < this.all_parts.Length; this.i++) {
                Destroy(this.all_parts[this.i]);
            }
        }
    }

    public virtual void Main()
    {
    }

}
