/*
 * Draws one selectable option button and, when pressed, writes option number 4 into the plant slot
 * named by the linked `my_button`, then destroys every object tagged "part_buttons". Start
 * positions the button from screen fractions, uses my_button's name to cache that slot's component
 * and tooltip, and locks the button in missions 1 to 3. FixedUpdate grows `scale` from zero for a
 * pop-in, and Update handles touches and, on the Windows player or editor, the mouse. OnGUI draws
 * the scaled button, slot icon, and a tooltip or lock, all from the shared x, y, width, height and
 * scale.
 */
using System;
using UnityEngine;

[Serializable]
public class plant_part_leg4_s : MonoBehaviour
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
    /// 0 until the first FixedUpdate, so OnGUI skips drawing at first; grows by 0.15 per fixed
    /// step, becomes 1.05 on hover and 1.1 when pressed.
    /// </summary>
    private float scale;
    private float test_x;
    private float test_y;
    private float test_width;
    private float test_height;
    /// <summary>
    /// Update call counter capped at 5; input is read only from the fifth call onward.
    /// </summary>
    private int time;
    private int i;
    private float mouse_x;
    private float mouse_y;
    /// <summary>
    /// Set to 1 once touch 0 begins and never reset, so touch hit tests need a touch that starts
    /// after the delay.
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
    /// 1 allows selection and shows the tooltip; 0 blocks press and draws the lock overlay.
    /// </summary>
    private int available;
    public GUIStyle font;
    public GameObject sound_select;
    private string lang;
    /// <summary>
    /// Fixed-step counter; the mouse-away reset to scale 1 is held off until it exceeds 10, leaving
    /// room for the 7-step pop-in.
    /// </summary>
    private int time2;
    public plant_part_leg4_s()
    {
        // Available unless Start's mission check locks it.
        this.available = 1;
    }

    public virtual void Start()
    {
        // "eng" picks the English tooltip texts; any other stored value, or no key, picks the
        // second set with identical numbers.
        this.lang = PlayerPrefs.GetString("lang");
        // Example at 1920x1080: x = 514.56 and width ≈ 145.92, so shifting four widths right gives
        // x ≈ 1098.24; y = 594 and height ≈ 114.48.
        this.x = Screen.width * 0.268f;
        this.y = Screen.height * 0.55f;
        this.width = Screen.width * 0.07599998f;
        this.height = Screen.height * 0.1059999f;
        this.x = this.x + this.width * 4;
        // The mask starts equal to the button. The checks centre a differently sized mask, e.g. a
        // height of 124 on 114 moves mask_y up by 5; equal sizes change nothing.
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
            // Only the branch matching my_button's clone name runs, caching the component that
            // press updates and choosing the tooltip; with no match, my_text stays unset.
            if (this.my_button.name == "gui_plant_leg1(Clone)") {
                this.my_gui_plant_leg1 = this.my_button.GetComponent("gui_plant_leg1_s") as gui_plant_leg1_s;
                this.my_text = "cost: 150\nHP+60";
            }
            if (this.my_button.name == "gui_plant_leg2(Clone)") {
                this.my_gui_plant_leg2 = this.my_button.GetComponent("gui_plant_leg2_s") as gui_plant_leg2_s;
                this.my_text = "cost: 150\nHP+60";
            }
            if (this.my_button.name == "gui_plant_leg3(Clone)") {
                this.my_gui_plant_leg3 = this.my_button.GetComponent("gui_plant_leg3_s") as gui_plant_leg3_s;
                this.my_text = "cost: 150\nHP+60";
            }
            if (this.my_button.name == "gui_plant_leg4(Clone)") {
                this.my_gui_plant_leg4 = this.my_button.GetComponent("gui_plant_leg4_s") as gui_plant_leg4_s;
                this.my_text = "cost: 150\nHP+60";
            }
            if (this.my_button.name == "gui_plant_leg5(Clone)") {
                this.my_gui_plant_leg5 = this.my_button.GetComponent("gui_plant_leg5_s") as gui_plant_leg5_s;
                this.my_text = "cost: 150\nHP+60";
            }
            if (this.my_button.name == "gui_plant_leg6(Clone)") {
                this.my_gui_plant_leg6 = this.my_button.GetComponent("gui_plant_leg6_s") as gui_plant_leg6_s;
                this.my_text = "cost: 150\nHP+60";
            }
            if (this.my_button.name == "gui_plant_body(Clone)") {
                this.my_gui_plant_body = this.my_button.GetComponent("gui_plant_body_s") as gui_plant_body_s;
                this.my_text = "cost: 200\nHP+160";
            }
            if (this.my_button.name == "gui_plant_cannon(Clone)") {
                this.my_gui_plant_cannon = this.my_button.GetComponent("gui_plant_cannon_s") as gui_plant_cannon_s;
                this.my_text = "cost: 130\nattack: 6\nHP+40";
            }
        }
        else {
            if (this.my_button.name == "gui_plant_leg1(Clone)") {
                this.my_gui_plant_leg1 = this.my_button.GetComponent("gui_plant_leg1_s") as gui_plant_leg1_s;
                this.my_text = "цена: 150\nHP+60";
            }
            if (this.my_button.name == "gui_plant_leg2(Clone)") {
                this.my_gui_plant_leg2 = this.my_button.GetComponent("gui_plant_leg2_s") as gui_plant_leg2_s;
                this.my_text = "цена: 150\nHP+60";
            }
            if (this.my_button.name == "gui_plant_leg3(Clone)") {
                this.my_gui_plant_leg3 = this.my_button.GetComponent("gui_plant_leg3_s") as gui_plant_leg3_s;
                this.my_text = "цена: 150\nHP+60";
            }
            if (this.my_button.name == "gui_plant_leg4(Clone)") {
                this.my_gui_plant_leg4 = this.my_button.GetComponent("gui_plant_leg4_s") as gui_plant_leg4_s;
                this.my_text = "цена: 150\nHP+60";
            }
            if (this.my_button.name == "gui_plant_leg5(Clone)") {
                this.my_gui_plant_leg5 = this.my_button.GetComponent("gui_plant_leg5_s") as gui_plant_leg5_s;
                this.my_text = "цена: 150\nHP+60";
            }
            if (this.my_button.name == "gui_plant_leg6(Clone)") {
                this.my_gui_plant_leg6 = this.my_button.GetComponent("gui_plant_leg6_s") as gui_plant_leg6_s;
                this.my_text = "цена: 150\nHP+60";
            }
            if (this.my_button.name == "gui_plant_body(Clone)") {
                this.my_gui_plant_body = this.my_button.GetComponent("gui_plant_body_s") as gui_plant_body_s;
                this.my_text = "цена: 200\nHP+160";
            }
            if (this.my_button.name == "gui_plant_cannon(Clone)") {
                this.my_gui_plant_cannon = this.my_button.GetComponent("gui_plant_cannon_s") as gui_plant_cannon_s;
                this.my_text = "цена: 130\nатака: 6\nHP+40";
            }
        }
        // If no object named "base_vars" exists, Find returns null and this line throws, so the
        // lock check is skipped.
        this.base_vars_s = GameObject.Find("base_vars").GetComponent("base_vars_s") as base_vars_s;
        // Missions 1, 2 and 3 lock this option; any other mission leaves it selectable.
        if (this.base_vars_s.mission == 1 || this.base_vars_s.mission == 2 || this.base_vars_s.mission == 3) {
            this.available = 0;
        }
    }

    public virtual void FixedUpdate()
    {
        this.time2++;
        // Pop-in animation: 0 → 0.15 → … → about 1.05 after 7 steps, then it stops; hover and
        // press values are already at or above 1.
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
            // Flips Unity's bottom-up screen y into the top-down GUI space used by the rects.
            this.mouse_y = Screen.height - Input.mousePosition.y;
            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Began) {
                    this.activate = 1;
                }
            }
            if (this.activate == 1) {
                this.i = 0;
                // Each touch is checked with exclusive edges; inside, scale is 1.1 while it is
                // held, and press runs only on the frame that touch has phase Began.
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
                // Strict inside test against the button rect. Hover gives 1.05 and the tooltip,
                // holding gives 1.1, and releasing presses; the return keeps the reset below from
                // undoing this frame's hover.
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
                // Pointer away: scale returns to 1 only after 10 fixed steps, and the tooltip text
                // is emptied.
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
            // Scaling around the button centre keeps it centred; at 1.05 a 145.92-wide button
            // draws about 153.2 wide, about 3.6 past each side.
            GUIUtility.ScaleAroundPivot(new Vector2(this.scale, this.scale), new Vector2(this.x + this.width / 2, this.y + this.height / 2));
            GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.button_image);
            // Any of the six leg clone names shows image_leg; body and cannon each have their own
            // icon.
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
                // The tooltip is drawn 40 px above the mouse pointer in a 100x100 box with the
                // font style.
                GUI.Label(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y - 40, 100, 100), this.text, this.font);
            }
            if (this.available == 0) {
                GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.@lock);
            }
        }
    }

    public virtual void press()
    {
        // A locked button ignores presses entirely.
        if (this.available == 1) {
            // Spawns the selection sound object at this transform's position.
            Instantiate(this.sound_select, this.transform.position, Quaternion.Euler(0, 0, 0));
            // The option number 4 goes to both the slot component's curr_* field and the plant's
            // selected_* field. This needs the component Start cached under the same name, or the
            // access fails on null.
            if (this.my_button.name == "gui_plant_leg1(Clone)") {
                this.my_gui_plant_leg1.curr_leg = 4;
                this.plant_s = this.my_gui_plant_leg1.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg1 = 4;
            }
            if (this.my_button.name == "gui_plant_leg2(Clone)") {
                this.my_gui_plant_leg2.curr_leg = 4;
                this.plant_s = this.my_gui_plant_leg2.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg2 = 4;
            }
            if (this.my_button.name == "gui_plant_leg3(Clone)") {
                this.my_gui_plant_leg3.curr_leg = 4;
                this.plant_s = this.my_gui_plant_leg3.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg3 = 4;
            }
            if (this.my_button.name == "gui_plant_leg4(Clone)") {
                this.my_gui_plant_leg4.curr_leg = 4;
                this.plant_s = this.my_gui_plant_leg4.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg4 = 4;
            }
            if (this.my_button.name == "gui_plant_leg5(Clone)") {
                this.my_gui_plant_leg5.curr_leg = 4;
                this.plant_s = this.my_gui_plant_leg5.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg5 = 4;
            }
            if (this.my_button.name == "gui_plant_leg6(Clone)") {
                this.my_gui_plant_leg6.curr_leg = 4;
                this.plant_s = this.my_gui_plant_leg6.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg6 = 4;
            }
            if (this.my_button.name == "gui_plant_body(Clone)") {
                this.my_gui_plant_body.curr_body = 4;
                this.plant_s = this.my_gui_plant_body.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_body = 4;
            }
            if (this.my_button.name == "gui_plant_cannon(Clone)") {
                this.my_gui_plant_cannon.curr_cannon = 4;
                this.plant_s = this.my_gui_plant_cannon.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_cannon = 4;
            }
            // Destroys all tagged part buttons; Destroy is deferred to the end of the frame, so
            // the current Update keeps running.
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
