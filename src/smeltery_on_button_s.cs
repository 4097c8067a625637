/*
 * Places, builds and finishes a smeltery. While end_pos is 0, the object follows the mouse on the
 * ground and turns red when too close to other objects; a left click fixes it, and a right click
 * refunds 600 and cancels. Once fixed, the worker from get_host, or a worker sent by
 * right-clicking the site, walks to it. FixedUpdate consumes the first such worker that comes
 * within 30 units, then grows the model upward until it reaches full height. When growth ends, it
 * spawns the smeltery prefab and removes itself. An hp bar above the site shows progress in OnGUI.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
public class smeltery_on_button_s : MonoBehaviour
{
    private Ray world_ray_start;
    private RaycastHit world_ray_hit;
    private GameObject my_camera;
    public GameObject smeltery;
    private GameObject[] all_obj;
    private int i;
    private cursor_s cursor_s;
    private int end_pos;
    private GameObject[] all_units;
    private GameObject[] all_buttons;
    public GameObject ef;
    public Texture2D second_hp_image;
    public Vector3 second_hp_scale_coord;
    public float second_hp_scale_width;
    public float second_hp_scale_height;
    /// <summary>
    /// Frame counter; the bar's screen visibility is rechecked only when it passes 30.
    /// </summary>
    private int second_hp_rel;
    private int show_second_scale;
    private float hp;
    private float max_hp;
    /// <summary>
    /// Added to both hp and the y scale on each FixedUpdate while building. From 0.1 to 1 that
    /// takes 300 steps, which is 6 s at a 0.02 s fixed step.
    /// </summary>
    private float speed;
    private GameObject my_host;
    private int start_build;
    private worker_s worker_s;
    private worker_s worker_s2;
    public GameObject mesh;
    private base_vars_s base_vars_s;
    public GameObject sound_build_start;
    private string lang;
    public smeltery_on_button_s()
    {
        max_hp = 1f;
        speed = 0.003f;
    }
    public virtual void Start()
    {
        lang = PlayerPrefs.GetString("lang");
        my_camera = GameObject.Find("camera");
        cursor_s = (GameObject.Find("gui_drawer").GetComponent("cursor_s") as cursor_s);
        // Tells the cursor that a placement is in progress; it is reset on commit and on cancel.
        cursor_s.before_build = 1;
        // Example: at 1000 px wide the bar is 150 px long and 4.5 px tall.
        second_hp_scale_width = (Screen.width * 0.15f);
        second_hp_scale_height = (second_hp_scale_width * 0.03f);
        // The collider stays off while the ghost follows the mouse and is turned on at commit, so
        // right-click orders through OnMouseOver only reach a placed site.
        collider.enabled = false;
        base_vars_s = (GameObject.Find("base_vars").GetComponent("base_vars_s") as base_vars_s);
    }
    public virtual void Update()
    {
        // Zeroed on every frame; on the recheck frame it holds the fresh viewport point, and
        // otherwise it is recomputed below.
        second_hp_scale_coord = Vector3.zero;
        second_hp_rel++;
        if (second_hp_rel > 30)
        {
            second_hp_rel = 0;
            second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
            // The bar shows only when the site is strictly inside the view on both axes.
            if (!(second_hp_scale_coord.x <= 0) && !(second_hp_scale_coord.x >= 1) && !(second_hp_scale_coord.y <= 0) && !(second_hp_scale_coord.y >= 1))
                show_second_scale = 1;
            else
                show_second_scale = 0;
        }
        if (show_second_scale == 1)
        {
            if (second_hp_scale_coord == Vector3.zero)
                second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
            // Converts to GUI pixels: the bar is centred on the site, and y is flipped and raised
            // 50 px. Example: viewport (0.5, 0.5) at 1000x600 gives x=425, y=250.
            second_hp_scale_coord.x = second_hp_scale_coord.x * Screen.width;
            second_hp_scale_coord.x = second_hp_scale_coord.x - (second_hp_scale_width / 2);
            second_hp_scale_coord.y = second_hp_scale_coord.y * Screen.height;
            second_hp_scale_coord.y = Screen.height - second_hp_scale_coord.y;
            second_hp_scale_coord.y = second_hp_scale_coord.y - 50;
        }
        if (end_pos == 0)
        {
            // Every frame of placement deselects all units and removes worker buttons, so no other
            // command runs meanwhile. In the loop, unselected is sent before reset_click for each
            // unit.
            all_units = GameObject.FindGameObjectsWithTag("unit");
            i = 0;
            for (; i < all_units.Length; all_units[i].SendMessage("reset_click"), i++)
                all_units[i].SendMessage("unselected");
            all_buttons = GameObject.FindGameObjectsWithTag("worker_buttons");
            i = 0;
            for (; i < all_buttons.Length; i++)
                UnityEngine.Object.Destroy(all_buttons[i]);
            world_ray_start = my_camera.camera.ScreenPointToRay(Input.mousePosition);
            int blocked = 0;
            // Only x and z follow the ray hit up to 10000 units away; the height of the object is
            // kept.
            if (Physics.Raycast(world_ray_start.origin, world_ray_start.direction, out world_ray_hit, 10000))
            {
                Vector3 temp_coords = transform.position;
                temp_coords.x = world_ray_hit.point.x;
                transform.position = temp_coords;
                Vector3 temp_coords2 = transform.position;
                temp_coords2.z = world_ray_hit.point.z;
                transform.position = temp_coords2;
            }
            // Gathers objects by several tags to test spacing.
            all_obj = GameObject.FindGameObjectsWithTag("for_allow");
            all_obj = (RuntimeServices.AddArrays(typeof(GameObject), all_obj, GameObject.FindGameObjectsWithTag("unit")) as GameObject[]);
            all_obj = (RuntimeServices.AddArrays(typeof(GameObject), all_obj, GameObject.FindGameObjectsWithTag("enemy")) as GameObject[]);
            all_obj = (RuntimeServices.AddArrays(typeof(GameObject), all_obj, GameObject.FindGameObjectsWithTag("building")) as GameObject[]);
            all_obj = (RuntimeServices.AddArrays(typeof(GameObject), all_obj, GameObject.FindGameObjectsWithTag("enemy_building")) as GameObject[]);
            all_obj = (RuntimeServices.AddArrays(typeof(GameObject), all_obj, GameObject.FindGameObjectsWithTag("smeltery")) as GameObject[]);
            all_obj = (RuntimeServices.AddArrays(typeof(GameObject), all_obj, GameObject.FindGameObjectsWithTag("Player")) as GameObject[]);
            blocked = 0;
            i = 0;
            // The object itself, the host worker and objects named Terrain, no_cycle or camera are
            // skipped. Any other object nearer than 50 units on the ground plane blocks the spot;
            // exactly 50 is allowed.
            for (; i < all_obj.Length; i++)
                if (all_obj[i].gameObject != gameObject && all_obj[i].gameObject.name != "Terrain" && all_obj[i].gameObject.name != "no_cycle" && all_obj[i].gameObject.name != "camera" && all_obj[i] != my_host)
                    if (!(Vector2.Distance(new Vector2(all_obj[i].transform.position.x, all_obj[i].transform.position.z), new Vector2(transform.position.x, transform.position.z)) >= 50))
                        blocked = 1;
            // A hit point higher than 0.3 also blocks, so only low ground accepts the building.
            if (!(world_ray_hit.point.y <= 0.3f))
                blocked = 1;
            if (blocked == 1)
                mesh.renderer.material.color = new Color(1, 0, 0, 1);
            else
                mesh.renderer.material.color = new Color(1, 1, 1, 1);
            // A left click on a blocked spot does not commit and shows a message instead: English
            // for "eng", Russian otherwise.
            if (Input.GetMouseButtonDown(0))
                if (blocked == 0)
                {
                    end_pos = 1;
                    // Commit: the model is flattened to a y scale of 0.1, from which FixedUpdate
                    // grows it.
                    Vector3 temp_coords4 = transform.localScale;
                    temp_coords4.y = 0.1f;
                    transform.localScale = temp_coords4;
                    (UnityEngine.Object.Instantiate(ef, transform.position, transform.rotation) as GameObject).transform.parent = transform;
                    UnityEngine.Object.Instantiate(sound_build_start, transform.position, Quaternion.Euler(0, 0, 0));
                    cursor_s.before_build = 0;
                    // The new tag puts the site among the objects later placements keep their
                    // distance from.
                    gameObject.tag = "Player";
                    collider.enabled = true;
                    // With no host, end_pos is still 1, but building waits until a worker is
                    // ordered here by right-click.
                    if (my_host != null)
                    {
                        worker_s = (my_host.GetComponent("worker_s") as worker_s);
                        worker_s.build_id = gameObject;
                        worker_s.to_build = 1;
                        worker_s.force_point = 1;
                        worker_s.to_x = transform.position.x;
                        worker_s.to_z = transform.position.z;
                        worker_s.target_coord.x = transform.position.x;
                        worker_s.target_coord.z = transform.position.z;
                        worker_s.to_free_x = 0;
                        worker_s.to_free_z = 0;
                        worker_s.rot_time = 2;
                        worker_s.move = 1;
                        worker_s.start_drill = 0;
                        // The host worker is sent to the site's centre, and build_id ties it to
                        // this object for the FixedUpdate check.
                        worker_s.min_dist_from_coord = 5;
                        worker_s.mine = null;
                        worker_s.smeltery_s = null;
                        worker_s.go_to_smeltery = 0;
                    }
                }
                else if (lang == "eng")
                    GameObject.Find("gui_drawer").SendMessage("show_text", "KEEP DISTANCE!");
                else
                    GameObject.Find("gui_drawer").SendMessage("show_text", "Нужно больше места!");
            // Right click during placement refunds 600 and cancels. Destroy takes effect at the
            // end of the frame, so the cursor reset after it still runs.
            if (Input.GetMouseButtonDown(1))
            {
                base_vars_s.money = base_vars_s.money + 600;
                UnityEngine.Object.Destroy(gameObject);
                cursor_s.before_build = 0;
            }
        }
    }
    public virtual void FixedUpdate()
    {
        // Building starts only when the worker whose build_id is this object is within 30 ground
        // units.
        if (start_build == 0 && worker_s != null && worker_s.build_id == gameObject)
            if (!(Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(worker_s.transform.position.x, worker_s.transform.position.z)) >= 30))
            {
                // Other workers still heading here are stopped where they stand and freed, except
                // those in_unload, before the arriving worker is destroyed.
                all_units = GameObject.FindGameObjectsWithTag("unit");
                i = 0;
                for (; i < all_units.Length; i++)
                    if (all_units[i].name == "worker")
                    {
                        worker_s2 = (all_units[i].GetComponent("worker_s") as worker_s);
                        if (worker_s2.in_unload == 0 && worker_s2.to_build == 1 && worker_s2.build_id == gameObject)
                        {
                            worker_s2.to_build = 0;
                            worker_s2.build_id = null;
                            worker_s2.target_coord.x = worker_s2.transform.position.x;
                            worker_s2.target_coord.z = worker_s2.transform.position.z;
                            worker_s2.min_dist_from_coord = 3;
                            worker_s2.move = 0;
                        }
                    }
                // The arriving worker and its my_under_obj are destroyed, so the worker is spent
                // on the building.
                UnityEngine.Object.Destroy(worker_s.my_under_obj);
                UnityEngine.Object.Destroy((worker_s as MonoBehaviour).gameObject);
                start_build = 1;
            }
        // Growth stops once the y scale reaches 1. hp starts at 0 when the scale is 0.1 and ends
        // near 0.9, so the bar ends about nine tenths full.
        if (end_pos == 1 && start_build == 1)
            if (!(transform.localScale.y >= 1))
            {
                hp = hp + speed;
                Vector3 temp_coords = transform.localScale;
                temp_coords.y = transform.localScale.y + speed;
                transform.localScale = temp_coords;
            }
            else
            {
                // The finished smeltery prefab replaces this object at the same spot with no
                // rotation.
                UnityEngine.Object.Instantiate(smeltery, transform.position, Quaternion.Euler(0, 0, 0));
                all_units = GameObject.FindGameObjectsWithTag("unit");
                i = 0;
                // Frees any workers still assigned to this site before it is destroyed, since
                // their build_id would no longer refer to it.
                for (; i < all_units.Length; i++)
                    if (all_units[i].name == "worker")
                    {
                        worker_s2 = (all_units[i].GetComponent("worker_s") as worker_s);
                        if (worker_s2.in_unload == 0 && worker_s2.to_build == 1 && worker_s2.build_id == gameObject)
                        {
                            worker_s2.to_build = 0;
                            worker_s2.build_id = null;
                            worker_s2.target_coord.x = worker_s2.transform.position.x;
                            worker_s2.target_coord.z = worker_s2.transform.position.z;
                            worker_s2.min_dist_from_coord = 3;
                            worker_s2.move = 0;
                        }
                    }
                UnityEngine.Object.Destroy(gameObject);
            }
    }
    public virtual void OnGUI()
    {
        GUI.depth = 1000;
        // hp is 0 until building starts, so no bar is drawn during placement or while waiting for
        // the worker.
        if (hp != 0 && show_second_scale == 1)
        {
            // Scales only the width, by hp / max_hp, around the bar's left edge; at hp 0.45 the
            // bar is half as long.
            GUIUtility.ScaleAroundPivot(new Vector2(hp / max_hp, 1), new Vector2(second_hp_scale_coord.x, second_hp_scale_coord.y));
            GUI.DrawTexture(new Rect(second_hp_scale_coord.x, second_hp_scale_coord.y, second_hp_scale_width, second_hp_scale_height), second_hp_image);
            // Resets the matrix so GUI drawn later is not stretched.
            GUI.matrix = UnityEngine.Matrix4x4.identity;
        }
    }
    public virtual void get_host(GameObject obj)
    {
        my_host = obj;
    }
    public virtual void OnMouseOver()
    {
        bool it = true;
        // The enabled check ignores right clicks while the game is paused through pause.
        if (enabled == it && Input.GetMouseButtonDown(1))
        {
            all_units = GameObject.FindGameObjectsWithTag("unit");
            i = 0;
            for (; i < all_units.Length; i++)
                if (all_units[i].name == "worker")
                {
                    worker_s2 = (all_units[i].GetComponent("worker_s") as worker_s);
                    // Every selected worker not in_unload is sent to within 10 units of the site.
                    // worker_s keeps the last one, and that worker is the one FixedUpdate waits
                    // for.
                    if (worker_s2.select == 1 && worker_s2.in_unload == 0)
                    {
                        worker_s2.enemy = gameObject;
                        worker_s2.rot_time = 1;
                        worker_s2.move = 1;
                        worker_s2.target_coord.x = transform.position.x;
                        worker_s2.target_coord.z = transform.position.z;
                        worker_s2.force_point = 1;
                        worker_s2.to_free_x = 0;
                        worker_s2.to_free_z = 0;
                        worker_s2.min_dist_from_coord = 10;
                        worker_s2.to_build = 1;
                        worker_s2.build_id = gameObject;
                        worker_s = worker_s2;
                    }
                }
        }
    }
    /// <summary>
    /// pause and play toggle the component, which stops and restarts Update, FixedUpdate and OnGUI,
    /// freezing both placement and growth.
    /// </summary>
    public virtual void pause()
    {
        enabled = false;
    }
    public virtual void play()
    {
        enabled = true;
    }
    public virtual void Main()
    {
    }
}
