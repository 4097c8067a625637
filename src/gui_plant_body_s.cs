/*
 * A button on the plant screen that shows the chosen body and, when tapped or clicked while the
 * plant's process value is 0, opens the list of body options. Start localizes the first body
 * image, places the button relative to the screen and caches plant_s from my_plant. Update polls
 * touches and, on the Windows player or editor, the mouse, scaling the button for hover and press
 * feedback and calling press. press removes every object tagged part_buttons and instantiates six
 * option prefabs, pointing each one's my_button at this object. An option such as
 * plant_part_leg5_s reports its choice back through curr_body, which OnGUI uses to pick the
 * overlay image.
 */
using System;
[Serializable]
public class gui_plant_body_s : UnityEngine.MonoBehaviour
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
    /// Must be assigned before Start, which reads its plant_s component. OnGUI and press then use
    /// that cached reference.
    /// </summary>
    public UnityEngine.GameObject my_plant;

    private plant_part_leg0_s plant_part_leg0_s;

    private plant_part_leg1_s plant_part_leg1_s;

    private plant_part_leg2_s plant_part_leg2_s;

    private plant_part_leg3_s plant_part_leg3_s;

    private plant_part_leg4_s plant_part_leg4_s;

    private plant_part_leg5_s plant_part_leg5_s;

    /// <summary>
    /// Selects which of image_body0 to image_body5 is drawn over the button. Any other value leaves
    /// only button_image visible.
    /// </summary>
    public int curr_body;

    public UnityEngine.Texture2D image_body0;

    public UnityEngine.Texture2D image_body1;

    public UnityEngine.Texture2D image_body2;

    public UnityEngine.Texture2D image_body3;

    public UnityEngine.Texture2D image_body4;

    public UnityEngine.Texture2D image_body5;

    private UnityEngine.GameObject[] all_parts;

    public UnityEngine.GameObject part_leg0;

    public UnityEngine.GameObject part_leg1;

    public UnityEngine.GameObject part_leg2;

    public UnityEngine.GameObject part_leg3;

    public UnityEngine.GameObject part_leg4;

    public UnityEngine.GameObject part_leg5;

    private plant_s plant_s;

    /// <summary>
    /// Prefab instantiated at this object's position on each accepted press.
    /// </summary>
    public UnityEngine.GameObject sound_select;

    public UnityEngine.Texture2D image_body0_rus;

    public gui_plant_body_s() => this.scale = 1;

    public virtual void Start()
    {
        // Any lang value other than "rus", including a missing key, keeps the default image_body0.
        if (UnityEngine.PlayerPrefs.GetString("lang") == "rus")
        {
            this.image_body0 = this.image_body0_rus;
        }
        // For example, on a 1000x500 screen this gives x ≈ 402, y ≈ 411, width ≈ 86 and height ≈
        // 69.
        this.x = UnityEngine.Screen.width * 0.4020005f;
        this.y = UnityEngine.Screen.height * 0.8219965f;
        this.width = UnityEngine.Screen.width * 0.08599997f;
        this.height = UnityEngine.Screen.height * 0.1379999f;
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
        this.plant_s = this.my_plant.GetComponent("plant_s") as plant_s;
    }

    public virtual void Update()
    {
        // Input is processed only once time reaches 5, that is, from the fifth Update call after
        // the object appears. The counter then stays at 5.
        if (this.time < 5)
        {
            this.time ++;
        }
        if (this.time == 5)
        {
            this.mouse_x = UnityEngine.Input.mousePosition.x;
            // Input positions have their origin at the bottom left while GUI rectangles use the
            // top left, so y is flipped against Screen.height.
            this.mouse_y = UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y;
            // Only a fresh touch 0 sets activate, and nothing here sets it back to 0. After the
            // first new touch, the per-touch loop below runs on every frame.
            if (UnityEngine.Input.touchCount > 0)
            {
                if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
                {
                    this.activate = 1;
                }
            }
            if (this.activate == 1)
            {
                // Reset to 1 each frame so the enlarged look lasts only while a touch stays inside
                // the mask.
                this.scale = 1;
                this.i = 0;
                while (this.i < UnityEngine.Input.touchCount)
                {
                    this.touch_x = UnityEngine.Input.GetTouch(i).position.x;
                    this.touch_y = UnityEngine.Screen.height - UnityEngine.Input.GetTouch(i).position.y;
                    // The comparisons are strict, so a touch lying exactly on an edge of the mask
                    // counts as outside.
                    if (!(this.touch_x <= this.mask_x) && !(this.touch_x >= this.mask_x + this.mask_width) && !(this.touch_y <= this.mask_y) && !(this.touch_y >= this.mask_y + this.mask_height))
                    {
                        this.scale = 1.1f;
                        print("pressed");
                        // Only the frame a touch begins calls press, so holding a finger on the
                        // button does not repeat it. Several fingers beginning inside in the same
                        // frame each call press.
                        if (UnityEngine.Input.GetTouch(i).phase == UnityEngine.TouchPhase.Began)
                        {
                            this.press();
                        }
                    }
                    ++ this.i;
                }
            }
            // Mouse hover tests x, y, width and height rather than the mask fields; Start sets
            // both to the same values.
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
                                // Scale is 1.05 on hover and 1.1 while the button is held, and
                                // press fires on the frame the mouse button goes down. The early
                                // return keeps the reset below from undoing this scale.
                                this.scale = 1.05f;
                                if (UnityEngine.Input.GetMouseButton(0))
                                {
                                    this.scale = 1.1f;
                                }
                                if (UnityEngine.Input.GetMouseButtonDown(0))
                                {
                                    this.press();
                                }
                                return;
                            }
                        }
                    }
                }
                // Reached only when the mouse is outside the button. It also overrides any
                // enlarged scale the touch loop set this frame.
                this.scale = 1;
            }
        }
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.depth = 0;
        // Any positive process value greys the button; zero or a negative value draws it at full
        // colour. GUI.color applies to every draw after it in this pass, including the body
        // overlay.
        if (!(this.plant_s.process <= 0))
        {
            UnityEngine.GUI.color = new UnityEngine.Color(0.3f, 0.3f, 0.3f, 1);
        }
        else
        {
            UnityEngine.GUI.color = new UnityEngine.Color(1, 1, 1, 1);
        }
        // Scales around the centre. At 1.1, a 69-pixel-high button grows to about 76 pixels, about
        // 3.5 pixels on each side.
        UnityEngine.GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2(this.scale, this.scale), new UnityEngine.Vector2(this.x + this.width / 2, this.y + this.height / 2));
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.button_image);
        if (this.curr_body == 0)
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.image_body0);
        }
        if (this.curr_body == 1)
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.image_body1);
        }
        if (this.curr_body == 2)
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.image_body2);
        }
        if (this.curr_body == 3)
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.image_body3);
        }
        if (this.curr_body == 4)
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.image_body4);
        }
        if (this.curr_body == 5)
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.image_body5);
        }
    }

    public virtual void press()
    {
        // Acts only when process is exactly 0. A negative value is drawn at full colour by OnGUI
        // but is still ignored here.
        if (this.plant_s.process == 0)
        {
            UnityEngine.Object.Instantiate(this.sound_select, this.transform.position, UnityEngine.Quaternion.Euler(0, 0, 0));
            // The tagged objects are gathered before the new options are created. The array
            // therefore holds only the previous panel's objects, and the new instances are not
            // destroyed with them.
            this.all_parts = UnityEngine.GameObject.FindGameObjectsWithTag("part_buttons");
            this.i = 0;
            while (this.i < this.all_parts.Length)
            {
                UnityEngine.Object.Destroy(this.all_parts[this.i]);
                ++ this.i;
            }
            // Instantiate returns Object, so the result is cast to GameObject before the option's
            // script is looked up by name.
            this.plant_part_leg0_s = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.part_leg0, UnityEngine.Vector3.zero, UnityEngine.Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg0_s") as plant_part_leg0_s;
            this.plant_part_leg1_s = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.part_leg1, UnityEngine.Vector3.zero, UnityEngine.Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg1_s") as plant_part_leg1_s;
            this.plant_part_leg2_s = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.part_leg2, UnityEngine.Vector3.zero, UnityEngine.Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg2_s") as plant_part_leg2_s;
            this.plant_part_leg3_s = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.part_leg3, UnityEngine.Vector3.zero, UnityEngine.Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg3_s") as plant_part_leg3_s;
            this.plant_part_leg4_s = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.part_leg4, UnityEngine.Vector3.zero, UnityEngine.Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg4_s") as plant_part_leg4_s;
            this.plant_part_leg5_s = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.part_leg5, UnityEngine.Vector3.zero, UnityEngine.Quaternion.Euler(0, 0, 0))).GetComponent("plant_part_leg5_s") as plant_part_leg5_s;
            // Each option reads my_button.name in its own Start. Unity runs Start before that
            // object's first Update, not inside Instantiate, so setting it right after
            // instantiation is early enough.
            this.plant_part_leg0_s.my_button = this.gameObject;
            this.plant_part_leg1_s.my_button = this.gameObject;
            this.plant_part_leg2_s.my_button = this.gameObject;
            this.plant_part_leg3_s.my_button = this.gameObject;
            this.plant_part_leg4_s.my_button = this.gameObject;
            this.plant_part_leg5_s.my_button = this.gameObject;
        }
    }

    public virtual void Main()
    {
    }
}
