/*
 * Draws a build button for a selected worker and, on a tap or click with enough money, spends 700
 * and spawns the electro_on_button object. The new object is handed the same worker, and the
 * worker is sent to a point beside where it stands with its mining and smeltery targets cleared.
 * get_host must supply the worker before the first Update, or the button destroys itself; it also
 * destroys itself once that worker is deselected. Start fixes the rectangle from the screen size,
 * Update turns input into hover scaling and press calls, and OnGUI draws with the scale that
 * Update leaves.
 */
using System;
using UnityEngine;
[Serializable]
public class button_electro_s : MonoBehaviour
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
    private float scale;
    private float test_x;
    private float test_y;
    private float test_width;
    private float test_height;
    /// <summary>
    /// Counts frames up to 5 and then stays there; touch and mouse handling first runs on the fifth
    /// Update.
    /// </summary>
    private int time;
    private int i;
    private float mouse_x;
    private float mouse_y;
    private int activate;
    private int draw_text;
    public GUIStyle font;
    private GameObject my_host;
    public GameObject electro_on_button;
    private GameObject[] all_buttons;
    private worker_s host_s;
    private base_vars_s base_vars_s;
    /// <summary>
    /// 1 lets press act and the tooltip show. Start sets it to 0 for missions 1 and 2, which also
    /// draws the lock texture over the button.
    /// </summary>
    private int available;
    public Texture2D @lock;
    private string lang;
    public button_electro_s()
    {
        scale = 1;
        available = 1;
    }
    public virtual void Start()
    {
        lang = PlayerPrefs.GetString("lang");
        // Example at 1000x600: x=344, width=51, and x is then moved three widths right to 497,
        // with y=400.8 and height=55.2. button_nest_s uses the same row without the shift.
        x = Screen.width * 0.3440003f;
        y = Screen.height * 0.668f;
        width = Screen.width * 0.051f;
        height = Screen.height * 0.092f;
        x += width * 3;
        // The touch mask is set equal to the drawn rectangle, so the centring steps below leave
        // mask_x and mask_y unchanged, and touch and mouse test the same area.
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
        // Finds the shared holder of money and mission by object name; Start needs that object to
        // exist.
        base_vars_s = (GameObject.Find("base_vars").GetComponent("base_vars_s") as base_vars_s);
        if (base_vars_s.mission == 1 || base_vars_s.mission == 2)
            available = 0;
    }
    public virtual void Update()
    {
        if (time < 5)
            time++;
        if (time == 5)
        {
            mouse_x = Input.mousePosition.x;
            mouse_y = Screen.height - Input.mousePosition.y;
            // activate latches to 1 at the first touch whose first contact begins and is never
            // reset, so touches are tested on every later frame.
            if (Input.touchCount > 0)
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                    activate = 1;
            if (activate == 1)
            {
                i = 0;
                for (; i < Input.touchCount; i++)
                {
                    touch_x = Input.GetTouch(i).position.x;
                    touch_y = Screen.height - Input.GetTouch(i).position.y;
                    // Strict comparisons make a touch exactly on an edge count as outside. Any
                    // touch inside enlarges the button, but only one in its Began phase calls
                    // press, so a held finger buys once.
                    if (!(touch_x <= mask_x) && !(touch_x >= mask_x + mask_width) && !(touch_y <= mask_y) && !(touch_y >= mask_y + mask_height))
                    {
                        scale = 1.1f;
                        print("pressed");
                        if (Input.GetTouch(i).phase == TouchPhase.Began)
                            press();
                    }
                }
            }
            // The mouse is handled only in the Windows player and editor. Hovering scales the
            // button to 1.05 and shows the tooltip, holding the left button gives 1.1, and press
            // fires only on the frame the button goes down.
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (!(Screen.height - Input.mousePosition.y <= y) && !(Screen.height - Input.mousePosition.y >= y + height) && !(Input.mousePosition.x <= x) && !(Input.mousePosition.x >= x + width))
                {
                    draw_text = 1;
                    scale = 1.05f;
                    if (Input.GetMouseButton(0))
                        scale = 1.1f;
                    if (Input.GetMouseButtonDown(0))
                        press();
                }
                else
                {
                    scale = 1;
                    draw_text = 0;
                }
            }
        }
        // Runs on every frame, including the first five. The button removes itself when it has no
        // host, or when the host worker's select is 0.
        if (my_host == null)
            UnityEngine.Object.Destroy(gameObject);
        if (my_host != null && host_s.select == 0)
            UnityEngine.Object.Destroy(gameObject);
    }
    public virtual void OnGUI()
    {
        // Changes GUI.matrix around the button centre, so the texture, tooltip and lock drawn
        // after it share the factor; at scale 1.1 a 51-pixel button is drawn about 56 pixels wide.
        GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + (width / 2), y + (height / 2)));
        GUI.DrawTexture(new Rect(x, y, width, height), button_image);
        if (draw_text == 1 && available == 1)
        {
            // The tooltip sits 50 px left of and 100 px above the cursor. Any lang other than
            // "eng" or "rus" shows no text.
            if (lang == "eng")
                GUI.Label(new Rect(Input.mousePosition.x - 50, Screen.height - Input.mousePosition.y - 100, 100, 100), "-POWERHOUSE-\nAllows to repair buildings\nCost: 700", font);
            if (lang == "rus")
                GUI.Label(new Rect(Input.mousePosition.x - 50, Screen.height - Input.mousePosition.y - 100, 100, 100), "-ЭЛЕКТРОСТАНЦИЯ-\nМедленно восстанавливает повреждённые здания\nЦена: 700", font);
        }
        if (available == 0)
            GUI.DrawTexture(new Rect(x, y, width, height), @lock);
    }
    public virtual void press()
    {
        // With available at 0 nothing happens and no message appears. Otherwise money of exactly
        // 700 is enough and leaves 0, and less shows a message: English for "eng", Russian for any
        // other lang.
        if (available == 1)
            if (!(base_vars_s.money < 700))
            {
                base_vars_s.money = base_vars_s.money - 700;
                (UnityEngine.Object.Instantiate(electro_on_button, transform.position, Quaternion.Euler(0, 0, 0)) as GameObject).SendMessage("get_host", my_host);
                my_host.SendMessage("unselected");
                worker_s host_z = null;
                host_z = (my_host.GetComponent("worker_s") as worker_s);
                host_z.force_point = 1;
                // Random.value lies between 0 and 1, so the worker's move point is at most one
                // unit off its current x and z, while target_coord is set to its exact position.
                host_z.to_x = host_z.transform.position.x + UnityEngine.Random.value;
                host_z.to_z = host_z.transform.position.z + UnityEngine.Random.value;
                host_z.target_coord.x = host_z.transform.position.x;
                host_z.target_coord.z = host_z.transform.position.z;
                host_z.to_free_x = 0;
                host_z.to_free_z = 0;
                host_z.rot_time = 2;
                host_z.move = 1;
                host_z.start_drill = 0;
                host_z.min_dist_from_coord = 2;
                host_z.mine = null;
                host_z.smeltery_s = null;
                host_z.go_to_smeltery = 0;
                // Removes every object tagged worker_buttons after the purchase.
                all_buttons = GameObject.FindGameObjectsWithTag("worker_buttons");
                i = 0;
                for (; i < all_buttons.Length; i++)
                    UnityEngine.Object.Destroy(all_buttons[i]);
            }
            else if (lang == "eng")
                GameObject.Find("gui_drawer").SendMessage("show_text", "Not enough uranium!");
            else
                GameObject.Find("gui_drawer").SendMessage("show_text", "Не хватает ресурсов!");
    }
    public virtual void get_host(GameObject obj)
    {
        my_host = obj;
        host_s = (my_host.GetComponent("worker_s") as worker_s);
    }
    public virtual void Main()
    {
    }
}
