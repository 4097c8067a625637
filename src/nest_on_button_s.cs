/*
 * Drives a building site from cursor placement to a finished plant. While the site is unplaced,
 * Update moves it to the point under the mouse each frame. It tints the mesh red when an obstacle
 * lies within 50 units or the hit point is higher than 0.3, places the site on left click, and
 * cancels it with a 500 money credit on right click. Workers reach the site either as the host
 * given to get_host or as selected workers sent by right-clicking the placed site. FixedUpdate
 * removes the worker held in worker_s once it is within 30 units, then raises the site's Y scale
 * each physics step until it reaches 1. At that point it spawns the plant prefab, releases the
 * remaining assigned workers and destroys itself; OnGUI draws a progress bar sized by hp.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class nest_on_button_s : MonoBehaviour
{
    private Ray world_ray_start;

    private RaycastHit world_ray_hit;

    private GameObject my_camera;

    public GameObject nest;

    /// <summary>
    /// Rebuilt on every placement frame by concatenating the objects of seven tags; these are the
    /// candidates for the blocking test.
    /// </summary>
    private GameObject[] all_obj;

    /// <summary>
    /// Loop counter shared by every loop in this class.
    /// </summary>
    private int i;

    private cursor_s cursor_s;

    /// <summary>
    /// 0 while the site follows the cursor, 1 once it is placed; it gates the placement code in
    /// Update and the growth in FixedUpdate.
    /// </summary>
    private int end_pos;

    private GameObject[] all_units;

    private GameObject[] all_buttons;

    public GameObject ef;

    public Texture2D second_hp_image;

    public Vector3 second_hp_scale_coord;

    public float second_hp_scale_width;

    public float second_hp_scale_height;

    /// <summary>
    /// Frame counter: the viewport position and the visibility flag are refreshed only when it
    /// exceeds 30, so once every 31 frames.
    /// </summary>
    private int second_hp_rel;

    /// <summary>
    /// 1 when the site was strictly inside the viewport at the last refresh; it gates the pixel
    /// conversion in Update and the drawing in OnGUI.
    /// </summary>
    private int show_second_scale;

    /// <summary>
    /// Build progress. It rises by speed together with the Y scale, and the bar stays hidden while
    /// it is 0, meaning until growth begins.
    /// </summary>
    private float hp;

    private float max_hp;

    /// <summary>
    /// Added to hp and to the Y scale on each FixedUpdate; growing from 0.1 to 1 takes (1 - 0.1) /
    /// 0.003 = 300 steps.
    /// </summary>
    private float speed;

    /// <summary>
    /// Set by get_host. It is excluded from the blocking test and receives build orders when the
    /// site is placed.
    /// </summary>
    private GameObject my_host;

    /// <summary>
    /// Becomes 1 when the tracked worker arrives; growth runs only after that.
    /// </summary>
    private int start_build;

    /// <summary>
    /// The worker whose arrival starts construction, taken from the host at placement or set by
    /// OnMouseOver.
    /// </summary>
    private worker_s worker_s;

    private worker_s worker_s2;

    public GameObject mesh;

    private base_vars_s base_vars_s;

    public GameObject sound_build_start;

    private String lang;

    public nest_on_button_s()
    {
        // With max_hp at 1, hp/max_hp equals hp. Because hp starts at 0 while the scale starts at
        // 0.1, hp is about 0.9 when the site completes.
        max_hp = 1;
        speed = 0.003F;
    }

    public virtual void Start()
    {
        lang = PlayerPrefs.GetString("lang");
        my_camera = GameObject.Find("camera");
        cursor_s = (GameObject.Find("gui_drawer").GetComponent("cursor_s") as cursor_s);
        // Held at 1 while this site is pending; set back to 0 when the site is placed or
        // cancelled.
        cursor_s.before_build = 1;
        // The bar is 15% of the screen width and 3% of that high; a 1000 px wide screen gives 150
        // by 4.5 px.
        second_hp_scale_width = (Screen.width * 0.15F);
        second_hp_scale_height = (second_hp_scale_width * 0.03F);
        // The collider is disabled during placement so the mouse raycast in Update cannot hit the
        // site itself. It is re-enabled on placement.
        collider.enabled = false;
        base_vars_s = (GameObject.Find("base_vars").GetComponent("base_vars_s") as base_vars_s);
    }

    public virtual void Update()
    {
        // Zeroed every frame; a zero value below means no fresh viewport point was computed this
        // frame.
        second_hp_scale_coord = Vector3.zero;
        second_hp_rel++;
        if (second_hp_rel > 30)
        {
            second_hp_rel = 0;
            // Viewport coordinates run from 0 to 1 across the visible screen, and the strict
            // bounds count the edges as off-screen.
            second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
            if (second_hp_scale_coord.x > 0 && second_hp_scale_coord.x < 1 && second_hp_scale_coord.y > 0 && second_hp_scale_coord.y < 1)
            {
                show_second_scale = 1;
            }
            else
            {
                show_second_scale = 0;
            }
        }
        if (show_second_scale == 1)
        {
            // On frames without a refresh the point is computed again, so the bar follows the
            // camera every frame even though visibility changes only every 31 frames.
            if (second_hp_scale_coord == Vector3.zero)
            {
                second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
            }
            // Converts to GUI pixels: the bar is centred on x, y is flipped because GUI y grows
            // downward, and the bar is raised 50 px. With a 1000x600 screen, viewport (0.5, 0.5)
            // and width 150, x = 500 - 75 = 425 and y = 600 - 300 - 50 = 250.
            second_hp_scale_coord.x = (second_hp_scale_coord.x * Screen.width);
            second_hp_scale_coord.x = (second_hp_scale_coord.x - (second_hp_scale_width / 2));
            second_hp_scale_coord.y = (second_hp_scale_coord.y * Screen.height);
            second_hp_scale_coord.y = (Screen.height - second_hp_scale_coord.y);
            second_hp_scale_coord.y = (second_hp_scale_coord.y - 50);
        }
        if (end_pos == 0)
        {
            // On every unplaced frame all units are sent unselected and reset_click, and
            // worker_buttons objects are destroyed, so both stay cleared while the cursor carries
            // the site.
            all_units = GameObject.FindGameObjectsWithTag("unit");
            for (i = 0; i < all_units.Length; i++)
            {
                all_units[i].SendMessage("unselected");
                all_units[i].SendMessage("reset_click");
            }
            all_buttons = GameObject.FindGameObjectsWithTag("worker_buttons");
            for (i = 0; i < all_buttons.Length; i++)
            {
                Destroy(all_buttons[i]);
            }
            world_ray_start = my_camera.camera.ScreenPointToRay(Input.mousePosition);
            // Only x and z follow the hit, and y is kept. Without a hit the site stays where it
            // was.
            if (Physics.Raycast(world_ray_start.origin, world_ray_start.direction, out world_ray_hit, 10000))
            {
                Vector3 pos = transform.position;
                pos.x = world_ray_hit.point.x;
                transform.position = pos;
                pos = transform.position;
                pos.z = world_ray_hit.point.z;
                transform.position = pos;
            }
            all_obj = GameObject.FindGameObjectsWithTag("for_allow");
            // AddArrays concatenates the arrays. Player-tagged sites are included, so a placed
            // site blocks any new one within 50 units.
            all_obj = (GameObject[])RuntimeServices.AddArrays(typeof(GameObject), all_obj, (GameObject.FindGameObjectsWithTag("unit")));
            all_obj = (GameObject[])RuntimeServices.AddArrays(typeof(GameObject), all_obj, (GameObject.FindGameObjectsWithTag("enemy")));
            all_obj = (GameObject[])RuntimeServices.AddArrays(typeof(GameObject), all_obj, (GameObject.FindGameObjectsWithTag("building")));
            all_obj = (GameObject[])RuntimeServices.AddArrays(typeof(GameObject), all_obj, (GameObject.FindGameObjectsWithTag("enemy_building")));
            all_obj = (GameObject[])RuntimeServices.AddArrays(typeof(GameObject), all_obj, (GameObject.FindGameObjectsWithTag("smeltery")));
            all_obj = (GameObject[])RuntimeServices.AddArrays(typeof(GameObject), all_obj, (GameObject.FindGameObjectsWithTag("Player")));
            int blocked = 0;
            for (i = 0; i < all_obj.Length; i++)
            {
                // Skips the site itself, objects named Terrain, no_cycle or camera, and the host,
                // so the ordering worker does not block its own site.
                if (all_obj[i].gameObject != gameObject && all_obj[i].gameObject.name != "Terrain" && all_obj[i].gameObject.name != "no_cycle" && all_obj[i].gameObject.name != "camera" && all_obj[i] != my_host)
                {
                    // Distance is measured in the XZ plane only. An object at (30, 0, 40) with the
                    // site at the origin is exactly 50 away, which is not less than 50, so it does
                    // not block.
                    if (Vector2.Distance(new Vector2(all_obj[i].transform.position.x, (all_obj[i].transform.position.z)), new Vector2((transform.position.x), (transform.position.z))) < 50)
                    {
                        blocked = 1;
                    }
                }
            }
            // A hit point above 0.3 in height blocks placement whatever the neighbours are.
            if (world_ray_hit.point.y > 0.3F)
            {
                blocked = 1;
            }
            // The tint is recomputed every frame: red when blocked, white otherwise.
            if (blocked == 1)
            {
                mesh.renderer.material.color = new Color(1, 0, 0, 1);
            }
            else
            {
                mesh.renderer.material.color = new Color(1, 1, 1, 1);
            }
            if (Input.GetMouseButtonDown(0))
            {
                if (blocked == 0)
                {
                    // Setting end_pos to 1 ends the placement code. The 0.1 Y scale is the
                    // starting height that FixedUpdate grows.
                    end_pos = 1;
                    Vector3 scale = transform.localScale;
                    scale.y = 0.1F;
                    transform.localScale = scale;
                    (Instantiate(ef, transform.position, transform.rotation) as GameObject).transform.parent = transform;
                    // The effect created just above is parented to the site, so it is removed when
                    // the site is destroyed.
                    Instantiate(sound_build_start, transform.position, Quaternion.Euler(0, 0, 0));
                    cursor_s.before_build = 0;
                    // The Player tag makes this site an obstacle for later placements, and the
                    // enabled collider lets OnMouseOver fire.
                    gameObject.tag = "Player";
                    collider.enabled = true;
                    // Without a host, nothing happens in FixedUpdate until OnMouseOver sets
                    // worker_s.
                    if (my_host != null)
                    {
                        worker_s = my_host.GetComponent("worker_s") as worker_s;
                        // Points the host's build fields at this site with a 5 unit stop distance,
                        // and clears its mine, smeltery and drill state.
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
                        worker_s.min_dist_from_coord = 5;
                        worker_s.mine = null;
                        worker_s.smeltery_s = null;
                        worker_s.go_to_smeltery = 0;
                    }
                }
                else
                {
                    // Any lang value other than "eng" shows the second message.
                    if (lang == "eng")
                    {
                        GameObject.Find("gui_drawer").SendMessage("show_text", "KEEP DISTANCE!");
                    }
                    else
                    {
                        GameObject.Find("gui_drawer").SendMessage("show_text", "Нужно больше места!");
                    }
                }
            }
            if (Input.GetMouseButtonDown(1))
            {
                // Right click during placement cancels: it adds 500 to money and destroys the
                // site. The cursor flag is still cleared because Destroy takes effect at the end
                // of the frame.
                base_vars_s.money = (base_vars_s.money + 500);
                Destroy(gameObject);
                cursor_s.before_build = 0;
            }
        }
    }

    public virtual void FixedUpdate()
    {
        // The arrival check runs only before growth and only while the tracked worker still
        // targets this site.
        if (start_build == 0 && worker_s != null && worker_s.build_id == gameObject)
        {
            // Arrival means the worker is under 30 units from the site in the XZ plane.
            if (Vector2.Distance(new Vector2(transform.position.x, (transform.position.z)), new Vector2((worker_s.transform.position.x), (worker_s.transform.position.z))) < 30)
            {
                // Releases each worker that is not unloading and is still assigned here, setting
                // its target to its own position and stopping it.
                all_units = GameObject.FindGameObjectsWithTag("unit");
                for (i = 0; i < all_units.Length; i++)
                {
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
                }
                // The tracked worker and its my_under_obj are destroyed. start_build = 1 keeps
                // this block from running again.
                Destroy(worker_s.my_under_obj);
                Destroy(worker_s.gameObject);
                start_build = 1;
            }
        }
        if (end_pos == 1 && start_build == 1)
        {
            // One growth step: Y scale and hp each rise by 0.003 until the scale reaches 1.
            if (transform.localScale.y < 1)
            {
                hp = (hp + speed);
                Vector3 scale = transform.localScale;
                scale.y = transform.localScale.y + speed;
                transform.localScale = scale;
            }
            else
            {
                // On completion the nest spawns with zero rotation. Workers are released again
                // because more may have been sent by OnMouseOver during growth, and then the site
                // destroys itself.
                Instantiate(nest, transform.position, Quaternion.Euler(0, 0, 0));
                all_units = GameObject.FindGameObjectsWithTag("unit");
                for (i = 0; i < all_units.Length; i++)
                {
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
                }
                Destroy(gameObject);
            }
        }
    }

    public virtual void OnGUI()
    {
        GUI.depth = 1000;
        if (hp != 0 && show_second_scale == 1)
        {
            // Scales x by hp around the bar's top-left corner, so at hp 0.45 the bar is drawn at
            // 45% width. Resetting GUI.matrix afterwards keeps other GUI drawing unscaled.
            GUIUtility.ScaleAroundPivot(new Vector2((hp / max_hp), 1), new Vector2((second_hp_scale_coord.x), (second_hp_scale_coord.y)));
            GUI.DrawTexture(new Rect(second_hp_scale_coord.x, second_hp_scale_coord.y, second_hp_scale_width, second_hp_scale_height), second_hp_image);
            GUI.matrix = Matrix4x4.identity;
        }
    }

    public virtual void get_host(GameObject obj)
    {
        // Stores the worker used by the blocking test and by placement.
        my_host = obj;
    }

    public virtual void OnMouseOver()
    {
        // After pause() the right click is ignored.
        if (enabled == true)
        {
            if (Input.GetMouseButtonDown(1))
            {
                all_units = GameObject.FindGameObjectsWithTag("unit");
                for (i = 0; i < all_units.Length; i++)
                {
                    if (all_units[i].name == "worker")
                    {
                        worker_s2 = (all_units[i].GetComponent("worker_s") as worker_s);
                        // Each selected worker that is not unloading gets build orders with a 10
                        // unit stop distance. worker_s ends up as the last one matched, and that
                        // is the one FixedUpdate watches.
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
        }
    }

    public virtual void pause()
    {
        // Disabling the component stops Update, FixedUpdate and OnGUI until play() re-enables it.
        enabled = false;
    }

    public virtual void play()
    {
        enabled = true;
    }

    public void Main()
    {
    }
}
