/*
 * One entry in the parts panel, placed sixth in its row, that applies choice 5 to whichever plant
 * button opened it. Start places the entry and uses my_button's name to choose which button script
 * to hold and which cost text to show, in English or the other language; it also locks the entry
 * in missions 1 to 4. FixedUpdate grows scale from 0 as a pop-in. Update handles touch and, on the
 * Windows player or editor, mouse hover, the tooltip and release. OnGUI draws the frame, the part
 * icon, the tooltip or the lock. press writes 5 into the opening button's curr_* field and into
 * the matching selected_* field of that button's plant_s, then removes every part_buttons object.
 */
using System;
[Serializable]
public class plant_part_leg5_s : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture2D button_image;

    [UnityEngine.HideInInspector]
    public float touch_x;

    [UnityEngine.HideInInspector]
    public float touch_y;

    [UnityEngine.HideInInspector]
    public float width;

    [UnityEngine.HideInInspector]
    public float height;

    [UnityEngine.HideInInspector]
    public float mask_width;

    [UnityEngine.HideInInspector]
    public float mask_height;

    [UnityEngine.HideInInspector]
    public float x;

    [UnityEngine.HideInInspector]
    public float y;

    [UnityEngine.HideInInspector]
    public float mask_x;

    [UnityEngine.HideInInspector]
    public float mask_y;

    /// <summary>
    /// The constructor does not set it, so it starts at 0. OnGUI draws nothing until FixedUpdate
    /// first raises it.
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

    private int activate;

    /// <summary>
    /// Set by gui_plant_body_s.press right after instantiation. Its name decides every branch
    /// below, so it must be set before Start runs.
    /// </summary>
    public UnityEngine.GameObject my_button;

    private gui_plant_leg1_s my_gui_plant_leg1;

    private gui_plant_leg2_s my_gui_plant_leg2;

    private gui_plant_leg3_s my_gui_plant_leg3;

    private gui_plant_leg4_s my_gui_plant_leg4;

    private gui_plant_leg5_s my_gui_plant_leg5;

    private gui_plant_leg6_s my_gui_plant_leg6;

    private UnityEngine.GameObject[] all_parts;

    private gui_plant_body_s my_gui_plant_body;

    private gui_plant_cannon_s my_gui_plant_cannon;

    public UnityEngine.Texture2D image_cannon;

    public UnityEngine.Texture2D image_leg;

    public UnityEngine.Texture2D image_body;

    private plant_s plant_s;

    /// <summary>
    /// Cost text chosen in Start and copied into text while the mouse hovers over the entry.
    /// </summary>
    private string my_text;

    private string text;

    public UnityEngine.Texture2D @lock;

    private base_vars_s base_vars_s;

    /// <summary>
    /// A value of 1 lets press act and shows the tooltip. A value of 0 shows the lock image and
    /// makes press do nothing.
    /// </summary>
    private int available;

    public UnityEngine.GUIStyle font;

    public UnityEngine.GameObject sound_select;

    private string lang;

    /// <summary>
    /// Counts FixedUpdate steps since the object appeared. It lets Update hold off the scale reset
    /// until the pop-in has finished.
    /// </summary>
    private int time2;

    public plant_part_leg5_s() => this.available = 1;

    public virtual void Start()
    {
        this.lang = UnityEngine.PlayerPrefs.GetString("lang");
        // For example, on a 1000x500 screen width ≈ 76 and x = 268 + 5 × 76 = 648, five widths
        // right of the row's left edge; y = 275 and height ≈ 53.
        this.x = UnityEngine.Screen.width * 0.268f;
        this.y = UnityEngine.Screen.height * 0.55f;
        this.width = UnityEngine.Screen.width * 0.07599998f;
        this.height = UnityEngine.Screen.height * 0.1059999f;
        this.x += this.width * 5;
        this.mask_width = this.width;
        this.mask_height = this.height;
        this.mask_x = this.x;
        this.mask_y = this.y;
        if (this.mask_width != this.width)
        {
            float extra_width = this.mask_width - this.width;
            this.mask_x -= extra_width / 2;
        }
        if (this.mask_height != this.height)
        {
            float extra_height = this.mask_height - this.height;
            this.mask_y -= extra_height / 2;
        }
        // Only the exact value "eng" selects English. Any other lang value, including a missing
        // key, takes the second branch.
        if (lang == "eng")
        {
            // Unity appends "(Clone)" to instantiated objects, so these names match buttons
            // created from prefabs of those names. If none matches, my_text stays null and press
            // only plays the sound and clears the panel.
            if (my_button.name == "gui_plant_leg1(Clone)")
            {
                this.my_gui_plant_leg1 = this.my_button.GetComponent("gui_plant_leg1_s") as gui_plant_leg1_s;
                this.my_text = "cost: 300\nHP+100";
            }
            if (my_button.name == "gui_plant_leg2(Clone)")
            {
                this.my_gui_plant_leg2 = this.my_button.GetComponent("gui_plant_leg2_s") as gui_plant_leg2_s;
                this.my_text = "cost: 300\nHP+100";
            }
            if (my_button.name == "gui_plant_leg3(Clone)")
            {
                this.my_gui_plant_leg3 = this.my_button.GetComponent("gui_plant_leg3_s") as gui_plant_leg3_s;
                this.my_text = "cost: 300\nHP+100";
            }
            if (my_button.name == "gui_plant_leg4(Clone)")
            {
                this.my_gui_plant_leg4 = this.my_button.GetComponent("gui_plant_leg4_s") as gui_plant_leg4_s;
                this.my_text = "cost: 300\nHP+100";
            }
            if (my_button.name == "gui_plant_leg5(Clone)")
            {
                this.my_gui_plant_leg5 = this.my_button.GetComponent("gui_plant_leg5_s") as gui_plant_leg5_s;
                this.my_text = "cost: 300\nHP+100";
            }
            if (my_button.name == "gui_plant_leg6(Clone)")
            {
                this.my_gui_plant_leg6 = this.my_button.GetComponent("gui_plant_leg6_s") as gui_plant_leg6_s;
                this.my_text = "cost: 300\nHP+100";
            }
            if (my_button.name == "gui_plant_body(Clone)")
            {
                this.my_gui_plant_body = this.my_button.GetComponent("gui_plant_body_s") as gui_plant_body_s;
                this.my_text = "cost: 300\nHP+250";
            }
            if (my_button.name == "gui_plant_cannon(Clone)")
            {
                this.my_gui_plant_cannon = this.my_button.GetComponent("gui_plant_cannon_s") as gui_plant_cannon_s;
                this.my_text = "cost: 200\nattack: 8\nHP+80";
            }
        }
        else
        {
            if (my_button.name == "gui_plant_leg1(Clone)")
            {
                this.my_gui_plant_leg1 = this.my_button.GetComponent("gui_plant_leg1_s") as gui_plant_leg1_s;
                this.my_text = "цена: 300\nHP+100";
            }
            if (my_button.name == "gui_plant_leg2(Clone)")
            {
                this.my_gui_plant_leg2 = this.my_button.GetComponent("gui_plant_leg2_s") as gui_plant_leg2_s;
                this.my_text = "цена: 300\nHP+100";
            }
            if (my_button.name == "gui_plant_leg3(Clone)")
            {
                this.my_gui_plant_leg3 = this.my_button.GetComponent("gui_plant_leg3_s") as gui_plant_leg3_s;
                this.my_text = "цена: 300\nHP+100";
            }
            if (my_button.name == "gui_plant_leg4(Clone)")
            {
                this.my_gui_plant_leg4 = this.my_button.GetComponent("gui_plant_leg4_s") as gui_plant_leg4_s;
                this.my_text = "цена: 300\nHP+100";
            }
            if (my_button.name == "gui_plant_leg5(Clone)")
            {
                this.my_gui_plant_leg5 = this.my_button.GetComponent("gui_plant_leg5_s") as gui_plant_leg5_s;
                this.my_text = "цена: 300\nHP+100";
            }
            if (my_button.name == "gui_plant_leg6(Clone)")
            {
                this.my_gui_plant_leg6 = this.my_button.GetComponent("gui_plant_leg6_s") as gui_plant_leg6_s;
                this.my_text = "цена: 300\nHP+100";
            }
            if (my_button.name == "gui_plant_body(Clone)")
            {
                this.my_gui_plant_body = this.my_button.GetComponent("gui_plant_body_s") as gui_plant_body_s;
                this.my_text = "цена: 300\nHP+250";
            }
            if (my_button.name == "gui_plant_cannon(Clone)")
            {
                this.my_gui_plant_cannon = this.my_button.GetComponent("gui_plant_cannon_s") as gui_plant_cannon_s;
                this.my_text = "цена: 200\nатака: 8\nHP+80";
            }
        }
        this.base_vars_s = UnityEngine.GameObject.Find("base_vars").GetComponent("base_vars_s") as base_vars_s;
        // Locking is decided once, here, from base_vars_s.mission. An object named base_vars with
        // that component must exist in the scene when Start runs.
        if (this.base_vars_s.mission == 1 || this.base_vars_s.mission == 2 || this.base_vars_s.mission == 3 || this.base_vars_s.mission == 4)
        {
            this.available = 0;
        }
    }

    /// <summary>
    /// Runs at the fixed timestep, so the pop-in takes the same time at any frame rate.
    /// </summary>
    public virtual void FixedUpdate()
    {
        this.time2++;
        // Scale steps 0, 0.15, 0.3 … 0.9, 1.05. That is seven fixed steps, after which growth
        // stops because scale is at least 1.
        if (!(scale >= 1))
        {
            this.scale += 0.15f;
        }
    }

    public virtual void Update()
    {
        // As in gui_plant_body_s, input is read only from the fifth Update call onward.
        if (this.time < 5)
        {
            this.time ++;
        }
        if (this.time == 5)
        {
            this.mouse_x = UnityEngine.Input.mousePosition.x;
            this.mouse_y = UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y;
            if (UnityEngine.Input.touchCount > 0)
            {
                if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
                {
                    // activate latches at 1 once touch 0 begins and is never cleared here.
                    this.activate = 1;
                }
            }
            if (this.activate == 1)
            {
                this.i = 0;
                while (this.i < UnityEngine.Input.touchCount)
                {
                    this.touch_x = UnityEngine.Input.GetTouch(i).position.x;
                    this.touch_y = UnityEngine.Screen.height - UnityEngine.Input.GetTouch(i).position.y;
                    // A strict test against the mask, so touches on an edge are outside. press
                    // runs only on the frame a touch begins.
                    if (!(this.touch_x <= this.mask_x) && !(this.touch_x >= this.mask_x + this.mask_width) && !(this.touch_y <= this.mask_y) && !(this.touch_y >= this.mask_y + this.mask_height))
                    {
                        this.scale = 1.1f;
                        print("pressed");
                        if (UnityEngine.Input.GetTouch(i).phase == UnityEngine.TouchPhase.Began)
                        {
                            this.press();
                        }
                    }
                    ++ this.i;
                }
            }
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsPlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor)
            {
                if (!(UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y <= this.y))
                {
                    if (!(UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y >= this.y + this.height))
                    {
                        if (!(UnityEngine.Input.mousePosition.x <= this.x))
                        {
                            if (!(UnityEngine.Input.mousePosition.x >= this.x + this.width))
                            {
                                this.scale = 1.05f;
                                // The tooltip text is set only while hovering and is cleared below
                                // when the mouse leaves.
                                this.text = this.my_text;
                                if (UnityEngine.Input.GetMouseButton(0))
                                {
                                    this.scale = 1.1f;
                                }
                                // Fires when the mouse button is released over the entry, whereas
                                // gui_plant_body_s fires on button down.
                                if (UnityEngine.Input.GetMouseButtonUp(0))
                                {
                                    this.press();
                                }
                                return;
                            }
                        }
                    }
                }
                // The time2 > 10 condition keeps this reset from cutting short the grow animation,
                // which passes 1 after seven fixed steps.
                if (this.time2 > 10)
                {
                    this.scale = 1;
                }
                this.text = System.String.Empty;
            }
        }
    }

    public virtual void OnGUI()
    {
        // Nothing is drawn while scale is still 0, before the first FixedUpdate step.
        if (scale != 0)
        {
            UnityEngine.GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2(this.scale, this.scale), new UnityEngine.Vector2(this.x + this.width / 2, this.y + this.height / 2));
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.button_image);
            // All six leg buttons share image_leg, while body and cannon each have their own icon.
            if (this.my_button.name == "gui_plant_leg1(Clone)" || this.my_button.name == "gui_plant_leg2(Clone)" || this.my_button.name == "gui_plant_leg3(Clone)" || this.my_button.name == "gui_plant_leg4(Clone)" || this.my_button.name == "gui_plant_leg5(Clone)" || this.my_button.name == "gui_plant_leg6(Clone)")
            {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.image_leg);
            }
            if (this.my_button.name == "gui_plant_body(Clone)")
            {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.image_body);
            }
            if (this.my_button.name == "gui_plant_cannon(Clone)")
            {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.image_cannon);
            }
            if (this.available == 1)
            {
                // The label follows the mouse, 40 pixels above the cursor in GUI coordinates. text
                // is empty unless the mouse is hovering on Windows.
                UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y - 40, 100, 100), this.text, this.font);
            }
            if (this.available == 0)
            {
                // Drawn over the part icon to mark the entry as locked for this mission.
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.@lock);
            }
        }
    }

    public virtual void press()
    {
        if (this.available == 1)
        {
            UnityEngine.Object.Instantiate(this.sound_select, this.transform.position, UnityEngine.Quaternion.Euler(0, 0, 0));
            if (my_button.name == "gui_plant_leg1(Clone)")
            {
                // Each branch writes 5 both to the opening button's displayed choice and to the
                // plant's stored selection. The plant is reached through that button's my_plant.
                this.my_gui_plant_leg1.curr_leg = 5;
                this.plant_s = this.my_gui_plant_leg1.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg1 = 5;
            }
            if (my_button.name == "gui_plant_leg2(Clone)")
            {
                this.my_gui_plant_leg2.curr_leg = 5;
                this.plant_s = this.my_gui_plant_leg2.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg2 = 5;
            }
            if (my_button.name == "gui_plant_leg3(Clone)")
            {
                this.my_gui_plant_leg3.curr_leg = 5;
                this.plant_s = this.my_gui_plant_leg3.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg3 = 5;
            }
            if (my_button.name == "gui_plant_leg4(Clone)")
            {
                this.my_gui_plant_leg4.curr_leg = 5;
                this.plant_s = this.my_gui_plant_leg4.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg4 = 5;
            }
            if (my_button.name == "gui_plant_leg5(Clone)")
            {
                this.my_gui_plant_leg5.curr_leg = 5;
                this.plant_s = this.my_gui_plant_leg5.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg5 = 5;
            }
            if (my_button.name == "gui_plant_leg6(Clone)")
            {
                this.my_gui_plant_leg6.curr_leg = 5;
                this.plant_s = this.my_gui_plant_leg6.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_leg6 = 5;
            }
            if (my_button.name == "gui_plant_body(Clone)")
            {
                this.my_gui_plant_body.curr_body = 5;
                this.plant_s = this.my_gui_plant_body.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_body = 5;
            }
            if (my_button.name == "gui_plant_cannon(Clone)")
            {
                this.my_gui_plant_cannon.curr_cannon = 5;
                this.plant_s = this.my_gui_plant_cannon.my_plant.GetComponent("plant_s") as plant_s;
                this.plant_s.selected_cannon = 5;
            }
            // Gathers every part_buttons object, which includes this entry if its object carries
            // that tag. Destroy takes effect at the end of the frame, so the rest of this call
            // still completes.
            this.all_parts = UnityEngine.GameObject.FindGameObjectsWithTag("part_buttons");
            int part_i = 0;
            while (part_i < this.all_parts.Length)
            {
                UnityEngine.Object.Destroy(this.all_parts[part_i]);
                ++ part_i;
            }
        }
    }

    public virtual void Main()
    {
    }
}
