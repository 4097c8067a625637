/*
 * Draws one level-select button in the fifth slot of a row and loads the mission5_info scene when
 * it is pressed while unlocked. Start reads the unlock flag from PlayerPrefs and places the button
 * using fractions of the screen size. FixedUpdate grows scale from 0 toward 1 so the button pops
 * in. Update waits five frames, then hit-tests touches and, on Windows, the mouse, setting scale
 * as feedback and calling press. OnGUI draws the button, and the lock overlay when locked, at the
 * current scale.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class mission5_s : MonoBehaviour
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
    /// Starts at 0, so OnGUI hides the button until the first FixedUpdate; 1 is resting size, 1.05
    /// is hover and 1.1 is pressed.
    /// </summary>
    private float scale;

    private float test_x;

    private float test_y;

    private float test_width;

    private float test_height;

    /// <summary>
    /// Counts Update calls up to 5, and input is ignored until it reaches 5, so the first five
    /// frames after load cannot register a press.
    /// </summary>
    private int time = 0;

    private int i = 0;

    private float mouse_x;

    private float mouse_y;

    /// <summary>
    /// Set to 1 by the first touch that begins and never cleared, so touch hit-testing only runs
    /// once the screen has been touched.
    /// </summary>
    private int activate = 0;

    public Texture2D @lock;

    /// <summary>
    /// 1 means locked: the lock texture is drawn over the button and press does nothing.
    /// </summary>
    private int lock_me = 1;

    /// <summary>
    /// Counts fixed steps since load; Update checks it before resetting the scale.
    /// </summary>
    private int time2 = 0;

    public mission5_s()
    {
        this.lock_me = 1;
    }

    public virtual void Start()
    {
        // Only the exact string "open" unlocks the button; any other stored value, or no value,
        // leaves it locked.
        if (PlayerPrefs.GetString("level5") == "open")
        {
            this.lock_me = 0;
        }
        this.x = Screen.width * 0.008f;
        this.y = Screen.height * 0.4f;
        this.width = Screen.width * 0.198f;
        this.height = Screen.height * 0.2220001f;
        // Moves right by four button widths into the fifth slot; with Screen.width 1000, x = 8 + 4
        // × 198 = 800.
        this.x += this.width * 4;
        // The touch hit area is the same rectangle as the drawn button.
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

    public virtual void FixedUpdate()
    {
        this.time2 += 1;
        // Adds 0.03 per fixed step until scale reaches 1, which takes about 34 steps from 0; hover
        // and press values are already above 1 and are left alone.
        if (!(this.scale >= 1))
        {
            this.scale += 0.03f;
        }
    }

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
                this.i = 0;
                // Every touch is tested, not only the first, so any finger inside the button
                // counts.
                while (this.i < Input.touchCount)
                {
                    this.touch_x = Input.GetTouch(this.i).position.x;
                    // Touch positions count from the bottom and GUI rects count from the top, so y
                    // is flipped; on a 600-pixel-high screen a touch at 500 becomes 100.
                    this.touch_y = Screen.height - Input.GetTouch(this.i).position.y;
                    // The comparisons are strict, so a touch exactly on an edge misses.
                    if (!(this.touch_x <= this.mask_x) && !(this.touch_x >= this.mask_x + this.mask_width) && !(this.touch_y <= this.mask_y) && !(this.touch_y >= this.mask_y + this.mask_height))
                    {
                        // The touch path only raises scale; nothing in it sets scale back to 1.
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
            // Mouse handling runs only in the Windows player and editor, and it tests the drawn
            // rect rather than the mask fields.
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
                        // Both returns skip the reset below, so the hover or press size stays for
                        // this frame.
                        return;
                    }
                    return;
                }
                // Off the button, scale is reset to 1 only after 40 fixed steps, so the pop-in
                // growth, about 34 steps, is not cut short.
                if (this.time2 > 40)
                {
                    this.scale = 1f;
                }
            }
        }
    }

    public virtual void OnGUI()
    {
        // Skipped while scale is still 0 at startup.
        if (this.scale != 0)
        {
            // Scales the GUI matrix about the button centre so it grows evenly on all sides; the
            // change applies to both draws below.
            GUIUtility.ScaleAroundPivot(new Vector2(this.scale, this.scale), new Vector2(this.x + this.width / 2, this.y + this.height / 2));
            GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.button_image);
            if (this.lock_me == 1)
            {
                // The lock is drawn after the button in the same rect, so it covers it.
                GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.@lock);
            }
        }
    }

    public virtual void press()
    {
        // Pressing a locked button has no effect.
        if (this.lock_me == 0)
        {
            Application.LoadLevel("mission5_info");
        }
    }
}
