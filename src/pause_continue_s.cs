/*
 * Draws a pause-menu button near the middle of the screen and, when it is pressed, asks the object
 * named base_vars to run pause_press. Start places the button using fractions of the screen size.
 * Update waits five frames, then hit-tests touches and, on Windows, the mouse to set a feedback
 * scale and call press. OnGUI draws the texture scaled about its centre.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class pause_continue_s : MonoBehaviour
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
    /// Set to 1 by the constructor; 1 is resting size, 1.05 is hover and 1.1 is pressed.
    /// </summary>
    private float scale;

    private float test_x;

    private float test_y;

    private float test_width;

    private float test_height;

    /// <summary>
    /// Counts Update calls up to 5, and input is ignored until then.
    /// </summary>
    private int time = 0;

    private int i = 0;

    private float mouse_x;

    private float mouse_y;

    /// <summary>
    /// Set to 1 by the first touch that begins and never cleared.
    /// </summary>
    private int activate = 0;

    public pause_continue_s()
    {
        this.scale = 1;
    }

    public virtual void Start()
    {
        // On a 1000 × 600 screen the rect is about x 382, y 287, 228 × 115.
        this.x = Screen.width * 0.3820004f;
        this.y = Screen.height * 0.4780006f;
        this.width = Screen.width * 0.2280001f;
        this.height = Screen.height * 0.192f;
        this.mask_width = this.width;
        this.mask_height = this.height;
        this.mask_x = this.x;
        this.mask_y = this.y;
        if (this.mask_width != this.width)
        {
            float dif_x = this.mask_width - this.width;
            this.mask_x -= dif_x / 2;
        }
        if (this.mask_height != this.height)
        {
            float dif_y = this.mask_height - this.height;
            this.mask_y -= dif_y / 2;
        }
    }

    /// <summary>
    /// Driven by Update, which Unity keeps calling even when Time.timeScale is 0, so the button
    /// responds while time is stopped.
    /// </summary>
    public virtual void Update()
    {
        if (this.time < 5)
        {
            this.time += 1;
        }
        if (this.time == 5)
        {
            this.mouse_x = Input.mousePosition.x;
            this.mouse_y = Screen.height - Input.mousePosition.y;
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                this.activate = 1;
            }
            if (this.activate == 1)
            {
                // Scale is reset to 1 before the touch loop each frame, so the enlarged size lasts
                // only while a finger stays inside.
                this.scale = 1f;
                this.i = 0;
                while (this.i < Input.touchCount)
                {
                    this.touch_x = Input.GetTouch(this.i).position.x;
                    // Touch y counts from the bottom, so it is flipped to match the top-down GUI
                    // rect.
                    this.touch_y = Screen.height - Input.GetTouch(this.i).position.y;
                    if (!(this.touch_x <= this.mask_x) && !(this.touch_x >= this.mask_x + this.mask_width) && !(this.touch_y <= this.mask_y) && !(this.touch_y >= this.mask_y + this.mask_height))
                    {
                        this.scale = 1.1f;
                        MonoBehaviour.print("pressed");
                        // press fires only in the Began phase, so a held finger triggers it once.
                        if (Input.GetTouch(this.i).phase == TouchPhase.Began)
                        {
                            this.press();
                        }
                    }
                    this.i += 1;
                }
            }
            // Mouse handling runs only in the Windows player and editor, and it uses the drawn
            // rect.
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (!(Screen.height - Input.mousePosition.y <= this.y) && !(Screen.height - Input.mousePosition.y >= this.y + this.height) && !(Input.mousePosition.x <= this.x) && !(Input.mousePosition.x >= this.x + this.width))
                {
                    this.scale = 1.05f;
                    if (Input.GetMouseButton(0))
                    {
                        this.scale = 1.1f;
                    }
                    if (Input.GetMouseButtonDown(0))
                    {
                        this.press();
                        return;
                    }
                    // Both returns skip the reset below, keeping the hover or press size for this
                    // frame.
                    return;
                }
                // The mouse is off the button, so scale goes straight back to rest size.
                this.scale = 1f;
            }
        }
    }

    public virtual void OnGUI()
    {
        // Scales about the button centre so it grows evenly on all sides.
        GUIUtility.ScaleAroundPivot(new Vector2(this.scale, this.scale), new Vector2(this.x + this.width / 2, this.y + this.height / 2));
        GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.button_image);
    }

    public virtual void press()
    {
        // Find returns null when no active object has this name, and this line would then throw;
        // SendMessage calls pause_press on that object's components.
        GameObject.Find("base_vars").SendMessage("pause_press");
    }
}
