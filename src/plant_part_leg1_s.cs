/*
 * Draws one selectable part button on the immediate-mode GUI and, when it is tapped or clicked,
 * records part choice 1 on a plant through the menu object held in my_button. Start sizes the
 * button from screen fractions, then caches the menu component and tooltip text that match
 * my_button's clone name. FixedUpdate grows scale in from zero, and Update waits five frames
 * before testing touches, and on Windows the mouse, against the button rectangle. OnGUI draws the
 * button at the current scale, and press writes the choice, spawns a sound and destroys every
 * object tagged part_buttons.
 */
using System;

using UnityEngine;


[Serializable]
public class plant_part_leg1_s : MonoBehaviour {
    /// <summary>
    /// Background drawn first in OnGUI; the leg, body or cannon icon is then drawn over it in the
    /// same rectangle.
    /// </summary>
    public Texture2D button_image;

    /// <summary>
    /// Position of the touch last tested, in GUI coordinates with y measured down from the top of
    /// the screen.
    /// </summary>
    [HideInInspector]
    public float touch_x;

    [HideInInspector]
    public float touch_y;

    [HideInInspector]
    public float width;

    [HideInInspector]
    public float height;

    /// <summary>
    /// Hit rectangle used only for touches; Start makes it equal to the drawn rectangle, while the
    /// mouse test reads x, y, width and height directly.
    /// </summary>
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
    /// Draw scale around the button centre: 0 hides the button in OnGUI, FixedUpdate raises it
    /// toward 1, hovering sets 1.05 and a held press 1.1.
    /// </summary>
    private float scale;

    private float test_x;

    private float test_y;

    private float test_width;

    private float test_height;

    /// <summary>
    /// Counts frames up to 5; input is handled only once it reaches 5, so presses during the first
    /// four frames are ignored.
    /// </summary>
    private int time;

    private int i;

    private float mouse_x;

    private float mouse_y;

    /// <summary>
    /// Set to 1 when touch 0 begins after the delay and never cleared here, so from then on every
    /// touch is tested against the mask.
    /// </summary>
    private int activate;

    /// <summary>
    /// Menu object whose name, compared against prefab clone names, decides which part slot this
    /// button changes.
    /// </summary>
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

    /// <summary>
    /// Plant component fetched in press from the matching menu's my_plant.
    /// </summary>
    private plant_s plant_s;

    /// <summary>
    /// Tooltip drawn at the pointer; it holds my_text while the mouse hovers and is emptied when it
    /// leaves.
    /// </summary>
    private string text;

    private string my_text;

    public GUIStyle font;

    public GameObject sound_select;

    /// <summary>
    /// Read from PlayerPrefs key lang; "eng" selects the English tooltips and any other value the
    /// Russian ones.
    /// </summary>
    private string lang;

    /// <summary>
    /// Counts FixedUpdate steps; resetting scale to 1 waits until it exceeds 10, after the grow-in
    /// has already passed 1.
    /// </summary>
    private int time2;

    public plant_part_leg1_s() {
    }

