/*
 * Draws and handles the button for a leg slot. It shows the picture chosen by curr_leg and, when
 * pressed while the plant is idle, replaces any open part picker with six freshly spawned part
 * objects linked back to this button. Start sizes it from screen fractions and caches plant_s from
 * my_plant. Update polls touches and, on Windows player or editor, the mouse, setting scale and
 * calling press. OnGUI draws the background and the overlay, dimmed while plant_s.process is
 * nonzero.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_plant_leg1_s : MonoBehaviour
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
    /// Input is ignored until this counter reaches 5 on the fifth Update call; it then stays at 5.
    /// </summary>
    private int time;

    private int i;

    private float mouse_x;

    private float mouse_y;

    /// <summary>
    /// Latches to 1 on the first touch that begins and is never cleared.
    /// </summary>
    private int activate;

    public GameObject part_leg0;

    public GameObject part_leg1;

    public GameObject part_leg2;

    public GameObject part_leg3;

    public GameObject part_leg4;

    public GameObject part_leg5;

    public GameObject my_plant;

    private plant_s plant_s;

    private plant_part_leg0_s plant_part_leg0_s;

    private plant_part_leg1_s plant_part_leg1_s;

    private plant_part_leg2_s plant_part_leg2_s;

    private plant_part_leg3_s plant_part_leg3_s;

    private plant_part_leg4_s plant_part_leg4_s;

    private plant_part_leg5_s plant_part_leg5_s;

    /// <summary>
    /// Picks which of image_leg0 to image_leg5 OnGUI lays over the background; any other value
    /// shows only button_image.
    /// </summary>
    public int curr_leg;

    public Texture2D image_leg0;

    public Texture2D image_leg1;

    public Texture2D image_leg2;

    public Texture2D image_leg3;

    public Texture2D image_leg4;

    public Texture2D image_leg5;

    private GameObject[] all_parts;

    public GameObject sound_select;

    public Texture2D image_leg0_rus;

    public virtual void Start()
    {
        // Only the first leg picture has a Russian variant, and the language is checked only here
        // in Start.
        if (PlayerPrefs.GetString("lang") == "rus")
        {
            image_leg0 = image_leg0_rus;
        }
        // On 1920x1080 these fractions give x 641.28, y 740.88, width 107.52 and height 95.04 in
        // top-left GUI coordinates.
        x = Screen.width * 0.3340003f;
        y = Screen.height * 0.6859983f;
        width = Screen.width * 0.056f;
        height = Screen.height * 0.08799996f;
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
        // OnGUI and press read this on every call, so my_plant must carry plant_s when Start runs.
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
            // A touch beginning anywhere on screen arms the touch path; the hit test comes in the
            // loop below.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                activate = 1;
            }
            if (activate == 1)
            {
                // Every active touch is tested, not only the first.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    touch_x = Input.GetTouch(i).position.x;
                    // On a 1080-high screen, a touch at y 300 flips to 780, which lies inside the
                    // mask range 740.88 to 835.92.
                    touch_y = Screen.height - Input.GetTouch(i).position.y;
                    if (touch_x > mask_x && touch_x < mask_x + mask_width && touch_y > mask_y && touch_y < mask_y + mask_height)
                    {
                        scale = 1.1f;
                        print("pressed");
                        // Only a touch's first frame presses, so a held finger calls press once.
                        if (Input.GetTouch(i).phase == TouchPhase.Began)
                        {
                            press();
                        }
                    }
                }
            }
            // Runs after the touch loop, so on these platforms the mouse sets the final scale for
            // the frame.
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                // Tests the same rectangle that OnGUI draws; outside it, scale returns to 1.
                if (Screen.height - Input.mousePosition.y > y && Screen.height - Input.mousePosition.y < y + height && Input.mousePosition.x > x && Input.mousePosition.x < x + width)
                {
                    scale = 1.05f;
                    if (Input.GetMouseButton(0))
                    {
                        scale = 1.1f;
                    }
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
        // Zooms around the button centre, for example (695.04, 788.4) on 1920x1080, so the button
        // grows in place.
        GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width / 2, y + height / 2));
        GUI.DrawTexture(new Rect(x, y, width, height), button_image);
        // The leg picture is drawn in the same rectangle over the background.
        if (curr_leg == 0)
        {
            GUI.DrawTexture(new Rect(x, y, width, height), image_leg0);
        }
        if (curr_leg == 1)
        {
            GUI.DrawTexture(new Rect(x, y, width, height), image_leg1);
        }
        if (curr_leg == 2)
        {
            GUI.DrawTexture(new Rect(x, y, width, height), image_leg2);
        }
        if (curr_leg == 3)
        {
            GUI.DrawTexture(new Rect(x, y, width, height), image_leg3);
        }
        if (curr_leg == 4)
        {
            GUI.DrawTexture(new Rect(x, y, width, height), image_leg4);
        }
        if (curr_leg == 5)
        {
            GUI.DrawTexture(new Rect(x, y, width, height), image_leg5);
        }
    }

    public virtual void press()
    {
        // Presses are ignored while process is nonzero, which OnGUI shows as dimmed.
        if (plant_s.process == 0)
        {
            Instantiate(sound_select, transform.position, Quaternion.Euler(0, 0, 0));
            // The list is taken before spawning, so only the earlier picker is destroyed and
            // repeated presses leave a single set.
            all_parts = GameObject.FindGameObjectsWithTag("part_buttons");
            for (int i = 0; i < all_parts.Length; i++)
            {
                Destroy(all_parts[i]);
            }
            // Each prefab is spawned at the world origin and its script is fetched by name; a
            // prefab without it leaves null, and the assignment below then throws.
            plant_part_leg0_s = (plant_part_leg0_s)((GameObject)Instantiate(part_leg0, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg0_s");
            plant_part_leg1_s = (plant_part_leg1_s)((GameObject)Instantiate(part_leg1, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg1_s");
            plant_part_leg2_s = (plant_part_leg2_s)((GameObject)Instantiate(part_leg2, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg2_s");
            plant_part_leg3_s = (plant_part_leg3_s)((GameObject)Instantiate(part_leg3, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg3_s");
            plant_part_leg4_s = (plant_part_leg4_s)((GameObject)Instantiate(part_leg4, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg4_s");
            plant_part_leg5_s = (plant_part_leg5_s)((GameObject)Instantiate(part_leg5, Vector3.zero, Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg5_s");
            // Each spawned part gets this button's object, so it can refer back to the slot that
            // opened it.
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
