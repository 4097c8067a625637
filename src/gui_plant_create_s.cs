/*
 * Draws the create button with its cost label and handles presses on it. A press starts the
 * plant's build when a part is selected, the unit count allows it and there is money to pay. Start
 * fixes the label and button rectangles as screen fractions and caches plant_s from my_plant.
 * Update turns touches and, on Windows player or editor, mouse clicks into press calls, and OnGUI
 * shows plant_s.cost every frame. press either deducts plant_s.cost from plant_s.base_vars_s.money
 * and sets plant_s.process to 1, or sends an explanatory message to the gui_drawer object.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_plant_create_s : MonoBehaviour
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
    /// Zoom factor set in Update and applied to the button texture in OnGUI.
    /// </summary>
    private float scale = 1;

    private float test_x;

    private float test_y;

    private float test_width;

    private float test_height;

    /// <summary>
    /// Input is ignored until this reaches 5 on the fifth Update call; it then stays there.
    /// </summary>
    private int time;

    private int i;

    private float mouse_x;

    private float mouse_y;

    /// <summary>
    /// Latches to 1 on the first touch that begins and is never reset.
    /// </summary>
    private int activate;

    public GameObject my_plant;

    private plant_s plant_s;

    private GameObject[] all_parts;

    public GameObject sound_select;

    /// <summary>
    /// Read once in Start. OnGUI and press treat every value other than "eng" as Russian, while the
    /// button image is swapped only for "rus".
    /// </summary>
    private string lang;

    public Texture2D button_image_rus;

    private float text_x;

    private float text_y;

    private float text_width;

    private float text_height;

    public GUIStyle font_base;

    public GUIStyle font_base2;

    public virtual void Start()
    {
        // Cost label area; on 1920x1080 it starts at x 1098.24, y 747.36 and spans 149.76 by
        // 90.72.
        text_x = Screen.width * 0.5719997f;
        text_y = Screen.height * 0.6919982f;
        text_width = Screen.width * 0.07799998f;
        text_height = Screen.height * 0.08399997f;
        lang = PlayerPrefs.GetString("lang");
        if (lang == "rus")
        {
            button_image = button_image_rus;
        }
        // Button rectangle in top-left GUI coordinates; on 1920x1080 it spans x 1086.72 to 1259.52
        // and y 972 to 1054.08.
        x = Screen.width * 0.5659998f;
        y = Screen.height * 0.9f;
        width = Screen.width * 0.08999996f;
        height = Screen.height * 0.076f;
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
        // OnGUI reads plant_s.cost every frame, so my_plant must carry plant_s before the first
        // OnGUI call.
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
                for (int i = 0; i < Input.touchCount; i++)
                {
                    touch_x = Input.GetTouch(i).position.x;
                    // Flips touch y from bottom-origin screen space into the GUI space used by the
                    // mask rectangle.
                    touch_y = Screen.height - Input.GetTouch(i).position.y;
                    if (touch_x > mask_x && touch_x < mask_x + mask_width && touch_y > mask_y && touch_y < mask_y + mask_height)
                    {
                        scale = 1.1f;
                        print("pressed");
                        // Only a touch's first frame calls press, so holding a finger does not
                        // repeat it.
                        if (Input.GetTouch(i).phase == TouchPhase.Began)
                        {
                            press();
                        }
                    }
                }
            }
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                // Mouse y is flipped the same way and tested against the drawn rectangle; when the
                // mouse is outside, scale goes back to 1.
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
        // Each label is drawn twice: first shifted 2 right and 1 down in font_base2, then in place
        // in font_base on top, which gives a shadow.
        if (lang == "eng")
        {
            GUI.Label(new Rect(text_x + 2, text_y + 1, text_width, text_height), "COST:\n" + plant_s.cost, font_base2);
            GUI.Label(new Rect(text_x, text_y, text_width, text_height), "COST:\n" + plant_s.cost, font_base);
        }
        else
        {
            GUI.Label(new Rect(text_x + 2, text_y + 1, text_width, text_height), "ЦЕНА:\n" + plant_s.cost, font_base2);
            GUI.Label(new Rect(text_x, text_y, text_width, text_height), "ЦЕНА:\n" + plant_s.cost, font_base);
        }
        // Scaling is applied after the labels, so only the button texture zooms and the cost text
        // keeps its size.
        GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width / 2, y + height / 2));
        GUI.DrawTexture(new Rect(x, y, width, height), button_image);
    }

    public virtual void press()
    {
        // Checks run in a fixed order: process already running, nothing selected, too many units,
        // then money. Only the final success path changes any state.
        if (plant_s.process == 0)
        {
            Instantiate(sound_select, transform.position, Quaternion.Euler(0, 0, 0));
            // Refuses only when all six leg slots, the cannon and the body are all zero; any one
            // nonzero selection passes.
            if (plant_s.selected_leg1 == 0 && plant_s.selected_leg2 == 0 && plant_s.selected_leg3 == 0 && plant_s.selected_leg4 == 0 && plant_s.selected_leg5 == 0 && plant_s.selected_leg6 == 0 && plant_s.selected_cannon == 0 && plant_s.selected_body == 0)
            {
                if (lang == "eng")
                {
                    GameObject.Find("gui_drawer").SendMessage("show_text", "At least one item is needed!\n\n\n");
                }
                else
                {
                    GameObject.Find("gui_drawer").SendMessage("show_text", "Необходима хотя бы одна деталь!\n\n\n");
                }
            }
            else if (GameObject.FindGameObjectsWithTag("unit").Length > 35)
            {
                // Reached when more than 35 objects are tagged unit: 36 or more refuse, while 35
                // still allows one more.
                if (lang == "eng")
                {
                    GameObject.Find("gui_drawer").SendMessage("show_text", "Exceeded maximum of units!");
                }
                else
                {
                    GameObject.Find("gui_drawer").SendMessage("show_text", "Превышен максимум юнитов!");
                }
            }
            else if (plant_s.base_vars_s.money >= plant_s.cost)
            {
                // Reached when money is at least cost, so an exact amount is accepted and leaves
                // zero; for example, money 120 and cost 80 leaves 40.
                plant_s.base_vars_s.money = plant_s.base_vars_s.money - plant_s.cost;
                // With process at 1, the part buttons dim, and their presses and this one refuse
                // further changes.
                plant_s.process = 1;
                // Closes any open part picker by destroying everything tagged part_buttons.
                all_parts = GameObject.FindGameObjectsWithTag("part_buttons");
                for (int i = 0; i < all_parts.Length; i++)
                {
                    Destroy(all_parts[i]);
                }
            }
            else if (lang == "eng")
            {
                GameObject.Find("gui_drawer").SendMessage("show_text", "Not enough uranium!");
            }
            else
            {
                GameObject.Find("gui_drawer").SendMessage("show_text", "Не хватает ресурсов!");
            }
        }
        else if (lang == "eng")
        {
            // Reached when process is already nonzero.
            GameObject.Find("gui_drawer").SendMessage("show_text", "Process is started!\n\n\n");
        }
        else
        {
            GameObject.Find("gui_drawer").SendMessage("show_text", "Процесс уже начат!\n\n\n");
        }
    }

    public virtual void Main()
    {
    }

}
