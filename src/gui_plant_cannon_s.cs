/*
 * Draws a screen-scaled button that shows the chosen cannon picture. When pressed while the plant
 * is idle, it replaces any open part picker with six freshly spawned part objects. Start sizes the
 * button from screen fractions and caches the plant_s component of my_plant. Update polls touches
 * and, on Windows player or editor, the mouse; it sets scale for feedback and calls press on a new
 * touch or click. OnGUI reads scale, plant_s.process and curr_cannon every frame to draw it, so
 * Start must have run before OnGUI or press.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_plant_cannon_s : MonoBehaviour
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
    /// Zoom factor handed from Update to OnGUI: 1 at rest, 1.05 under the mouse, 1.1 while touched
    /// or held.
    /// </summary>
    private float scale = 1;

    private float test_x;

    private float test_y;

    private float test_width;

    private float test_height;

    /// <summary>
    /// Frame counter that holds off all input handling until it reaches 5 on the fifth Update call;
    /// after that it stays at 5.
    /// </summary>
    private int time;

    private int i;

    private float mouse_x;

    private float mouse_y;

    /// <summary>
    /// Set to 1 by the first touch that begins anywhere on screen and never cleared, so the touch
    /// loop then runs every frame.
    /// </summary>
    private int activate;

    public GameObject my_plant;

    private plant_part_leg0_s plant_part_leg0_s;

    private plant_part_leg1_s plant_part_leg1_s;

    private plant_part_leg2_s plant_part_leg2_s;

    private plant_part_leg3_s plant_part_leg3_s;

    private plant_part_leg4_s plant_part_leg4_s;

    private plant_part_leg5_s plant_part_leg5_s;

    /// <summary>
    /// Selects which of image_cannon0 to image_cannon5 OnGUI lays over the background; any other
    /// value shows only button_image.
    /// </summary>
    public int curr_cannon;

    public Texture2D image_cannon0;

    public Texture2D image_cannon1;

    public Texture2D image_cannon2;

    public Texture2D image_cannon3;

    public Texture2D image_cannon4;

    public Texture2D image_cannon5;

    private GameObject[] all_parts;

    public GameObject part_leg0;

    public GameObject part_leg1;

    public GameObject part_leg2;

    public GameObject part_leg3;

    public GameObject part_leg4;

    public GameObject part_leg5;

    private plant_s plant_s;

    public GameObject sound_select;

    public Texture2D image_cannon0_rus;

    public virtual void Start()
    {
        // Only the first cannon picture has a Russian variant, and the language is read only here,
        // once per Start.
        if (PlayerPrefs.GetString("lang") == "rus")
        {
            image_cannon0 = image_cannon0_rus;
        }
        // Rectangle is given as screen fractions in GUI coordinates with the origin at top-left;
        // on 1920x1080 this gives x 791.04, y 760.32, width 126.72, height 112.32.
        x = Screen.width * 0.4120005f;
        y = Screen.height * 0.703998f;
        width = Screen.width * 0.066f;
        height = Screen.height * 0.1039999f;
        mask_width = width;
        mask_height = height;
        mask_x = x;
        mask_y = y;
        if (mask_width != width)
        {
            mask_x -= (mask_width - width) / 2;
        }
        if (mask_height != height)
        {
            mask_y -= (mask_height - height) / 2;
        }
        // OnGUI and press read this on every call, so my_plant must carry a plant_s component when
        // Start runs.
        plant_s = (plant_s)my_plant.GetComponent("plant_s");
    }

    public virtual void Update()
    {
        if (time < 5)
        {
            time++;
        }
        if (time == 5)
        {
            mouse_x = Input.mousePosition.x;
            mouse_y = Screen.height - Input.mousePosition.y;
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                activate = 1;
            }
            if (activate == 1)
            {
                // Reset before the loop so the button returns to normal size once no touch is over
                // it.
                scale = 1;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    touch_x = Input.GetTouch(i).position.x;
                    // Touch y counts up from the bottom of the screen, so it is flipped to match
                    // the top-left GUI rectangle: on a 1080-high screen a touch at 300 becomes
                    // 780, inside 760.32 to 872.64.
                    touch_y = Screen.height - Input.GetTouch(i).position.y;
                    if (touch_x > mask_x && touch_x < mask_x + mask_width && touch_y > mask_y && touch_y < mask_y + mask_height)
                    {
                        scale = 1.1f;
                        print("pressed");
                        // Only a touch's first frame presses, so a held finger calls press once;
                        // several fingers starting inside in the same frame each call it.
                        if (Input.GetTouch(i).phase == TouchPhase.Began)
                        {
                            press();
                        }
                    }
                }
            }
            // Runs after the touch loop, so on these platforms the mouse decides the final scale
            // for the frame.
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Screen.height - Input.mousePosition.y > y && Screen.height - Input.mousePosition.y < y + height && Input.mousePosition.x > x && Input.mousePosition.x < x + width)
                {
                    scale = 1.05f;
                    if (Input.GetMouseButton(0))
                    {
                        scale = 1.1f;
                    }
                    // True only on the click frame, so holding the button calls press once.
                    if (Input.GetMouseButtonDown(0))
                    {
                        press();
                    }
                }
                else
                {
                    scale = 1;
                }
            }
        }
    }

    public virtual void OnGUI()
    {
        GUI.depth = 0;
        // The button is drawn dim grey while process is nonzero; GUI.color stays set for the rest
        // of this OnGUI call.
        if (plant_s.process > 0)
        {
            GUI.color = new Color(0.3f, 0.3f, 0.3f, 1);
        }
        else
        {
            GUI.color = new Color(1, 1, 1, 1);
        }
        // Scales the GUI matrix around the button centre, so the zoom grows the button in place
        // rather than toward its top-left corner.
        GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width / 2, y + height / 2));
        GUI.DrawTexture(new Rect(x, y, width, height), button_image);
        // The part picture is drawn in the same rectangle over the background.
        if (curr_cannon == 0)
        {
            GUI.DrawTexture(new Rect(x, y, width, height), image_cannon0);
        }
        if (curr_cannon == 1)
        {
            GUI.DrawTexture(new Rect(x, y, width, height), image_cannon1);
        }
        if (curr_cannon == 2)
        {
            GUI.DrawTexture(new Rect(x, y, width, height), image_cannon2);
        }
        if (curr_cannon == 3)
        {
            GUI.DrawTexture(new Rect(x, y, width, height), image_cannon3);
        }
        if (curr_cannon == 4)
        {
            GUI.DrawTexture(new Rect(x, y, width, height), image_cannon4);
        }
        if (curr_cannon == 5)
        {
            GUI.DrawTexture(new Rect(x, y, width, height), image_cannon5);
        }
    }

    public virtual void press()
    {
        // Presses are ignored while process is nonzero, the same state OnGUI shows dimmed.
        if (plant_s.process == 0)
        {
            // Plays the select sound by spawning the sound_select prefab at this object.
            Instantiate(sound_select, transform.position, Quaternion.Euler(0, 0, 0));
            // The list is taken before the new objects are spawned, so only the earlier picker is
            // destroyed and repeated presses leave a single set.
            all_parts = GameObject.FindGameObjectsWithTag("part_buttons");
            for (int i = 0; i < all_parts.Length; i++)
            {
                Destroy(all_parts[i]);
            }
            // Each prefab is spawned at the world origin and its script is fetched by name; a
            // prefab without that script leaves null, and the my_button assignment below then
            // throws.
            plant_part_leg0_s = (plant_part_leg0_s)((GameObject)Instantiate(part_leg0, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg0_s");
            plant_part_leg1_s = (plant_part_leg1_s)((GameObject)Instantiate(part_leg1, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg1_s");
            plant_part_leg2_s = (plant_part_leg2_s)((GameObject)Instantiate(part_leg2, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg2_s");
            plant_part_leg3_s = (plant_part_leg3_s)((GameObject)Instantiate(part_leg3, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg3_s");
            plant_part_leg4_s = (plant_part_leg4_s)((GameObject)Instantiate(part_leg4, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg4_s");
            plant_part_leg5_s = (plant_part_leg5_s)((GameObject)Instantiate(part_leg5, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg5_s");
            // Gives each spawned part a reference back to this button's object.
            plant_part_leg0_s.my_button = gameObject;
            plant_part_leg1_s.my_button = gameObject;
            plant_part_leg2_s.my_button = gameObject;
            plant_part_leg3_s.my_button = gameObject;
            plant_part_leg4_s.my_button = gameObject;
            plant_part_leg5_s.my_button = gameObject;
        }
    }

    public virtual void Main()
    {
    }

}
