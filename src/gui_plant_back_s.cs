/*
 * Draws a fixed background panel for the plant screen. Start sizes and places it as fractions of
 * the current screen, and OnGUI draws button_image into that rectangle on every GUI pass. Nothing
 * in this class reads input or changes scale, so the panel is always drawn at its plain size.
 */
using System;
[Serializable]
public class gui_plant_back_s : UnityEngine.MonoBehaviour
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
    /// Set to 1 by the constructor and used as the ScaleAroundPivot factor in OnGUI.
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

    public gui_plant_back_s() => this.scale = 1;

    public virtual void Start()
    {
        // Placement is read from the screen size once, here. For example, on a 1000x500 screen the
        // panel spans x 310 to about 682 and y 328 to about 502. It is not recomputed if the
        // screen size changes later.
        this.x = UnityEngine.Screen.width * 0.3100003f;
        this.y = UnityEngine.Screen.height * 0.6559986f;
        this.width = UnityEngine.Screen.width * 0.3720004f;
        this.height = UnityEngine.Screen.height * 0.3480003f;
        this.mask_width = this.width;
        this.mask_height = this.height;
        this.mask_x = this.x;
        this.mask_y = this.y;
        // The mask fields start equal to the drawn rectangle. If the mask size differs, its origin
        // moves back by half the difference so the hit area stays centred on the drawing.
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
    }

    public virtual void OnGUI()
    {
        // GUI.depth only orders one script's OnGUI against another's; a higher value draws
        // behind, so this panel stays under the depth 0 slots.
        UnityEngine.GUI.depth = 1;
        // The pivot is the rectangle's centre, so a factor above 1 would grow the panel evenly on
        // all sides.
        UnityEngine.GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2(this.scale, this.scale), new UnityEngine.Vector2(this.x + this.width / 2, this.y + this.height / 2));
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.x, this.y, this.width, this.height), this.button_image);
    }

    public virtual void Main()
    {
    }
}
