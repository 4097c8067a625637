/*
 * Shows the second choice button of the part menu on the immediate-mode GUI and, on tap or click,
 * stores part choice 2 for the slot named by my_button. Start places the button two widths right
 * of the row origin and caches the matching menu component and its cost tooltip. FixedUpdate
 * animates scale up from zero, and Update, after a five-frame delay, tests touches and, on
 * Windows, the mouse against the rectangle. OnGUI draws the scaled button, and press writes the
 * choice, plays a sound and removes all part_buttons objects.
 */
using System;

using UnityEngine;


[Serializable]
public class plant_part_leg2_s : MonoBehaviour {
    /// <summary>
    /// Background texture; OnGUI draws the part icon on top of it in the same rectangle.
    /// </summary>
    public Texture2D button_image;

    /// <summary>
    /// Last tested touch position, with y converted to count down from the top of the screen as GUI
    /// rectangles do.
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
    /// Touch hit area, set equal to the drawn rectangle in Start; the mouse test reads x, y, width
    /// and height instead.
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
    /// Scale applied around the button centre: 0 hides the button, FixedUpdate grows it toward 1,
    /// hover uses 1.05 and a held press 1.1.
    /// </summary>
    private float scale;

    private float test_x;

    private float test_y;

    private float test_width;

    private float test_height;

    /// <summary>
    /// Frame counter capped at 5; no input is read until it gets there.
    /// </summary>
    private int time;

    private int i;

    private float mouse_x;

    private float mouse_y;

    /// <summary>
    /// Becomes 1 when touch 0 begins after the delay and is not reset here, so every later frame
    /// tests all touches.
    /// </summary>
    private int activate;

    /// <summary>
    /// Menu object whose clone name selects which part slot and which menu component this button
    /// works with.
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
    /// Plant component looked up in press through the chosen menu's my_plant.
    /// </summary>
    private plant_s plant_s;

    private string my_text;

    /// <summary>
    /// Text drawn beside the pointer: my_text while hovered, empty after the mouse leaves.
    /// </summary>
    private string text;

    public GUIStyle font;

    public GameObject sound_select;

    /// <summary>
    /// PlayerPrefs value under key lang; "eng" gives English tooltips, anything else the Russian
    /// ones.
    /// </summary>
    private string lang;

    /// <summary>
    /// Fixed-step counter; the mouse branch resets scale to 1 only after more than 10 steps, once
    /// the grow-in is done.
    /// </summary>
    private int time2;

    public plant_part_leg2_s() {
    }