    /// <summary>
    /// Lays the button out from screen fractions. On 1920x1080, x = 1920*0.268 = 514.56, width =
    /// 145.92, y = 594 and height = 114.48, and x then becomes 660.48.
    /// </summary>
    public virtual void Start() {
        lang = PlayerPrefs.GetString("lang");
        x = Screen.width*0.268f;
        y = Screen.height * 0.55f;
        width = Screen.width*0.07599998f;
        height = Screen.height*0.1059999f;
        // Moves the button one width to the right of the row origin at 0.268 of the screen width.
        x += width;
        mask_width = width;
        mask_height = height;
        mask_x = x;
        mask_y = y;
        if (mask_width != width) {
            float mask_width_diff = mask_width - width;
            mask_x -= mask_width_diff/2;
        }
        if (mask_height != height) {
            float mask_height_diff = mask_height - height;
            mask_y -= mask_height_diff/2;
        }
        // At most one branch matches my_button.name, so at most one menu reference is cached; if
        // none matches, my_text stays null and press changes no part but still plays the sound and
        // removes the buttons.
        if (lang == "eng") {
            if ((my_button.name == "gui_plant_leg1(Clone)")) {
                my_gui_plant_leg1 = (gui_plant_leg1_s)my_button.GetComponent("gui_plant_leg1_s");
                my_text = "cost: 10\nHP+5";
            }
            if ((my_button.name == "gui_plant_leg2(Clone)")) {
                my_gui_plant_leg2 = (gui_plant_leg2_s)my_button.GetComponent("gui_plant_leg2_s");
                my_text = "cost: 10\nHP+5";
            }
            if ((my_button.name == "gui_plant_leg3(Clone)")) {
                my_gui_plant_leg3 = (gui_plant_leg3_s)my_button.GetComponent("gui_plant_leg3_s");
                my_text = "cost: 10\nHP+5";
            }
            if ((my_button.name == "gui_plant_leg4(Clone)")) {
                my_gui_plant_leg4 = (gui_plant_leg4_s)my_button.GetComponent("gui_plant_leg4_s");
                my_text = "cost: 10\nHP+5";
            }
            if ((my_button.name == "gui_plant_leg5(Clone)")) {
                my_gui_plant_leg5 = (gui_plant_leg5_s)my_button.GetComponent("gui_plant_leg5_s");
                my_text = "cost: 10\nHP+5";
            }
            if ((my_button.name == "gui_plant_leg6(Clone)")) {
                my_gui_plant_leg6 = (gui_plant_leg6_s)my_button.GetComponent("gui_plant_leg6_s");
                my_text = "cost: 10\nHP+5";
            }
            if ((my_button.name == "gui_plant_body(Clone)")) {
                my_gui_plant_body = (gui_plant_body_s)my_button.GetComponent("gui_plant_body_s");
                my_text = "cost: 30\nHP+20";
            }
            if ((my_button.name == "gui_plant_cannon(Clone)")) {
                my_gui_plant_cannon = (gui_plant_cannon_s)my_button.GetComponent("gui_plant_cannon_s");
                my_text = "cost: 20\nattack:2\nHP+7";
            }
        } else {
            if ((my_button.name == "gui_plant_leg1(Clone)")) {
                my_gui_plant_leg1 = (gui_plant_leg1_s)my_button.GetComponent("gui_plant_leg1_s");
                my_text = "цена: 10\nHP+5";
            }
            if ((my_button.name == "gui_plant_leg2(Clone)")) {
                my_gui_plant_leg2 = (gui_plant_leg2_s)my_button.GetComponent("gui_plant_leg2_s");
                my_text = "цена: 10\nHP+5";
            }
            if ((my_button.name == "gui_plant_leg3(Clone)")) {
                my_gui_plant_leg3 = (gui_plant_leg3_s)my_button.GetComponent("gui_plant_leg3_s");
                my_text = "цена: 10\nHP+5";
            }
            if ((my_button.name == "gui_plant_leg4(Clone)")) {
                my_gui_plant_leg4 = (gui_plant_leg4_s)my_button.GetComponent("gui_plant_leg4_s");
                my_text = "цена: 10\nHP+5";
            }
            if ((my_button.name == "gui_plant_leg5(Clone)")) {
                my_gui_plant_leg5 = (gui_plant_leg5_s)my_button.GetComponent("gui_plant_leg5_s");
                my_text = "цена: 10\nHP+5";
            }
            if ((my_button.name == "gui_plant_leg6(Clone)")) {
                my_gui_plant_leg6 = (gui_plant_leg6_s)my_button.GetComponent("gui_plant_leg6_s");
                my_text = "цена: 10\nHP+5";
            }
            if ((my_button.name == "gui_plant_body(Clone)")) {
                my_gui_plant_body = (gui_plant_body_s)my_button.GetComponent("gui_plant_body_s");
                my_text = "цена: 30\nHP+20";
            }
            if ((my_button.name == "gui_plant_cannon(Clone)")) {
                my_gui_plant_cannon = (gui_plant_cannon_s)my_button.GetComponent("gui_plant_cannon_s");
                my_text = "цена: 20\nатака:2\nHP+7";
            }
        }
    }

