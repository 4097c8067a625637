/*
 * Draws a fixed banner texture across the upper part of the screen. Start places it using
 * fractions of the screen size, and OnGUI draws it every GUI pass with no input handling.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class mission_select_text_s : MonoBehaviour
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
    /// Set to 1 in the constructor and never changed, so the ScaleAroundPivot call leaves the
    /// drawing at its natural size.
    /// </summary>
    private float scale;

    private float test_x;

    private float test_y;

    private float test_width;

    private float test_height;

    private int time = 0;

    private int i = 0;

    private float mouse_x;

    private float mouse_y;

    private int activate = 0;

    public mission_select_text_s()
    {
        this.scale = 1;
    }

    public virtual void Start()
    {
        // On a 1000 × 600 screen the rect is about x 20, y 115, 962 × 42, so it spans nearly the
        // full width.
        this.x = Screen.width * 0.02f;
        this.y = Screen.height * 0.192f;
        this.width = Screen.width * 0.9619947f;
        this.height = Screen.height * 0.07f;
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

    public virtual void OnGUI()
    {
        GUIUtility.ScaleAroundPivot(new Vector2(this.scale, this.scale), new Vector2(this.x + this.width / 2, this.y + this.height / 2));
        GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.button_image);
    }

    public virtual void press()
    {
        // This only prints a log line; nothing in this class calls it.
        MonoBehaviour.print("!!!!!!!!!!!!!!!!!!");
    }
}