    /// <summary>
    /// Sizes the button from screen fractions. For 1920x1080: x = 514.56 and width = 145.92, so x
    /// becomes 514.56 + 2*145.92 = 806.4; y = 594 and height = 114.48.
    /// </summary>
    public virtual void Start() {
        lang = PlayerPrefs.GetString("lang");
        x = (Screen.width*0.268f);
        y = Screen.height * 0.55f;
        width = (Screen.width*0.07599998f);
        height = (Screen.height*0.1059999f);
        // Two widths right of the row origin, next to the button placed one width right.
        x += width*2;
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
        // Only the branch equal to my_button.name runs; with no match no menu is cached, my_text
        // stays null and press alters no part.
        if (lang == "eng") {
            if ((my_button.name == "gui_plant_leg1(Clone)")) {
                my_gui_plant_leg1 = (gui_plant_leg1_s)my_button.GetComponent("gui_plant_leg1_s");
                my_text = "cost: 30\nHP+15";
            }
            if ((my_button.name == "gui_plant_leg2(Clone)")) {
                my_gui_plant_leg2 = (gui_plant_leg2_s)my_button.GetComponent("gui_plant_leg2_s");
                my_text = "cost: 30\nHP+15";
            }
            if ((my_button.name == "gui_plant_leg3(Clone)")) {
                my_gui_plant_leg3 = (gui_plant_leg3_s)my_button.GetComponent("gui_plant_leg3_s");
                my_text = "cost: 30\nHP+15";
            }
            if ((my_button.name == "gui_plant_leg4(Clone)")) {
                my_gui_plant_leg4 = (gui_plant_leg4_s)my_button.GetComponent("gui_plant_leg4_s");
                my_text = "cost: 30\nHP+15";
            }
            if ((my_button.name == "gui_plant_leg5(Clone)")) {
                my_gui_plant_leg5 = (gui_plant_leg5_s)my_button.GetComponent("gui_plant_leg5_s");
                my_text = "cost: 30\nHP+15";
            }
            if ((my_button.name == "gui_plant_leg6(Clone)")) {
                my_gui_plant_leg6 = (gui_plant_leg6_s)my_button.GetComponent("gui_plant_leg6_s");
                my_text = "cost: 30\nHP+15";
            }
            if ((my_button.name == "gui_plant_body(Clone)")) {
                my_gui_plant_body = (gui_plant_body_s)my_button.GetComponent("gui_plant_body_s");
                my_text = "cost: 60\nHP+40";
            }
            if ((my_button.name == "gui_plant_cannon(Clone)")) {
                my_gui_plant_cannon = (gui_plant_cannon_s)my_button.GetComponent("gui_plant_cannon_s");
                my_text = "cost: 50\nattack: 3\nHP+12";
            }
        } else {
            if ((my_button.name == "gui_plant_leg1(Clone)")) {
                my_gui_plant_leg1 = (gui_plant_leg1_s)my_button.GetComponent("gui_plant_leg1_s");
                my_text = "цена: 30\nHP+15";
            }
            if ((my_button.name == "gui_plant_leg2(Clone)")) {
                my_gui_plant_leg2 = (gui_plant_leg2_s)my_button.GetComponent("gui_plant_leg2_s");
                my_text = "цена: 30\nHP+15";
            }
            if ((my_button.name == "gui_plant_leg3(Clone)")) {
                my_gui_plant_leg3 = (gui_plant_leg3_s)my_button.GetComponent("gui_plant_leg3_s");
                my_text = "цена: 30\nHP+15";
            }
            if ((my_button.name == "gui_plant_leg4(Clone)")) {
                my_gui_plant_leg4 = (gui_plant_leg4_s)my_button.GetComponent("gui_plant_leg4_s");
                my_text = "цена: 30\nHP+15";
            }
            if ((my_button.name == "gui_plant_leg5(Clone)")) {
                my_gui_plant_leg5 = (gui_plant_leg5_s)my_button.GetComponent("gui_plant_leg5_s");
                my_text = "цена: 30\nHP+15";
            }
            if ((my_button.name == "gui_plant_leg6(Clone)")) {
                my_gui_plant_leg6 = (gui_plant_leg6_s)my_button.GetComponent("gui_plant_leg6_s");
                my_text = "цена: 30\nHP+15";
            }
            if ((my_button.name == "gui_plant_body(Clone)")) {
                my_gui_plant_body = (gui_plant_body_s)my_button.GetComponent("gui_plant_body_s");
                my_text = "цена: 60\nHP+40";
            }
            if ((my_button.name == "gui_plant_cannon(Clone)")) {
                my_gui_plant_cannon = (gui_plant_cannon_s)my_button.GetComponent("gui_plant_cannon_s");
                my_text = "цена: 50\nатака: 3\nHP+12";
            }
        }
    }

    /// <summary>
    /// From 0, seven fixed steps of 0.15 take scale to 1.05, where growth stops.
    /// </summary>
    public virtual void FixedUpdate() {
        time2 ++;
        if ((scale < 1)) {
            scale += 0.15f;
        }
    }