    /// <summary>
    /// Grow-in tied to fixed steps: from 0, seven steps of 0.15 reach 1.05, after which nothing
    /// more is added.
    /// </summary>
    public virtual void FixedUpdate() {
        time2 ++;
        if ((scale < 1)) {
            scale += 0.15f;
        }
    }

    /// <summary>
    /// Runs the input handling only from the fifth frame on, first for touches and then, on
    /// Windows, for the mouse.
    /// </summary>
    public virtual void Update() {
        if (time < 5) {
            time ++;
        }
        if (time == 5) {
            mouse_x = Input.mousePosition.x;
            // Flips the mouse y so it matches GUI coordinates, whose origin is the top-left
            // corner.
            mouse_y = Screen.height - Input.mousePosition.y;
            if ((Input.touchCount > 0)) {
                if ((Input.GetTouch(0).phase == TouchPhase.Began)) {
                    activate = 1;
                }
            }
            if ((activate == 1)) {
                // Once past ten fixed steps, scale drops back to 1 each frame unless a touch
                // inside the mask raises it to 1.1 again below.
                if (time2 > 10) {
                    scale = 1;
                }
                {i = 0;
                // Each active touch is checked. A touch inside the mask enlarges the button on
                // every frame it stays there, but press fires only in the frame that touch begins.
                for (; (i < Input.touchCount); ++i) {
                    touch_x = Input.GetTouch(i).position.x;
                    touch_y = Screen.height - Input.GetTouch(i).position.y;
                    if ((touch_x > mask_x) && (touch_x < (mask_x + mask_width)) && (touch_y > mask_y) && (touch_y < (mask_y + mask_height))) {
                        scale = 1.1f;
                        print ("pressed");
                        if ((Input.GetTouch(i).phase == TouchPhase.Began)) {
                            press();
                        }
                    }
                }
                }
            }
            // The mouse is handled only in the Windows editor or player: hovering shows 1.05 and
            // the tooltip, holding button 0 shows 1.1, and releasing button 0 over the button
            // presses it.
            if ((Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.WindowsPlayer)) {
                if ((Screen.height - Input.mousePosition.y > y) && (Screen.height - Input.mousePosition.y < (y + height)) && (Input.mousePosition.x > x) && (Input.mousePosition.x < (x + width))) {
                    scale = 1.05f;
                    text = my_text;
                    if (Input.GetMouseButton(0)) {
                        scale = 1.1f;
                    }
                    if (Input.GetMouseButtonUp(0)) {
                        press();
                    }
                    // Returning keeps the hover scale and tooltip from being reset by the lines
                    // below in the same frame.
                    return ;
                }
                if (time2 > 10) {
                    scale = 1;
                }
                text = "";
            }
        }
    }

