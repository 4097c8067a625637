/*
 * Runs one player-controlled spider robot on the terrain. Start builds its look and stats from the
 * selected part indices, FixedUpdate runs its per-tick movement, targeting and firing, Update
 * takes right-click move orders, and OnGUI draws its health bars, info panel and minimap dot. The
 * selected_* indices must be set before Start runs. The summed part hp then sets scale, speed,
 * sight range, shooting range and the experience needed. Update and FixedUpdate share flags and
 * counters: a click order sets target_coord, force_point and move, and the enemy search and
 * line-of-sight check set enemy and start_attack, which the next tick turns into shots. Other
 * objects reach the unit through public methods such as selected, unselected, add_exp, pause and
 * play, and through public fields like hp, speed and both_rel.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class spider_s : MonoBehaviour
{
    /// <summary>
    /// 1 while the unit is selected, 0 otherwise. It gates right-click orders in Update, the info
    /// panel in OnGUI and the selection ring size in FixedUpdate.
    /// </summary>
    public int select;

    /// <summary>
    /// Set to 1 by a click on this unit. While it is 1, unselected leaves select alone, so a
    /// deselect broadcast sent by this unit's own click can't undo its selection. reset_click sets
    /// it back to 0.
    /// </summary>
    private int was_click;

    private GameObject[] all_units;

    /// <summary>
    /// Loop index shared by the loops in Start, FixedUpdate and OnMouseDown. Each loop resets it,
    /// so it carries no state from one loop to the next.
    /// </summary>
    private int i;
    /// <summary>
    /// Prefab for the selection ring. Start makes one copy, my_under_obj, which FixedUpdate keeps
    /// just above the unit's position and which is destroyed together with the unit.
    /// </summary>
    public GameObject under_obj;

    public GameObject my_under_obj;

    /// <summary>
    /// Ring scale while selected, set in Start to five times the unit's scale; a scale of 0.49
    /// gives 2.45.
    /// </summary>
    public float under_obj_size;

    /// <summary>
    /// Current ring scale, eased every tick toward under_obj_size when selected and toward 0
    /// otherwise.
    /// </summary>
    private float curr_under_obj_scale;

    private minimap_s minimap_s;

    public Texture2D on_map;

    /// <summary>
    /// Part objects robo0 to robo5: prefix N matches a selected_* value of N. robo0_body also
    /// becomes the parent of the spawned cannon, whatever body is chosen.
    /// </summary>
    public GameObject robo0_body;

    public GameObject robo0_leg1;

    public GameObject robo0_leg2;

    public GameObject robo0_leg3;

    public GameObject robo0_leg4;

    public GameObject robo0_leg5;

    public GameObject robo0_leg6;

    public GameObject robo1_body;

    public GameObject robo1_leg1;

    public GameObject robo1_leg2;

    public GameObject robo1_leg3;

    public GameObject robo1_leg4;

    public GameObject robo1_leg5;

    public GameObject robo1_leg6;

    public GameObject robo2_body;

    public GameObject robo2_leg1;

    public GameObject robo2_leg2;

    public GameObject robo2_leg3;

    public GameObject robo2_leg4;

    public GameObject robo2_leg5;

    public GameObject robo2_leg6;

    public GameObject robo3_body;

    public GameObject robo3_leg1;

    public GameObject robo3_leg2;

    public GameObject robo3_leg3;

    public GameObject robo3_leg4;

    public GameObject robo3_leg5;

    public GameObject robo3_leg6;

    public GameObject robo4_body;

    public GameObject robo4_leg1;

    public GameObject robo4_leg2;

    public GameObject robo4_leg3;

    public GameObject robo4_leg4;

    public GameObject robo4_leg5;

    public GameObject robo4_leg6;

    public GameObject robo5_body;

    public GameObject robo5_leg1;

    public GameObject robo5_leg2;

    public GameObject robo5_leg3;

    public GameObject robo5_leg4;

    public GameObject robo5_leg5;

    public GameObject robo5_leg6;

    private Component[] renderers;

    private Renderer curr_rend;

    private int curr;

    /// <summary>
    /// Part choices 0 to 5 for each leg slot and the body, read once in Start. A value outside 0 to
    /// 5 enables no part for that slot and adds no hp.
    /// </summary>
    public int selected_leg1;

    public int selected_leg2;

    public int selected_leg3;

    public int selected_leg4;

    public int selected_leg5;

    public int selected_leg6;

    public int selected_body;

    /// <summary>
    /// Cannon choice 0 to 5. Start uses it to pick the prefab, mount offset, bonus hp and attack.
    /// FixedUpdate uses it to pick the firing pattern, projectile and sound.
    /// </summary>
    public int selected_cannon;

    public GameObject cannon0;

    public GameObject cannon1;

    public GameObject cannon2;

    public GameObject cannon3;

    public GameObject cannon4;

    public GameObject cannon5;

    /// <summary>
    /// Mount offset of the cannon from the unit's position, chosen per body in Start. For cannon 0
    /// it is never assigned and stays zero.
    /// </summary>
    private Vector3 add_coord;

    private GameObject my_cannon;

    /// <summary>
    /// Cannon child that FixedUpdate turns toward the enemy. Start finds it by exact object name.
    /// </summary>
    public GameObject cannon_mesh;

    private float rot;

    /// <summary>
    /// World point the unit walks to. Steering uses only its x and z, but the arrival test uses the
    /// full 3D distance.
    /// </summary>
    public Vector3 target_coord;

    private float target_angle;

    /// <summary>
    /// Current hit points. Start adds the part bonuses to whatever value the field already holds,
    /// and a value of 0 or less destroys the unit at the end of the next tick.
    /// </summary>
    public float hp;

    public Texture2D gui_back;

    public Texture2D hp_scale;

    private cursor_s cursor_s;

    /// <summary>
    /// Rectangles for the single-unit info panel, computed once in Start as fractions of the screen
    /// size, so a later change of resolution doesn't move them.
    /// </summary>
    private float back_x;

    private float back_y;

    private float back_width;

    private float back_height;

    private float hp_scale_x;

    private float hp_scale_y;

    private float hp_scale_width;

    private float hp_scale_height;

    private float name_x;

    private float name_y;

    private float name_width;

    private float name_height;

    public GUIStyle base_font;

    public GUIStyle black_font;

    public GUIStyle black_font_sh;

    private float level_x;

    private float level_y;

    private float level_width;

    private float level_height;

    private float hp_x;

    private float hp_y;

    private float hp_width;

    private float hp_height;

    private float attack_x;

    private float attack_y;

    private float attack_width;

    private float attack_height;

    private float exp_x;

    private float exp_y;

    private float exp_width;

    private float exp_height;

    /// <summary>
    /// Health cap. Each level up raises it by 15%, rounded up, but hp itself is not raised then.
    /// </summary>
    public float max_hp;

    public float level;

    /// <summary>
    /// Experience toward the next level. add_exp feeds it, and a level up resets it to 0, dropping
    /// any surplus.
    /// </summary>
    public float curr_exp;

    public float need_exp;

    /// <summary>
    /// Damage per projectile, handed to each shot through set_power.
    /// </summary>
    public float attack;

    private Vector3 dir;

    private float to_x;

    private float to_z;

    private float dist_from_gg;

    private int idle;

    /// <summary>
    /// Set to 1 when the enemy is in line of sight. The next tick consumes it, counting toward a
    /// shot, so firing goes on only while the line-of-sight check keeps setting it.
    /// </summary>
    private float start_attack;

    private RaycastHit first_ray;

    /// <summary>
    /// Detour point on the XZ plane used to steer around an obstacle; (0, 0) means no detour is
    /// active.
    /// </summary>
    private float to_free_x;

    private float to_free_z;

    /// <summary>
    /// Forward speed used for the velocity. Bumps, attacks and blocked paths slow it, and each tick
    /// moves it back toward max_speed.
    /// </summary>
    public float speed;

    private RaycastHit grave_ray;

    /// <summary>
    /// Downward speed built up while no ground is found under the unit; reset to 0 when ground is
    /// found.
    /// </summary>
    private float grave;

    private GameObject my_camera;

    /// <summary>
    /// Length of the avoidance and bump rays, derived from scale in Start.
    /// </summary>
    private float ray_long;

    /// <summary>
    /// Pause counter after an order or a bump. While it is above 0 the unit only turns, and the
    /// counter drops by 0.2 per tick, so a value of 2 lasts 10 ticks.
    /// </summary>
    private float rot_time;

    /// <summary>
    /// 1 while walking toward a target. Arrival clears it, and so does an attack when no forced
    /// order is active.
    /// </summary>
    private int move;

    /// <summary>
    /// Arrival radius. Update widens it by my_number, so units sent together stop at different
    /// distances.
    /// </summary>
    private float min_dist_from_coord;

    /// <summary>
    /// Per-unit index that spreads the arrival radius; this class reads it but never assigns it.
    /// </summary>
    public int my_number;

    /// <summary>
    /// Lerp factor for turning: each tick the unit turns 12% of the remaining angle toward its
    /// heading.
    /// </summary>
    private float turn;

    public AnimationClip anim_walk;

    public AnimationClip anim_stay;

    /// <summary>
    /// Speed cap, set in Start to the starting speed; speed drifts back to it each tick.
    /// </summary>
    public float max_speed;

    private float y_fix;

    /// <summary>
    /// Tick counter; for the first 49 ticks it keeps the unit pinned to height 2.
    /// </summary>
    private int step;

    /// <summary>
    /// Muzzle points found by name in Start. shell_point serves cannons 0, 1, 2, 3 and 5;
    /// shell_point1 to shell_point3 serve the three rockets of cannon 4.
    /// </summary>
    private GameObject shell_point;

    private GameObject shell_point1;

    private GameObject shell_point2;

    private GameObject shell_point3;

    private Component[] all_childs;

    /// <summary>
    /// Firing cadence counter. It advances only on ticks that begin with start_attack 1 and an
    /// enemy, and any other tick resets it, so a break in line of sight restarts the count from 0.
    /// </summary>
    private int bullet_rel;

    public GameObject bullet1;

    public GameObject bullet2;

    public GameObject bullet3;

    public GameObject bullet4;

    public GameObject bullet5;

    /// <summary>
    /// Current target, picked at random from enemies within look_rad. Unity's null check makes a
    /// destroyed target read as null, which ends the attack.
    /// </summary>
    public GameObject enemy;

    /// <summary>
    /// Counter that runs the enemy search once every 50 ticks.
    /// </summary>
    private int enemy_find_rel;

    /// <summary>
    /// Search and chase radius on the XZ plane, derived from scale in Start.
    /// </summary>
    private float look_rad;

    private float nearest_enemy_count;

    private GameObject[] nearest_enemy;

    private GameObject[] all_enemy;

    /// <summary>
    /// Maximum length of the line-of-sight ray toward the enemy.
    /// </summary>
    private float shoot_dist;

    /// <summary>
    /// 1 while a right-click order is active. It keeps the unit from halting to attack or chasing
    /// an enemy, and arriving clears it together with the enemy.
    /// </summary>
    public int force_point;

    /// <summary>
    /// When 1, the next Update ignores the right click. Update clears it at its end, so a value of
    /// 1 lasts a single Update.
    /// </summary>
    public int click_on_enemy;

    /// <summary>
    /// Counter for the spider-bump check, which runs every third walking tick. A bump sets it to
    /// -100, so the next check waits about 103 walking ticks.
    /// </summary>
    public int both_rel;

    private RaycastHit both_ray1;

    private RaycastHit both_ray2;

    private RaycastHit both_ray3;

    private RaycastHit both_ray4;

    private spider_s both_s;

    public Texture2D second_hp_image;

    /// <summary>
    /// Screen position of the small overhead hp bar, in GUI pixels once FixedUpdate has converted
    /// it.
    /// </summary>
    public Vector3 second_hp_scale_coord;

    public float second_hp_scale_width;

    public float second_hp_scale_height;

    /// <summary>
    /// Counter that refreshes the on-screen test for the overhead bar every 31 ticks.
    /// </summary>
    private int second_hp_rel;

    /// <summary>
    /// 1 when the unit's viewport point lay strictly inside the screen at the last refresh.
    /// </summary>
    private int show_second_scale;

    public GameObject centr;

    /// <summary>
    /// Divisor that turns each cannon's base damage into attack before rounding up.
    /// </summary>
    private float damage_koeef;

    /// <summary>
    /// Cleared when a click on the unit falls inside an open panel, so that click selects nothing.
    /// </summary>
    private int allow_gui;

    private gui_plant_back_s gui_s;

    public float cost;

    /// <summary>
    /// Counter that moves the minimap dot every 50 ticks.
    /// </summary>
    private int minimap_update;

    private float me_on_minimap_x;

    private float me_on_minimap_y;

    /// <summary>
    /// Size of the active terrain along x, read once in Start.
    /// </summary>
    private float terr_size;

    /// <summary>
    /// Random whole number up to 1000 shown after the unit's name in the panel.
    /// </summary>
    private float spider_num;

    private plant_part_leg0_s part_s;

    public GameObject sound_select;

    public GameObject sound_shot;

    public GameObject sound_bullet3;

    public GameObject sound_rocket;

    public GameObject sound_bullet5;

    private float cam_f_x;

    private float cam_f_z;

    public GameObject sound_exp;

    public GameObject exp;

    private worker_buy_s worker_buy_s;

    private string lang;

    /// <summary>
    /// When set to 1, the next tick copies the repair_* values into the live stats, fills hp to the
    /// new max_hp and clears the flag.
    /// </summary>
    public int after_repair;

    public float repair_hp;

    public float repair_level;

    public float repair_curr_exp;

    public float repair_need_exp;

    public float repair_attack;

    /// <summary>
    /// Defaults applied at construction. Start replaces need_exp, speed, ray_long, look_rad and
    /// shoot_dist, and the first enemy search replaces the 100-slot nearest_enemy array.
    /// </summary>
    public spider_s()
    {
        curr = 5;
        need_exp = 100f;
        speed = 20f;
        ray_long = 20f;
        min_dist_from_coord = 3f;
        turn = 0.12f;
        look_rad = 40f;
        nearest_enemy = new GameObject[100];
        shoot_dist = 40f;
        damage_koeef = 3.5f;
    }

    /// <summary>
    /// Builds the unit once. It hides every renderer, shows the chosen parts while summing their
    /// hp, spawns and mounts the cannon, then derives scale, speed, ranges and experience needs
    /// from the total hp.
    /// </summary>
    public virtual void Start()
    {
        // Picks the label set in OnGUI. An unset key gives an empty string, which shows the
        // non-English labels.
        lang = PlayerPrefs.GetString("lang");
        spider_num = Mathf.Ceil(UnityEngine.Random.value * 1000f);
        // The bump ray in FixedUpdate recognises other spiders by this exact name.
        name = "spider";
        terr_size = Terrain.activeTerrain.terrainData.size.x;
        second_hp_scale_width = Screen.width * 0.1f;
        second_hp_scale_height = second_hp_scale_width * 0.02f;
        y_fix = transform.position.y;
        // The camera is found by name once; the overhead bar and every sound gate depend on it.
        my_camera = GameObject.Find("camera");
        exp_x = Screen.width * 0.4660006f;
        exp_y = Screen.height * 0.93f;
        exp_width = Screen.width * 0.182f;
        exp_height = Screen.height * 0.054f;
        attack_x = Screen.width * 0.4680006f;
        attack_y = Screen.height * 0.8919956f;
        attack_width = Screen.width * 0.182f;
        attack_height = Screen.height * 0.034f;
        level_x = Screen.width * 0.4660006f;
        level_y = Screen.height * 0.8019968f;
        level_width = Screen.width * 0.184f;
        level_height = Screen.height * 0.034f;
        back_x = Screen.width * 0.3440003f;
        back_y = Screen.height * 0.7559974f;
        back_width = Screen.width * 0.3080003f;
        back_height = Screen.height * 0.2420001f;
        hp_scale_x = Screen.width * 0.4680006f;
        hp_scale_y = Screen.height * 0.8459962f;
        hp_scale_width = Screen.width * 0.156f;
        hp_scale_height = Screen.height * 0.03f;
        name_x = Screen.width * 0.3480003f;
        name_y = Screen.height * 0.7639973f;
        name_width = Screen.width * 0.3000003f;
        name_height = Screen.height * 0.028f;
        name_x = Screen.width * 0.3700004f;
        name_y = Screen.height * 0.8119966f;
        name_width = Screen.width * 0.08799996f;
        name_height = Screen.height * 0.03f;
        // cursor_s supplies units_count and before_build, which gate selection, orders and the
        // panel.
        this.minimap_s = (GameObject.Find("gui_drawer").GetComponent("minimap_s") as minimap_s);
        this.cursor_s = (GameObject.Find("gui_drawer").GetComponent("cursor_s") as cursor_s);
        // Every renderer under the unit is hidden first, so only the parts switched on below stay
        // visible.
        renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
        int rend_index = 0;
        Component[] all_rends = renderers;
        int rends_count = 0;
        rends_count = all_rends.Length;
        for (; rend_index < rends_count; rend_index++)
        {
            all_rends[rend_index].renderer.enabled = false;
        }

        // Each leg slot adds hp by tier: 0, 5, 15, 30, 60 or 100 for parts 0 to 5.
        if (selected_leg1 == 0)
        {
            robo0_leg1.renderer.enabled = true;
            hp += 0f;
        }

        if (selected_leg1 == 1)
        {
            robo1_leg1.renderer.enabled = true;
            hp += 5f;
        }

        if (selected_leg1 == 2)
        {
            robo2_leg1.renderer.enabled = true;
            hp += 15f;
        }

        if (selected_leg1 == 3)
        {
            robo3_leg1.renderer.enabled = true;
            hp += 30f;
        }

        if (selected_leg1 == 4)
        {
            robo4_leg1.renderer.enabled = true;
            hp += 60f;
        }

        if (selected_leg1 == 5)
        {
            robo5_leg1.renderer.enabled = true;
            hp += 100f;
        }

        if (selected_leg2 == 0)
        {
            robo0_leg2.renderer.enabled = true;
            hp += 0f;
        }

        if (selected_leg2 == 1)
        {
            robo1_leg2.renderer.enabled = true;
            hp += 5f;
        }

        if (selected_leg2 == 2)
        {
            robo2_leg2.renderer.enabled = true;
            hp += 15f;
        }

        if (selected_leg2 == 3)
        {
            robo3_leg2.renderer.enabled = true;
            hp += 30f;
        }

        if (selected_leg2 == 4)
        {
            robo4_leg2.renderer.enabled = true;
            hp += 60f;
        }

        if (selected_leg2 == 5)
        {
            robo5_leg2.renderer.enabled = true;
            hp += 100f;
        }

        if (selected_leg3 == 0)
        {
            robo0_leg3.renderer.enabled = true;
            hp += 0f;
        }

        if (selected_leg3 == 1)
        {
            robo1_leg3.renderer.enabled = true;
            hp += 5f;
        }

        if (selected_leg3 == 2)
        {
            robo2_leg3.renderer.enabled = true;
            hp += 15f;
        }

        if (selected_leg3 == 3)
        {
            robo3_leg3.renderer.enabled = true;
            hp += 30f;
        }

        if (selected_leg3 == 4)
        {
            robo4_leg3.renderer.enabled = true;
            hp += 60f;
        }

        if (selected_leg3 == 5)
        {
            robo5_leg3.renderer.enabled = true;
            hp += 100f;
        }

        if (selected_leg4 == 0)
        {
            robo0_leg4.renderer.enabled = true;
            hp += 0f;
        }

        if (selected_leg4 == 1)
        {
            robo1_leg4.renderer.enabled = true;
            hp += 5f;
        }

        if (selected_leg4 == 2)
        {
            robo2_leg4.renderer.enabled = true;
            hp += 15f;
        }

        if (selected_leg4 == 3)
        {
            robo3_leg4.renderer.enabled = true;
            hp += 30f;
        }

        if (selected_leg4 == 4)
        {
            robo4_leg4.renderer.enabled = true;
            hp += 60f;
        }

        if (selected_leg4 == 5)
        {
            robo5_leg4.renderer.enabled = true;
            hp += 100f;
        }

        if (selected_leg5 == 0)
        {
            robo0_leg5.renderer.enabled = true;
            hp += 0f;
        }

        if (selected_leg5 == 1)
        {
            robo1_leg5.renderer.enabled = true;
            hp += 5f;
        }

        if (selected_leg5 == 2)
        {
            robo2_leg5.renderer.enabled = true;
            hp += 15f;
        }

        if (selected_leg5 == 3)
        {
            robo3_leg5.renderer.enabled = true;
            hp += 30f;
        }

        if (selected_leg5 == 4)
        {
            robo4_leg5.renderer.enabled = true;
            hp += 60f;
        }

        if (selected_leg5 == 5)
        {
            robo5_leg5.renderer.enabled = true;
            hp += 100f;
        }

        if (selected_leg6 == 0)
        {
            robo0_leg6.renderer.enabled = true;
            hp += 0f;
        }

        if (selected_leg6 == 1)
        {
            robo1_leg6.renderer.enabled = true;
            hp += 5f;
        }

        if (selected_leg6 == 2)
        {
            robo2_leg6.renderer.enabled = true;
            hp += 15f;
        }

        if (selected_leg6 == 3)
        {
            robo3_leg6.renderer.enabled = true;
            hp += 30f;
        }

        if (selected_leg6 == 4)
        {
            robo4_leg6.renderer.enabled = true;
            hp += 60f;
        }

        if (selected_leg6 == 5)
        {
            robo5_leg6.renderer.enabled = true;
            hp += 100f;
        }

        // The body adds 0, 20, 40, 80, 160 or 250 hp by tier.
        if (selected_body == 0)
        {
            robo0_body.renderer.enabled = true;
            hp += 0f;
        }

        if (selected_body == 1)
        {
            robo1_body.renderer.enabled = true;
            hp += 20f;
        }

        if (selected_body == 2)
        {
            robo2_body.renderer.enabled = true;
            hp += 40f;
        }

        if (selected_body == 3)
        {
            robo3_body.renderer.enabled = true;
            hp += 80f;
        }

        if (selected_body == 4)
        {
            robo4_body.renderer.enabled = true;
            hp += 160f;
        }

        if (selected_body == 5)
        {
            robo5_body.renderer.enabled = true;
            hp += 250f;
        }

        // Each cannon sets attack to its base damage divided by damage_koeef; the base damages for
        // cannons 0 to 5 are 1, 5, 8, 14, 20 and 27. Cannons 1 to 5 also add 7, 12, 20, 40 or 80
        // hp and pick a mount offset for the chosen body.
        if (selected_cannon == 0)
        {
            attack = 1f / damage_koeef;
            my_cannon = (GameObject)UnityEngine.Object.Instantiate(cannon0, transform.position + add_coord, Quaternion.Euler(0, 0, 0));
        }

        if (selected_cannon == 1)
        {
            if (selected_body == 0) add_coord = new Vector3(0, -0.5f, 0);
            if (selected_body == 1) add_coord = new Vector3(0, 1, 0);
            if (selected_body == 2) add_coord = new Vector3(0, 1, 0);
            if (selected_body == 3) add_coord = new Vector3(0, 1.3f, 0);
            if (selected_body == 4) add_coord = new Vector3(0, 1.6f, 0);
            if (selected_body == 5) add_coord = new Vector3(0, 1.3f, 0);
            my_cannon = (GameObject)UnityEngine.Object.Instantiate(cannon1, transform.position + add_coord, Quaternion.Euler(0, 0, 0));
            hp += 7f;
            attack = 5f / damage_koeef;
        }

        if (selected_cannon == 2)
        {
            if (selected_body == 0) add_coord = new Vector3(0, 2, 0);
            if (selected_body == 1) add_coord = new Vector3(0, 4, 0);
            if (selected_body == 2) add_coord = new Vector3(0, 3.6f, -2.5f);
            if (selected_body == 3) add_coord = new Vector3(0, 5, -1.4f);
            if (selected_body == 4) add_coord = new Vector3(0, 4.6f, 0);
            if (selected_body == 5) add_coord = new Vector3(0, 4.5f, -1);
            my_cannon = (GameObject)UnityEngine.Object.Instantiate(cannon2, transform.position + add_coord, Quaternion.Euler(0, 0, 0));
            hp += 12f;
            attack = 8f / damage_koeef;
        }

        if (selected_cannon == 3)
        {
            if (selected_body == 0) add_coord = new Vector3(0, 2, 0.5f);
            if (selected_body == 1) add_coord = new Vector3(0, 4, 1);
            if (selected_body == 2) add_coord = new Vector3(0, 3.6f, -2);
            if (selected_body == 3) add_coord = new Vector3(0, 4.7f, -1.2f);
            if (selected_body == 4) add_coord = new Vector3(0, 4.6f, 0.3f);
            if (selected_body == 5) add_coord = new Vector3(0, 4.5f, -1);
            my_cannon = (GameObject)UnityEngine.Object.Instantiate(cannon3, transform.position + add_coord, Quaternion.Euler(0, 0, 0));
            hp += 20f;
            attack = 14f / damage_koeef;
        }

        if (selected_cannon == 4)
        {
            if (selected_body == 0) add_coord = new Vector3(0, 2, 0.5f);
            if (selected_body == 1) add_coord = new Vector3(0, 4, 0.8f);
            if (selected_body == 2) add_coord = new Vector3(0, 3.6f, -2.3f);
            if (selected_body == 3) add_coord = new Vector3(0, 4.3f, -1.2f);
            if (selected_body == 4) add_coord = new Vector3(0, 4.3f, 0.3f);
            if (selected_body == 5) add_coord = new Vector3(0, 4.5f, -1);
            my_cannon = (GameObject)UnityEngine.Object.Instantiate(cannon4, transform.position + add_coord, Quaternion.Euler(0, 0, 0));
            hp += 40f;
            attack = 20f / damage_koeef;
        }

        if (selected_cannon == 5)
        {
            if (selected_body == 0) add_coord = new Vector3(0, -0.5f, 0);
            if (selected_body == 1) add_coord = new Vector3(0, 1, 0);
            if (selected_body == 2) add_coord = new Vector3(0, 1, -2.7f);
            if (selected_body == 3) add_coord = new Vector3(0, 1.3f, 0);
            if (selected_body == 4) add_coord = new Vector3(0, 1.6f, 0);
            if (selected_body == 5) add_coord = new Vector3(0, 1.3f, 0);
            my_cannon = (GameObject)UnityEngine.Object.Instantiate(cannon5, transform.position + add_coord, Quaternion.Euler(0, 0, 0));
            hp += 80f;
            attack = 27f / damage_koeef;
        }

        // Parenting to robo0_body makes the cannon move with the unit. The renderers are collected
        // again after this step so the name search below can see the cannon's parts.
        if (my_cannon != null) my_cannon.transform.parent = robo0_body.transform;
        renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
        int mesh_index = 0;
        Component[] all_meshes = renderers;
        int meshes_count = 0;
        meshes_count = all_meshes.Length;
        for (; mesh_index < meshes_count; mesh_index++)
        {
            // The match is on exact names. Unity names a spawned clone's root with a (Clone)
            // suffix, so the object picked is a child named cannon0 to cannon5; if several match,
            // the last one found wins.
            if (all_meshes[mesh_index].renderer.gameObject.name == "cannon0" || all_meshes[mesh_index].renderer.gameObject.name == "cannon1" || all_meshes[mesh_index].renderer.gameObject.name == "cannon2" || all_meshes[mesh_index].renderer.gameObject.name == "cannon3" || all_meshes[mesh_index].renderer.gameObject.name == "cannon4" || all_meshes[mesh_index].renderer.gameObject.name == "cannon5") cannon_mesh = all_meshes[mesh_index].renderer.gameObject;
        }

        // Scale grows with total hp as 0.3 plus hp/1000. Starting from hp 0, all legs at tier 2 (6
        // × 15 = 90), body tier 3 (80) and cannon 3 (20) give hp 190 and a scale of 0.49.
        transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        transform.localScale = transform.localScale + new Vector3(hp / 1000f, hp / 1000f, hp / 1000f);
        // The ring starts at scale zero and grows only once the unit is selected.
        my_under_obj = (GameObject)UnityEngine.Object.Instantiate(under_obj, transform.position - new Vector3(0, 1.6f, 0), Quaternion.Euler(0, 0, 0));
        my_under_obj.transform.localScale = Vector3.zero;
        under_obj_size = transform.localScale.x * 5f;
        transform.Rotate(0, 180, 0);
        // max_hp, need_exp, ray_long, speed, look_rad and shoot_dist all depend on hp and scale,
        // so they must follow the part bonuses. With hp 190 and scale 0.49: need_exp 10 + 38 = 48,
        // ray_long 21.6, speed 11.9, look_rad and shoot_dist 74.5.
        max_hp = hp;
        need_exp = 10f + Mathf.Ceil(max_hp / 5f);
        ray_long = 2f + transform.localScale.x * 40f;
        // The clips are registered under fixed names that FixedUpdate cross-fades between.
        animation.AddClip(anim_walk, "anim_walk");
        animation.AddClip(anim_stay, "anim_stay");
        animation.CrossFade("anim_stay");
        speed = 10f + hp / 100f;
        max_speed = speed;
        all_childs = gameObject.GetComponentsInChildren(typeof(Transform));
        for (i = 0; i < all_childs.Length; i++)
        {
            if (all_childs[i].gameObject.name == "shell_point") shell_point = all_childs[i].gameObject;
            if (all_childs[i].gameObject.name == "shell_point1") shell_point1 = all_childs[i].gameObject;
            if (all_childs[i].gameObject.name == "shell_point2") shell_point2 = all_childs[i].gameObject;
            if (all_childs[i].gameObject.name == "shell_point3") shell_point3 = all_childs[i].gameObject;
        }

        look_rad = 50f + 50f * transform.localScale.x;
        shoot_dist = 50f + 50f * transform.localScale.x;
        // attack is rounded up last. Cannon 3 gives 14 / 3.5 = 4, and cannon 1 gives 5 / 3.5 ≈
        // 1.43, which becomes 2.
        attack = Mathf.Ceil(attack * 1f);
    }

    /// <summary>
    /// Runs one physics tick in a fixed order. It applies a pending repair, places the minimap dot
    /// and overhead bar, and fires if the last tick confirmed line of sight. It then holds the
    /// spawn height, recovers speed, searches for an enemy, aims the cannon, eases the ring, levels
    /// up, steers around obstacles, checks line of sight for the next shot and chases a distant
    /// enemy. Last it applies gravity and velocity and handles death.
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (after_repair == 1)
        {
            level = repair_level;
            curr_exp = repair_curr_exp;
            need_exp = repair_need_exp;
            max_hp = repair_hp;
            hp = max_hp;
            attack = repair_attack;
            after_repair = 0;
        }

        minimap_update++;
        // The dot moves every 50 ticks. Its vertical position is measured from the far terrain
        // edge because GUI y grows downward.
        if (minimap_update == 50)
        {
            minimap_update = 0;
            me_on_minimap_x = minimap_s.map_x + minimap_s.map_width * transform.position.x * terr_size * 2.42E-07f;
            me_on_minimap_y = minimap_s.map_y + minimap_s.map_height * (terr_size - transform.position.z) * terr_size * 2.4E-07f;
        }

        // Cleared each tick so the show_second_scale block below can tell whether this tick
        // already holds a fresh viewport point.
        second_hp_scale_coord = Vector3.zero;
        second_hp_rel++;
        // Losing the enemy while an attack was pending ends the attack and returns the unit to the
        // idle animation.
        if (start_attack == 1 && enemy == null)
        {
            start_attack = 0;
            animation.CrossFade("anim_stay");
            move = 0;
        }

        // Refreshes every 31st tick. The point must lie strictly between 0 and 1 on both viewport
        // axes.
        if (second_hp_rel > 30)
        {
            second_hp_rel = 0;
            second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
            if (!(second_hp_scale_coord.x <= 0) && !(second_hp_scale_coord.x >= 1) && !(second_hp_scale_coord.y <= 0) && !(second_hp_scale_coord.y >= 1)) show_second_scale = 1;
            else show_second_scale = 0;
        }

        // Viewport to GUI pixels: x is shifted to centre the bar, y is flipped for GUI space and
        // raised 50 pixels. On 800 × 600 with a bar width of 80, viewport (0.5, 0.5) gives x = 400
        // − 40 = 360 and y = 600 − 300 − 50 = 250.
        if (show_second_scale == 1)
        {
            if (second_hp_scale_coord == Vector3.zero) second_hp_scale_coord = my_camera.camera.WorldToViewportPoint(transform.position);
            second_hp_scale_coord.x = second_hp_scale_coord.x * Screen.width;
            second_hp_scale_coord.x = second_hp_scale_coord.x - second_hp_scale_width / 2f;
            second_hp_scale_coord.y = second_hp_scale_coord.y * Screen.height;
            second_hp_scale_coord.y = Screen.height - second_hp_scale_coord.y;
            second_hp_scale_coord.y = second_hp_scale_coord.y - 50f;
        }

        GameObject shot0;
        GameObject shot1;
        GameObject shot2;
        GameObject shot3;
        GameObject rocket1;
        GameObject rocket2;
        GameObject rocket3;
        GameObject shot5;
        // start_attack is consumed here, so firing continues only while the line-of-sight check
        // further down sets it again each tick.
        if (enemy != null && start_attack == 1)
        {
            start_attack = 0;
            // Cannon 0 fires one shot every 30 counted ticks.
            if (selected_cannon == 0)
            {
                bullet_rel++;
                if (bullet_rel == 30)
                {
                    bullet_rel = 0;
                    // Each projectile is aimed from the muzzle at the enemy and receives its
                    // damage and owner by SendMessage.
                    shot0 = (GameObject)UnityEngine.Object.Instantiate(bullet2, shell_point.transform.position, Quaternion.LookRotation(enemy.transform.position - shell_point.transform.position));
                    shot0.transform.localScale = transform.localScale * 1.5f;
                    shot0.SendMessage("set_power", attack);
                    shot0.SendMessage("set_host", gameObject.GetComponent("spider_s") as spider_s);
                    // Sounds play only when the camera's x is within 200 of the unit and its z
                    // offset lies between −260 and 40, both limits exclusive.
                    cam_f_x = Math.Abs(my_camera.transform.position.x - transform.position.x);
                    cam_f_z = my_camera.transform.position.z - transform.position.z;
                    if (!(cam_f_x >= 200) && !(cam_f_z <= -260) && !(cam_f_z >= 40)) UnityEngine.Object.Instantiate(sound_shot, transform.position, Quaternion.Euler(0, 0, 0));
                }
            }

            // Cannons 1, 2 and 3 fire a burst of three at counts 50, 54 and 58, then the counter
            // restarts, giving one burst per 58 counted ticks.
            if (selected_cannon == 1)
            {
                bullet_rel++;
                if (bullet_rel == 50 || bullet_rel == 54 || bullet_rel == 58)
                {
                    shot1 = (GameObject)UnityEngine.Object.Instantiate(bullet1, shell_point.transform.position, Quaternion.LookRotation(enemy.transform.position - shell_point.transform.position));
                    shot1.transform.localScale = transform.localScale * 2.5f;
                    shot1.SendMessage("set_power", attack);
                    shot1.SendMessage("set_host", gameObject.GetComponent("spider_s") as spider_s);
                    if (bullet_rel == 58) bullet_rel = 0;
                    cam_f_x = Math.Abs(my_camera.transform.position.x - transform.position.x);
                    cam_f_z = my_camera.transform.position.z - transform.position.z;
                    if (!(cam_f_x >= 200) && !(cam_f_z <= -260) && !(cam_f_z >= 40)) UnityEngine.Object.Instantiate(sound_shot, transform.position, Quaternion.Euler(0, 0, 0));
                }
            }

            if (selected_cannon == 2)
            {
                bullet_rel++;
                if (bullet_rel == 50 || bullet_rel == 54 || bullet_rel == 58)
                {
                    shot2 = (GameObject)UnityEngine.Object.Instantiate(bullet2, shell_point.transform.position, Quaternion.LookRotation(enemy.transform.position - shell_point.transform.position));
                    shot2.transform.localScale = transform.localScale * 2.5f;
                    shot2.SendMessage("set_power", attack);
                    shot2.SendMessage("set_host", gameObject.GetComponent("spider_s") as spider_s);
                    if (bullet_rel == 58) bullet_rel = 0;
                    cam_f_x = Math.Abs(my_camera.transform.position.x - transform.position.x);
                    cam_f_z = my_camera.transform.position.z - transform.position.z;
                    if (!(cam_f_x >= 200) && !(cam_f_z <= -260) && !(cam_f_z >= 40)) UnityEngine.Object.Instantiate(sound_shot, transform.position, Quaternion.Euler(0, 0, 0));
                }
            }

            if (selected_cannon == 3)
            {
                bullet_rel++;
                if (bullet_rel == 50 || bullet_rel == 54 || bullet_rel == 58)
                {
                    shot3 = (GameObject)UnityEngine.Object.Instantiate(bullet3, shell_point.transform.position, Quaternion.LookRotation(enemy.transform.position - shell_point.transform.position));
                    shot3.transform.localScale = transform.localScale * 10f;
                    shot3.SendMessage("set_power", attack);
                    shot3.SendMessage("set_host", gameObject.GetComponent("spider_s") as spider_s);
                    if (bullet_rel == 58) bullet_rel = 0;
                    cam_f_x = Math.Abs(my_camera.transform.position.x - transform.position.x);
                    cam_f_z = my_camera.transform.position.z - transform.position.z;
                    if (!(cam_f_x >= 200) && !(cam_f_z <= -260) && !(cam_f_z >= 40)) UnityEngine.Object.Instantiate(sound_bullet3, transform.position, Quaternion.Euler(0, 0, 0));
                }
            }

            // Cannon 4 fires one rocket from each of three muzzles at counts 50, 60 and 70, then
            // restarts. The rockets also receive the camera.
            if (selected_cannon == 4)
            {
                bullet_rel++;
                if (bullet_rel == 50 || bullet_rel == 60 || bullet_rel == 70)
                {
                    if (bullet_rel == 50)
                    {
                        rocket1 = (GameObject)UnityEngine.Object.Instantiate(bullet4, shell_point1.transform.position, Quaternion.LookRotation(enemy.transform.position - shell_point1.transform.position));
                        rocket1.transform.localScale = transform.localScale * 3f;
                        rocket1.SendMessage("set_power", attack);
                        rocket1.SendMessage("set_host", gameObject.GetComponent("spider_s") as spider_s);
                        rocket1.SendMessage("set_camera", my_camera);
                        cam_f_x = Math.Abs(my_camera.transform.position.x - transform.position.x);
                        cam_f_z = my_camera.transform.position.z - transform.position.z;
                        if (!(cam_f_x >= 200) && !(cam_f_z <= -260) && !(cam_f_z >= 40)) UnityEngine.Object.Instantiate(sound_rocket, transform.position, Quaternion.Euler(0, 0, 0));
                    }

                    if (bullet_rel == 60)
                    {
                        rocket2 = (GameObject)UnityEngine.Object.Instantiate(bullet4, shell_point2.transform.position, Quaternion.LookRotation(enemy.transform.position - shell_point2.transform.position));
                        rocket2.transform.localScale = transform.localScale * 3f;
                        rocket2.SendMessage("set_power", attack);
                        rocket2.SendMessage("set_host", gameObject.GetComponent("spider_s") as spider_s);
                        rocket2.SendMessage("set_camera", my_camera);
                        // The camera distances computed for the count-50 rocket are reused here.
                        if (!(cam_f_x >= 200) && !(cam_f_z <= -260) && !(cam_f_z >= 40)) UnityEngine.Object.Instantiate(sound_rocket, transform.position, Quaternion.Euler(0, 0, 0));
                    }

                    if (bullet_rel == 70)
                    {
                        rocket3 = (GameObject)UnityEngine.Object.Instantiate(bullet4, shell_point3.transform.position, Quaternion.LookRotation(enemy.transform.position - shell_point3.transform.position));
                        rocket3.transform.localScale = transform.localScale * 3f;
                        rocket3.SendMessage("set_power", attack);
                        rocket3.SendMessage("set_host", gameObject.GetComponent("spider_s") as spider_s);
                        rocket3.SendMessage("set_camera", my_camera);
                        if (!(cam_f_x >= 200) && !(cam_f_z <= -260) && !(cam_f_z >= 40)) UnityEngine.Object.Instantiate(sound_rocket, transform.position, Quaternion.Euler(0, 0, 0));
                    }

                    if (bullet_rel == 70) bullet_rel = 0;
                }
            }

            // Cannon 5 fires one shot every 40 counted ticks.
            if (selected_cannon == 5)
            {
                bullet_rel++;
                if (bullet_rel == 40)
                {
                    shot5 = (GameObject)UnityEngine.Object.Instantiate(bullet5, shell_point.transform.position, Quaternion.LookRotation(enemy.transform.position - shell_point.transform.position));
                    shot5.transform.localScale = transform.localScale * 7f;
                    shot5.SendMessage("set_power", attack);
                    shot5.SendMessage("set_host", gameObject.GetComponent("spider_s") as spider_s);
                    shot5.SendMessage("set_camera", my_camera);
                    bullet_rel = 0;
                    cam_f_x = Math.Abs(my_camera.transform.position.x - transform.position.x);
                    cam_f_z = my_camera.transform.position.z - transform.position.z;
                    if (!(cam_f_x >= 200) && !(cam_f_z <= -260) && !(cam_f_z >= 40)) UnityEngine.Object.Instantiate(sound_bullet5, transform.position, Quaternion.Euler(0, 0, 0));
                }
            }
        }
        else
        {
            // Any tick without a confirmed target restarts the cadence, so the first shot after a
            // break waits the full count.
            bullet_rel = 0;
        }

        step++;
        int random_enemy_index;
        float ray_height;
        Vector3 free_front_left;
        Vector3 free_front_right;
        Vector3 free_right;
        Vector3 free_left;
        Vector3 free_back;
        Vector3 free_point;
        RaycastHit hit_front_left;
        RaycastHit hit_front_right;
        RaycastHit hit_right;
        RaycastHit hit_left;
        RaycastHit hit_back;
        int start_y;
        Vector3 temp_vec;
        Vector3 temp_vec1;
        // During the first 49 ticks the unit is pinned to height 2 each tick.
        if (step < 50)
        {
            start_y = 2;
            temp_vec = transform.position;
            temp_vec.y = start_y;
            transform.position = temp_vec;
        }

        // Speed recovers by 0.1 per step after a slowdown, up to max_speed, and a boost above it
        // wears off by the same step.
        if (!(speed >= max_speed)) speed += 0.1f;
        if (speed > max_speed + 0.1f) speed -= 0.1f;
        enemy_find_rel++;
        // The search runs every 50 ticks and only while no enemy is held, so a chosen target is
        // kept until it is destroyed or cleared.
        if (enemy_find_rel == 50)
        {
            enemy_find_rel = 0;
            if (enemy == null)
            {
                nearest_enemy_count = 0f;
                for (i = 0; i < nearest_enemy.Length; i++)
                    nearest_enemy[i] = null;
                all_enemy = GameObject.FindGameObjectsWithTag("enemy");
                // Objects tagged as enemy units and as enemy buildings are joined into one list.
                all_enemy = (GameObject[])RuntimeServices.AddArrays(typeof(GameObject), all_enemy, GameObject.FindGameObjectsWithTag("enemy_building"));
                nearest_enemy = new GameObject[all_enemy.Length];
                for (i = 0; i < all_enemy.Length; i++)
                    if (!(Vector2.Distance(new Vector2(all_enemy[i].transform.position.x, all_enemy[i].transform.position.z), new Vector2(transform.position.x, transform.position.z)) >= look_rad))
                    {
                        // nearest_enemy has a slot for every enemy found. Only objects within
                        // look_rad on the XZ plane are stored, and height is ignored.
                        nearest_enemy[(int)nearest_enemy_count] = all_enemy[i];
                        nearest_enemy_count += 1f;
                    }

                // Picks an index from 0 to count − 1. With four candidates, a roll of 0.6 gives
                // ceil(2.4) − 1 = 2. With no candidates the index is −1, no slot matches and enemy
                // stays null.
                random_enemy_index = (int)(Mathf.Ceil(UnityEngine.Random.value * nearest_enemy_count) - 1f);
                for (i = 0; i < nearest_enemy_count; i++)
                    if (i == random_enemy_index) enemy = nearest_enemy[i];
            }
        }

        if (enemy != null)
        {
            // Atan2 of the offset from enemy to cannon gives the heading pointing away from the
            // enemy, and adding 180° turns the mesh toward it; 57.29578 converts radians to
            // degrees. An X angle of 270 is the same tilt as the −90 used at rest.
            target_angle = Mathf.Atan2(cannon_mesh.transform.position.x - enemy.transform.position.x, cannon_mesh.transform.position.z - enemy.transform.position.z);
            cannon_mesh.transform.rotation = Quaternion.Euler(270, target_angle * 57.29578f + 180f, 0);
        }
        else
        {
            // Without a target the cannon eases back to its rest pose, covering 10% of the
            // remaining turn per tick.
            cannon_mesh.transform.localRotation = Quaternion.Lerp(cannon_mesh.transform.localRotation, Quaternion.Euler(-90, 0, 0), 0.1f);
        }

        my_under_obj.transform.position = transform.position + new Vector3(0, 0.2f, 0);
        my_under_obj.transform.localScale = new Vector3(curr_under_obj_scale, curr_under_obj_scale, curr_under_obj_scale);
        // The ring closes a fifth of the gap to its target each tick: from 0 toward 2.45 it
        // reaches 0.49, then 0.88.
        if (select == 1)
            curr_under_obj_scale -= (curr_under_obj_scale - under_obj_size) / 5f;
        else
            curr_under_obj_scale -= (curr_under_obj_scale - 0) / 5f;
        // A level up happens once experience exceeds need_exp, and at most once per tick. need_exp
        // grows by half and max_hp by 15%, both rounded up; for example need_exp 48 becomes 72 and
        // max_hp 190 becomes 219.
        if (!(curr_exp <= need_exp))
        {
            curr_exp = 0f;
            level += 1f;
            need_exp += Mathf.Ceil(need_exp * 0.5f);
            max_hp += Mathf.Ceil(max_hp * 0.15f);
        }

        // In the avoidance code a free endpoint equal to Vector3.zero marks a blocked direction.
        free_front_right = default(Vector3);
        free_back = new Vector3(0, 0, 0);
        free_point = new Vector3(0, 0, 0);
        free_right = new Vector3(0, 0, 0);
        free_back = new Vector3(0, 0, 0);
        free_left = new Vector3(0, 0, 0);
        free_front_left = new Vector3(0, 0, 0);
        ray_height = 2f;
        dir = new Vector3(0, 0, 0);
        // While walking, the body turns toward (to_x, to_z) every tick, even during a rot_time
        // pause.
        if (move == 1)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(new Vector3(to_x, transform.position.y, to_z) - transform.position), turn);
            dist_from_gg = Vector3.Distance(transform.position, target_coord);
            if (!(hp >= 100))
                idle = 0;
            // Arrival ends a forced order and drops its enemy, so the next 50-tick search can pick
            // a new target.
            if (!(rot_time > 0))
                if (!(dist_from_gg >= min_dist_from_coord))
                {
                    move = 0;
                    animation.CrossFade("anim_stay");
                    if (force_point == 1)
                    {
                        force_point = 0;
                        enemy = null;
                    }
                }
                else
                {
                    // Every third walking tick a random horizontal ray looks for another spider.
                    // On a hit, the other spider jumps to 1.5 × max_speed while this one stops and
                    // pauses for 10 ticks, and both skip about 103 walking ticks before checking
                    // again.
                    both_rel++;
                    if (both_rel == 3)
                    {
                        both_rel = 0;
                        both_ray1 = my_ray(transform.position + new Vector3(0, ray_height, 0), new Vector3(-1 + UnityEngine.Random.value * 2, 0, -1 + UnityEngine.Random.value * 2), ray_long);
                        if (both_ray1.collider != null && both_ray1.collider.gameObject.name == "spider")
                        {
                            both_s = (both_ray1.collider.gameObject.GetComponent("spider_s") as spider_s);
                            both_s.both_rel = -100;
                            both_s.speed = both_s.max_speed * 1.5f;
                            speed = 0f;
                            both_rel = -100;
                            rot_time = 2f;
                        }
                    }

                    animation.CrossFade("anim_walk");
                    if (start_attack == 0)
                    {
                        // Avoidance starts only when the straight-ahead ray hits something within
                        // ray_long.
                        first_ray = my_ray(transform.position + new Vector3(0, ray_height, 0), transform.forward, ray_long);
                        if (first_ray.collider != null)
                        {
                            // Five probes: the two forward diagonals and both sides at full
                            // length, and the back at 70%. Each clear probe records a point
                            // ray_long along its direction.
                            hit_front_left = my_ray(transform.position + new Vector3(0, ray_height, 0), transform.forward - transform.right / 2f, ray_long);
                            hit_front_right = my_ray(transform.position + new Vector3(0, ray_height, 0), transform.forward + transform.right / 2f, ray_long);
                            hit_right = my_ray(transform.position + new Vector3(0, ray_height, 0), transform.right, ray_long);
                            hit_left = my_ray(transform.position + new Vector3(0, ray_height, 0), -transform.right, ray_long);
                            hit_back = my_ray(transform.position + new Vector3(0, ray_height, 0), -transform.forward, ray_long * 0.7f);
                            if (hit_front_left.collider == null) free_front_left = transform.position + (transform.forward - transform.right / 2f).normalized * ray_long;
                            if (hit_front_right.collider == null) free_front_right = transform.position + (transform.forward + transform.right / 2f).normalized * ray_long;
                            if (hit_right.collider == null) free_right = transform.position + transform.right.normalized * ray_long;
                            if (hit_left.collider == null) free_left = transform.position - transform.right.normalized * ray_long;
                            if (hit_back.collider == null) free_back = transform.position - transform.forward.normalized * ray_long;
                            // Choice of detour: a clear front diagonal, picked at random when both
                            // are clear; otherwise a clear side, picked at random when both are;
                            // if only one of a pair is clear, that one is used. If all four
                            // forward and side probes are blocked, the unit backs away at zero
                            // speed.
                            if (free_front_left == Vector3.zero && free_front_right == Vector3.zero)
                                if (free_right != Vector3.zero && free_left != Vector3.zero)
                                    if (!(UnityEngine.Random.value <= 0.5f)) free_point = free_right;
                                    else free_point = free_left;
                                else
                                {
                                    if (free_right != Vector3.zero) free_point = free_right;
                                    if (free_left != Vector3.zero) free_point = free_left;
                                }
                            else if (free_front_left != Vector3.zero && free_front_right != Vector3.zero)
                                if (!(UnityEngine.Random.value <= 0.5f)) free_point = free_front_left;
                                else free_point = free_front_right;
                            else
                            {
                                if (free_front_left != Vector3.zero) free_point = free_front_left;
                                if (free_front_right != Vector3.zero) free_point = free_front_right;
                            }

                            if (free_front_left == Vector3.zero && free_front_right == Vector3.zero && free_right == Vector3.zero && free_left == Vector3.zero)
                            {
                                free_point = free_back;
                                speed = 0f;
                            }

                            to_free_x = free_point.x;
                            to_free_z = free_point.z;
                        }

                        // Steering target: the detour point while one is set, dropped once the
                        // unit is within 3 units of it so that later ticks head for target_coord
                        // again. With no detour, the unit heads straight for target_coord.
                        if (to_free_x == 0f && to_free_z == 0f)
                        {
                            to_x = target_coord.x;
                            to_z = target_coord.z;
                        }
                        else if (!(Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(to_free_x, to_free_z)) >= 3f))
                        {
                            to_free_x = 0f;
                            to_free_z = 0f;
                        }
                        else
                        {
                            to_x = to_free_x;
                            to_z = to_free_z;
                        }

                        // Velocity follows the unit's current facing, not the straight line to the
                        // target, so the path curves as the body turns.
                        dir = transform.forward * speed;
                    }
                }
            else
                rot_time -= 0.2f;
        }

        // Line of sight: a ray from 2 units up toward the enemy, at most shoot_dist long. If the
        // first thing hit is tagged enemy or enemy_building, the unit slows by a fifth per tick
        // down to half max_speed and flags a shot for the next tick, and without a forced order it
        // also stops. If something else is hit first, the unit walks toward the enemy. A ray that
        // hits nothing changes nothing here.
        if (enemy != null)
        {
            both_ray4 = my_ray(transform.position + new Vector3(0, 2, 0), (enemy.transform.position - transform.position).normalized, shoot_dist);
            if (both_ray4.collider != null)
                if (both_ray4.collider.gameObject.tag == "enemy" || both_ray4.collider.gameObject.tag == "enemy_building")
                {
                    speed -= speed / 5f;
                    if (speed <= max_speed / 2f) speed = max_speed / 2f;
                    start_attack = 1;
                    if (force_point == 0)
                    {
                        move = 0;
                        animation.CrossFade("anim_stay");
                    }
                }
                else if (force_point == 0)
                {
                    target_coord.x = enemy.transform.position.x;
                    target_coord.z = enemy.transform.position.z;
                    move = 1;
                }
        }

        // An enemy beyond look_rad on the XZ plane is chased unless a forced order is active.
        if (enemy != null) if (!(Vector2.Distance(new Vector2(enemy.transform.position.x, enemy.transform.position.z), new Vector2(transform.position.x, transform.position.z)) <= look_rad) && force_point == 0)
        {
            animation.CrossFade("anim_walk");
            target_coord.x = enemy.transform.position.x;
            target_coord.z = enemy.transform.position.z;
            move = 1;
        }

        // Ground check: a ray from 3 units up, 9 units long, so it finds ground down to 6 units
        // below the unit's origin. A hit snaps y to 0.76 above the ground; a miss adds 0.1 to the
        // fall speed each tick.
        grave_ray = my_ray(transform.position + new Vector3(0, 3, 0), new Vector3(0, -1, 0), 9f);
        if (grave_ray.collider == null) grave += 0.1f;
        else
        {
            temp_vec1 = transform.position;
            temp_vec1.y = grave_ray.point.y + 0.76f;
            transform.position = temp_vec1;
            grave = 0f;
        }

        // Velocity is overwritten every tick, so a unit that isn't moving keeps only the falling
        // part.
        dir -= new Vector3(0, grave, 0);
        rigidbody.velocity = dir;
        // Destroy takes effect at the end of the frame, so the position can still be read for the
        // effects below. The camera shake, sound and explosion use the same camera range test as
        // the shot sounds.
        if (!(hp > 0))
        {
            UnityEngine.Object.Destroy(my_under_obj);
            UnityEngine.Object.Destroy(gameObject);
            cam_f_x = Math.Abs(my_camera.transform.position.x - transform.position.x);
            cam_f_z = my_camera.transform.position.z - transform.position.z;
            if (!(cam_f_x >= 200) && !(cam_f_z <= -260) && !(cam_f_z >= 40))
            {
                GameObject.Find("camera").SendMessage("set_quake", 5);
                UnityEngine.Object.Instantiate(sound_exp, transform.position, Quaternion.Euler(0, 0, 0));
                UnityEngine.Object.Instantiate(exp, transform.position + new Vector3(0, 10, 0), Quaternion.Euler(0, 0, 0));
            }
        }
    }

    /// <summary>
    /// Handles right-click orders for a selected unit. A ray from the mouse sets target_coord,
    /// marks the order as forced, cancels a pending shot and starts the move.
    /// </summary>
    public virtual void Update()
    {
        if (click_on_enemy == 0 && Input.GetMouseButtonDown(1) && select == 1)
        {
            Ray ray = my_camera.camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray.origin, ray.direction, out hit, 10000f))
            {
                target_coord = hit.point;
                force_point = 1;
                start_attack = 0;
                // With more than two units selected, each unit aims at a random point within ±10
                // of the click in x and z; a roll of 0.25 on x gives x − 10 + 5 = x − 5.
                if (!(this.cursor_s.units_count <= 2))
                {
                    to_x = target_coord.x;
                    to_z = target_coord.z;
                    to_x -= 10f;
                    to_x += (UnityEngine.Random.value * 20f);
                    to_z -= 10f;
                    to_z += (UnityEngine.Random.value * 20f);
                    target_coord.x = to_x;
                    target_coord.z = to_z;
                }
                else
                {
                    to_x = target_coord.x;
                    to_z = target_coord.z;
                }

                // Any old detour is cleared, and a rot_time of 2 gives 10 ticks of turning before
                // walking starts.
                to_free_x = 0f;
                to_free_z = 0f;
                rot_time = 2f;
                move = 1;
            }

            // Arrival radius per unit is 1 + 4 × my_number + 10 × scale; my_number 2 and scale
            // 0.49 give 13.9. It is set even when the mouse ray hits nothing.
            min_dist_from_coord = 1f + (my_number * 4f + transform.localScale.x * 10f);
        }

        click_on_enemy = 0;
    }

    public virtual void selected()
    {
        select = 1;
    }

    public virtual void unselected()
    {
        if (was_click == 0) select = 0;
    }

    /// <summary>
    /// Handles left-click selection. It checks enabled itself, so a paused unit can't be picked,
    /// and it does nothing while cursor_s.before_build is nonzero.
    /// </summary>
    public virtual void OnMouseDown()
    {
        if (enabled == true && this.cursor_s.before_build == 0)
        {
            allow_gui = 1;
            // Each open panel that contains the mouse blocks the selection. Mouse y is flipped
            // with Screen.height because Input measures from the bottom of the screen and GUI
            // rectangles from the top.
            if (GameObject.Find("gui_plant_back(Clone)") != null)
            {
                gui_s = (GameObject.Find("gui_plant_back(Clone)").GetComponent("gui_plant_back_s") as gui_plant_back_s);
                if (!(Input.mousePosition.x <= gui_s.x)) if (!(Input.mousePosition.x >= gui_s.x + gui_s.width)) if (!(Screen.height - Input.mousePosition.y <= gui_s.y)) if (!(Screen.height - Input.mousePosition.y >= gui_s.y + gui_s.height)) allow_gui = 0;
            }

            if (GameObject.Find("plant_part_leg0(Clone)") != null)
            {
                part_s = (GameObject.Find("plant_part_leg0(Clone)").GetComponent("plant_part_leg0_s") as plant_part_leg0_s);
                // This panel, like the worker panel below, is tested over six times its stored
                // width.
                if (!(Input.mousePosition.x <= part_s.x)) if (!(Input.mousePosition.x >= part_s.x + part_s.width * 6f)) if (!(Screen.height - Input.mousePosition.y <= part_s.y)) if (!(Screen.height - Input.mousePosition.y >= part_s.y + part_s.height)) allow_gui = 0;
            }

            if (GameObject.Find("worker_buy(Clone)") != null)
            {
                this.worker_buy_s = (GameObject.Find("worker_buy(Clone)").GetComponent("worker_buy_s") as worker_buy_s);
                if (!(Input.mousePosition.x <= this.worker_buy_s.x)) if (!(Input.mousePosition.x >= this.worker_buy_s.x + this.worker_buy_s.width * 6f)) if (!(Screen.height - Input.mousePosition.y <= this.worker_buy_s.y)) if (!(Screen.height - Input.mousePosition.y >= this.worker_buy_s.y + this.worker_buy_s.height)) allow_gui = 0;
            }

            if (allow_gui == 1)
            {
                was_click = 1;
                // Without LeftShift held, every other unit is deselected first, so holding the
                // key adds this unit to the selection.
                if (!Input.GetKey(KeyCode.LeftShift))
                {
                    all_units = GameObject.FindGameObjectsWithTag("unit");
                    for (i = 0; i < all_units.Length; i++)
                        all_units[i].SendMessage("unselected");
                }

                UnityEngine.Object.Instantiate(sound_select, transform.position, Quaternion.Euler(0, 0, 0));
                select = 1;
            }
        }
    }

    public virtual void reset_click()
    {
        was_click = 0;
    }

    /// <summary>
    /// Draws the overhead hp bar, the single-unit info panel and the minimap dot, in that order.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.depth = 1000;
        // The overhead bar appears only when the unit was on screen at the last check and is
        // damaged but alive, with 0 < hp < max_hp.
        if (show_second_scale == 1 && !(hp <= 0) && !(hp >= max_hp))
        {
            GUI.color = new Color(1, 1, 1, 1);
            // Scaling around the bar's left edge by hp/max_hp shrinks it from the right; hp 95 of
            // 190 draws it at half width. The matrix is reset afterwards so later GUI draws are
            // unscaled.
            GUIUtility.ScaleAroundPivot(new Vector2(hp / max_hp, 1f), new Vector2(second_hp_scale_coord.x, second_hp_scale_coord.y));
            GUI.DrawTexture(new Rect(second_hp_scale_coord.x, second_hp_scale_coord.y, second_hp_scale_width, second_hp_scale_height), second_hp_image);
            GUI.matrix = Matrix4x4.identity;
        }

        // The panel is shown only when this unit is the single selected unit.
        if (select == 1 && this.cursor_s.units_count == 1 && !(hp <= 0))
        {
            GUI.DrawTexture(new Rect(back_x, back_y, back_width, back_height), gui_back);
            GUIUtility.ScaleAroundPivot(new Vector2(hp / max_hp, 1f), new Vector2(hp_scale_x, hp_scale_y));
            GUI.DrawTexture(new Rect(hp_scale_x, hp_scale_y, hp_scale_width, hp_scale_height), hp_scale);
            GUI.matrix = Matrix4x4.identity;
            // The hp text is drawn twice: a shadow offset by (2, 1) first, then the main text on
            // top.
            GUI.Label(new Rect(hp_scale_x + 2f, hp_scale_y + 1f, hp_scale_width, hp_scale_height), hp.ToString() + "/" + max_hp.ToString(), black_font_sh);
            GUI.Label(new Rect(hp_scale_x, hp_scale_y, hp_scale_width, hp_scale_height), hp.ToString() + "/" + max_hp.ToString(), black_font);
            // Any lang value other than "eng" shows the Russian labels.
            if (lang == "eng")
            {
                GUI.Label(new Rect(name_x, name_y, name_width, name_height), "SPIDER - " + spider_num.ToString(), base_font);
                GUI.Label(new Rect(level_x, level_y, level_width, level_height), "LEVEL: " + level.ToString(), base_font);
                GUI.Label(new Rect(attack_x, attack_y, attack_width, attack_height), "ATTACK: " + attack.ToString(), base_font);
                // Experience values are shown rounded up.
                GUI.Label(new Rect(exp_x, exp_y, exp_width, exp_height), "exp: " + Mathf.Ceil(curr_exp).ToString() + "/" + Mathf.Ceil(need_exp).ToString(), base_font);
            }
            else
            {
                GUI.Label(new Rect(name_x, name_y, name_width, name_height), "ПАУК - " + spider_num.ToString(), base_font);
                GUI.Label(new Rect(level_x, level_y, level_width, level_height), "УРОВЕНЬ: " + level.ToString(), base_font);
                GUI.Label(new Rect(attack_x, attack_y, attack_width, attack_height), "АТАКА: " + attack.ToString(), base_font);
                GUI.Label(new Rect(exp_x, exp_y, exp_width, exp_height), "опыт: " + Mathf.Ceil(curr_exp).ToString() + "/" + Mathf.Ceil(need_exp).ToString(), base_font);
            }
        }

        // The dot uses the position from the last 50-tick update, and sits at (0, 0) before the
        // first one.
        GUI.DrawTexture(new Rect(me_on_minimap_x, me_on_minimap_y, 3f, 3f), on_map);
    }

    /// <summary>
    /// Raycast helper. The direction is normalised, and a miss returns a default hit whose collider
    /// is null, which the callers test for.
    /// </summary>
    public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
    {
        RaycastHit hit;

        hit = default(RaycastHit);
        Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out hit, dist);
        return hit;
    }

    public virtual RaycastHit my_ray2(Vector3 start_pos, Vector3 dir, float dist)
    {
        RaycastHit hit;

        hit = default(RaycastHit);
        Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out hit, dist);
        return hit;
    }

    /// <summary>
    /// Disabling the component stops Unity calling Update, FixedUpdate and OnGUI until play enables
    /// it again.
    /// </summary>
    public virtual void pause()
    {
        enabled = false;
    }

    public virtual void play()
    {
        enabled = true;
    }

    /// <summary>
    /// Experience is scaled down by 50 before it is added, so a grant of 100 adds 2.
    /// </summary>
    public virtual void add_exp(float exp_value)
    {
        curr_exp += exp_value / 50f;
    }

    public virtual void Main()
    {
    }
}