    /// <summary>
    /// Input handling starts at the fifth frame: touches first, then the Windows-only mouse test.
    /// </summary>
    public virtual void Update() {
        if (time < 5) {
            time ++;
        }
        if (time == 5) {
            mouse_x = Input.mousePosition.x;
            // GUI y runs downward, so the screen-space mouse y is flipped against the screen
            // height.
            mouse_y = Screen.height - Input.mousePosition.y;
            if ((Input.touchCount > 0)) {
                if ((Input.GetTouch(0).phase == TouchPhase.Began)) {
                    activate = 1;
                }
            }
            if ((activate == 1)) {
                {i = 0;
                // A touch inside the mask sets scale to 1.1 on each frame it stays there, and
                // press runs only in the frame it began. In this touch path scale stays at 1.1
                // until the Windows mouse branch resets it.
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
            // Windows editor or player only: hover gives 1.05 and the tooltip, holding button 0
            // gives 1.1, and releasing button 0 over the button presses it.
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
                    // Exits early so the reset to 1 and the tooltip clearing below are skipped
                    // while hovering.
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
    /// Skips drawing while scale is still 0, before the first FixedUpdate.
    /// </summary>
    public virtual void OnGUI() {
        if (scale != 0) {
            // Applies the scale to the GUI matrix around the button centre; the label below is
            // drawn under the same scaling.
            GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width/2, y + height/2));
            GUI.DrawTexture(new Rect(x, y, width, height), button_image);
            // Any of the six leg menus uses the shared leg icon.
            if (((((((my_button.name == "gui_plant_leg1(Clone)") || (my_button.name == "gui_plant_leg2(Clone)")) || (my_button.name == "gui_plant_leg3(Clone)")) || (my_button.name == "gui_plant_leg4(Clone)")) || (my_button.name == "gui_plant_leg5(Clone)")) || (my_button.name == "gui_plant_leg6(Clone)"))) {
                GUI.DrawTexture(new Rect(x, y, width, height), image_leg);
            }
            if ((my_button.name == "gui_plant_body(Clone)")) {
                GUI.DrawTexture(new Rect(x, y, width, height), image_body);
            }
            if ((my_button.name == "gui_plant_cannon(Clone)")) {
                GUI.DrawTexture(new Rect(x, y, width, height), image_cannon);
            }
            // Tooltip placed 40 pixels above the pointer in a 100 by 100 box; text is set only by
            // the Windows mouse branch.
            GUI.Label(new Rect(Input.mousePosition.x, ((Screen.height - Input.mousePosition.y) - 40), 100, 100), text, font);
        }
    }

    /// <summary>
    /// Plays the select sound, then sets the matching menu field (curr_leg, curr_body or
    /// curr_cannon) and the plant's selected_ field for that slot to 2.
    /// </summary>
    public virtual void press() {
        UnityEngine.Object.Instantiate(sound_select, transform.position, Quaternion.Euler(0, 0, 0));
        if ((my_button.name == "gui_plant_leg1(Clone)")) {
            my_gui_plant_leg1.curr_leg = 2;
            plant_s = (plant_s)my_gui_plant_leg1.my_plant.GetComponent("plant_s");
            plant_s.selected_leg1 = 2;
        }
        if ((my_button.name == "gui_plant_leg2(Clone)")) {
            my_gui_plant_leg2.curr_leg = 2;
            plant_s = (plant_s)my_gui_plant_leg2.my_plant.GetComponent("plant_s");
            plant_s.selected_leg2 = 2;
        }
        if ((my_button.name == "gui_plant_leg3(Clone)")) {
            my_gui_plant_leg3.curr_leg = 2;
            plant_s = (plant_s)my_gui_plant_leg3.my_plant.GetComponent("plant_s");
            plant_s.selected_leg3 = 2;
        }
        if ((my_button.name == "gui_plant_leg4(Clone)")) {
            my_gui_plant_leg4.curr_leg = 2;
            plant_s = (plant_s)my_gui_plant_leg4.my_plant.GetComponent("plant_s");
            plant_s.selected_leg4 = 2;
        }
        if ((my_button.name == "gui_plant_leg5(Clone)")) {
            my_gui_plant_leg5.curr_leg = 2;
            plant_s = (plant_s)my_gui_plant_leg5.my_plant.GetComponent("plant_s");
            plant_s.selected_leg5 = 2;
        }
        if ((my_button.name == "gui_plant_leg6(Clone)")) {
            my_gui_plant_leg6.curr_leg = 2;
            plant_s = (plant_s)my_gui_plant_leg6.my_plant.GetComponent("plant_s");
            plant_s.selected_leg6 = 2;
        }
        if ((my_button.name == "gui_plant_body(Clone)")) {
            my_gui_plant_body.curr_body = 2;
            plant_s = (plant_s)my_gui_plant_body.my_plant.GetComponent("plant_s");
            plant_s.selected_body = 2;
        }
        if ((my_button.name == "gui_plant_cannon(Clone)")) {
            my_gui_plant_cannon.curr_cannon = 2;
            plant_s = (plant_s)my_gui_plant_cannon.my_plant.GetComponent("plant_s");
            plant_s.selected_cannon = 2;
        }
        // Finally destroys each object tagged part_buttons, this one too if it has the tag; the
        // destruction completes at the end of the frame.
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