    /// <summary>
    /// Draws nothing until the first FixedUpdate has raised scale above 0.
    /// </summary>
    public virtual void OnGUI() {
        if (scale != 0) {
            // Scales the GUI matrix around the button centre so the button grows in place; the
            // tooltip label drawn afterwards uses the same matrix.
            GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width/2, y + height/2));
            GUI.DrawTexture(new Rect(x, y, width, height), button_image);
            // All six leg menus share the leg icon.
            if (((((((my_button.name == "gui_plant_leg1(Clone)") || (my_button.name == "gui_plant_leg2(Clone)")) || (my_button.name == "gui_plant_leg3(Clone)")) || (my_button.name == "gui_plant_leg4(Clone)")) || (my_button.name == "gui_plant_leg5(Clone)")) || (my_button.name == "gui_plant_leg6(Clone)"))) {
                GUI.DrawTexture(new Rect(x, y, width, height), image_leg);
            }
            if ((my_button.name == "gui_plant_body(Clone)")) {
                GUI.DrawTexture(new Rect(x, y, width, height), image_body);
            }
            if ((my_button.name == "gui_plant_cannon(Clone)")) {
                GUI.DrawTexture(new Rect(x, y, width, height), image_cannon);
            }
            // Tooltip box of 100 by 100 at the pointer, raised 40 pixels; text is assigned only in
            // the Windows mouse branch.
            GUI.Label(new Rect(Input.mousePosition.x, ((Screen.height - Input.mousePosition.y) - 40), 100, 100), text, font);
        }
    }

    /// <summary>
    /// Applies choice 1 to the slot named by my_button: the menu's curr_leg, curr_body or
    /// curr_cannon and the matching selected_ field on its plant both become 1. A select sound
    /// object is spawned at this transform first.
    /// </summary>
    public virtual void press() {
        UnityEngine.Object.Instantiate(sound_select, transform.position, Quaternion.Euler(0, 0, 0));
        if ((my_button.name == "gui_plant_leg1(Clone)")) {
            my_gui_plant_leg1.curr_leg = 1;
            plant_s = (plant_s)my_gui_plant_leg1.my_plant.GetComponent("plant_s");
            plant_s.selected_leg1 = 1;
        }
        if ((my_button.name == "gui_plant_leg2(Clone)")) {
            my_gui_plant_leg2.curr_leg = 1;
            plant_s = (plant_s)my_gui_plant_leg2.my_plant.GetComponent("plant_s");
            plant_s.selected_leg2 = 1;
        }
        if ((my_button.name == "gui_plant_leg3(Clone)")) {
            my_gui_plant_leg3.curr_leg = 1;
            plant_s = (plant_s)my_gui_plant_leg3.my_plant.GetComponent("plant_s");
            plant_s.selected_leg3 = 1;
        }
        if ((my_button.name == "gui_plant_leg4(Clone)")) {
            my_gui_plant_leg4.curr_leg = 1;
            plant_s = (plant_s)my_gui_plant_leg4.my_plant.GetComponent("plant_s");
            plant_s.selected_leg4 = 1;
        }
        if ((my_button.name == "gui_plant_leg5(Clone)")) {
            my_gui_plant_leg5.curr_leg = 1;
            plant_s = (plant_s)my_gui_plant_leg5.my_plant.GetComponent("plant_s");
            plant_s.selected_leg5 = 1;
        }
        if ((my_button.name == "gui_plant_leg6(Clone)")) {
            my_gui_plant_leg6.curr_leg = 1;
            plant_s = (plant_s)my_gui_plant_leg6.my_plant.GetComponent("plant_s");
            plant_s.selected_leg6 = 1;
        }
        if ((my_button.name == "gui_plant_body(Clone)")) {
            my_gui_plant_body.curr_body = 1;
            plant_s = (plant_s)my_gui_plant_body.my_plant.GetComponent("plant_s");
            plant_s.selected_body = 1;
        }
        if ((my_button.name == "gui_plant_cannon(Clone)")) {
            plant_s = (plant_s)my_gui_plant_cannon.my_plant.GetComponent("plant_s");
            plant_s.selected_cannon = 1;
            my_gui_plant_cannon.curr_cannon = 1;
        }
        // Every object tagged part_buttons is then destroyed, this one included if it carries the
        // tag; Unity carries out Destroy at the end of the frame.
        all_parts = GameObject.FindGameObjectsWithTag("part_buttons");
        {i = 0;
        for (; (i < all_parts.Length); ++i) {
            UnityEngine.Object.Destroy(all_parts[i]);
        }
        }
    }

    public virtual void Main() {
    }
}
