/// <summary>
/// Manages a placeholder for a repair building from placement to completion. While end_pos is 0 it
/// tracks the mouse on the ground, tints itself red when within 50 units of other objects or on
/// raised ground, places on a left click and cancels with a 1200 refund on a right click. After
/// placement, FixedUpdate waits for the tracked worker_s unit to get within 30 units, destroys that
/// worker and then raises the height step by step with hp. At height 1 it spawns the repair prefab,
/// frees any workers still bound to it and destroys itself, while Update and OnGUI show a progress
/// bar above it.
/// </summary>
[System.Serializable]
public class repair_on_button_s : UnityEngine.MonoBehaviour
{
    private UnityEngine.Ray world_ray_start;
    /// <summary>
    /// Persists across frames, so a missed raycast leaves the previous hit point in place for the
    /// height test.
    /// </summary>
    private UnityEngine.RaycastHit world_ray_hit;
    private UnityEngine.GameObject my_camera;
    public UnityEngine.GameObject repair;
    private UnityEngine.GameObject[] all_obj;
    private int i;
    /// <summary>
    /// Its before_build flag is 1 while this placeholder is unplaced and is reset to 0 on placement
    /// or cancel.
    /// </summary>
    private cursor_s cursor_s;
    /// <summary>
    /// 0 while choosing a spot and 1 after a valid left click; it switches Update's placement logic
    /// off and allows growth.
    /// </summary>
    private int end_pos;
    private UnityEngine.GameObject[] all_units;
    private UnityEngine.GameObject[] all_buttons;
    /// <summary>
    /// Effect prefab parented to this object on placement, so it follows and dies with it.
    /// </summary>
    public UnityEngine.GameObject ef;
    public UnityEngine.Texture2D second_hp_image;
    /// <summary>
    /// The bar's top-left corner in GUI pixels, recomputed each Update.
    /// </summary>
    public UnityEngine.Vector3 second_hp_scale_coord;
    public float second_hp_scale_width;
    public float second_hp_scale_height;
    /// <summary>
    /// Counts frames; visibility is rechecked only when it exceeds 30, so every 31st frame.
    /// </summary>
    private int second_hp_rel;
    /// <summary>
    /// 1 only if the last check found the object strictly inside the viewport.
    /// </summary>
    private int show_second_scale;
    /// <summary>
    /// Rises only during construction, so no bar is drawn before the worker arrives.
    /// </summary>
    private float hp;
    private float max_hp;
    private float speed;
    /// <summary>
    /// Supplied by get_host; it is ignored by the spacing check and gets the build order on
    /// placement.
    /// </summary>
    private UnityEngine.GameObject my_host;
    /// <summary>
    /// Becomes 1 once the tracked worker is consumed, which starts growth.
    /// </summary>
    private int start_build;
    /// <summary>
    /// Worker tracked for arrival: the host, or the last selected worker sent by OnMouseOver.
    /// </summary>
    private worker_s worker_s;
    private worker_s worker_s2;
    /// <summary>
    /// Tinted red when the spot is blocked and white when it is free.
    /// </summary>
    public UnityEngine.GameObject mesh;
    private base_vars_s base_vars_s;
    public UnityEngine.GameObject sound_build_start;
    private string lang;
    public repair_on_button_s()
    {
        // At 0.003 per fixed step the height goes from 0.1 to 1 in about 300 steps, leaving hp
        // near 0.9 of max_hp 1.
        this.max_hp = 1;
        this.speed = 0.003f;
    }
    public virtual void Start()
    {
        // Only "eng" chooses the English warning; every other value uses the second text.
        this.lang = UnityEngine.PlayerPrefs.GetString("lang");
        this.my_camera = UnityEngine.GameObject.Find("camera");
        this.cursor_s = ((cursor_s)(UnityEngine.GameObject.Find("gui_drawer").GetComponent("cursor_s")));
        // Keeps the cursor in build mode while this placeholder is unplaced.
        this.cursor_s.before_build = 1;
        // The bar is 15% of screen width wide and 3% of its own width tall; 1280 pixels gives 192
        // by about 5.8.
        this.second_hp_scale_width = UnityEngine.Screen.width*0.15f;
        this.second_hp_scale_height = this.second_hp_scale_width*0.03f;
        // With the collider off, the mouse ray passes through the placeholder and OnMouseOver
        // stays silent until placement.
        this.collider.enabled = false;
        this.base_vars_s = ((base_vars_s)(UnityEngine.GameObject.Find("base_vars").GetComponent("base_vars_s")));
    }
    public virtual void Update()
    {
        // Zeroed each frame so the check below knows whether the viewport point still needs
        // computing.
        this.second_hp_scale_coord = UnityEngine.Vector3.zero;
        this.second_hp_rel++;
        if (this.second_hp_rel > 30)
        {
            this.second_hp_rel = 0;
            this.second_hp_scale_coord = this.my_camera.camera.WorldToViewportPoint(this.transform.position);
            // An object exactly on a viewport edge counts as off screen.
            if (!(this.second_hp_scale_coord.x<=0) && !(this.second_hp_scale_coord.x>=1) && !(this.second_hp_scale_coord.y<=0) && !(this.second_hp_scale_coord.y>=1)) {
                this.show_second_scale = 1;
            } else {
                this.show_second_scale = 0;
            }
        }
        if (this.show_second_scale==1) {
            if (this.second_hp_scale_coord==UnityEngine.Vector3.zero) {
                this.second_hp_scale_coord = this.my_camera.camera.WorldToViewportPoint(this.transform.position);
            }
            // Viewport to GUI pixels: x is centred on the object, y is flipped for the top-left
            // GUI origin and lifted 50 pixels. Viewport (0.25, 0.75) on 1280x720 with a 192-pixel
            // bar gives (224, 130).
            this.second_hp_scale_coord.x = this.second_hp_scale_coord.x*UnityEngine.Screen.width;
            this.second_hp_scale_coord.x = (this.second_hp_scale_coord.x-this.second_hp_scale_width/2);
            this.second_hp_scale_coord.y = this.second_hp_scale_coord.y*UnityEngine.Screen.height;
            this.second_hp_scale_coord.y = (UnityEngine.Screen.height-this.second_hp_scale_coord.y);
            this.second_hp_scale_coord.y = (this.second_hp_scale_coord.y-50);
        }
        // Runs each frame until a valid spot is clicked.
        if (this.end_pos==0) {
            this.all_units = UnityEngine.GameObject.FindGameObjectsWithTag("unit");
            // Each unit gets unselected and then, from the loop increment, reset_click.
            for (this.i = 0; (this.i<this.all_units.Length); this.all_units[this.i].SendMessage("reset_click"), this.i = (this.i+1)) {
                this.all_units[this.i].SendMessage("unselected");
            }
            // Worker command buttons are removed every frame while placing.
            this.all_buttons = UnityEngine.GameObject.FindGameObjectsWithTag("worker_buttons");
            for (this.i = 0; (this.i<this.all_buttons.Length); this.i = (this.i+1)) {
                UnityEngine.Object.Destroy(this.all_buttons[this.i]);
            }
            this.world_ray_start = this.my_camera.camera.ScreenPointToRay(UnityEngine.Input.mousePosition);
            // Moves only x and z to the hit point within 10000 units; a miss leaves the position
            // unchanged.
            if (UnityEngine.Physics.Raycast(this.world_ray_start.origin, this.world_ray_start.direction, out this.world_ray_hit, 10000)) {
                UnityEngine.Vector3 temp_vector = this.transform.position;
                temp_vector.x = this.world_ray_hit.point.x;
                this.transform.position = temp_vector;
                UnityEngine.Vector3 temp_vector1 = this.transform.position;
                temp_vector1.z = this.world_ray_hit.point.z;
                this.transform.position = temp_vector1;
            }
            // Builds one obstacle list from all objects with these tags.
            this.all_obj = UnityEngine.GameObject.FindGameObjectsWithTag("for_allow");
            this.all_obj = (UnityEngine.GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), this.all_obj, UnityEngine.GameObject.FindGameObjectsWithTag("unit"));
            this.all_obj = (UnityEngine.GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), this.all_obj, UnityEngine.GameObject.FindGameObjectsWithTag("enemy"));
            this.all_obj = (UnityEngine.GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), this.all_obj, UnityEngine.GameObject.FindGameObjectsWithTag("building"));
            this.all_obj = (UnityEngine.GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), this.all_obj, UnityEngine.GameObject.FindGameObjectsWithTag("enemy_building"));
            this.all_obj = (UnityEngine.GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), this.all_obj, UnityEngine.GameObject.FindGameObjectsWithTag("smeltery"));
            this.all_obj = (UnityEngine.GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), this.all_obj, UnityEngine.GameObject.FindGameObjectsWithTag("Player"));
            int blocked = 0;
            for (this.i = 0; (this.i<this.all_obj.Length); this.i++) {
                // Excludes this object, objects named Terrain, no_cycle or camera, and the host,
                // so the host cannot block its own order.
                if (!(this.all_obj[this.i].gameObject==this.gameObject) && !(this.all_obj[this.i].gameObject.name=="Terrain") && !(this.all_obj[this.i].gameObject.name=="no_cycle") && !(this.all_obj[this.i].gameObject.name=="camera") && !(this.all_obj[this.i]==this.my_host)) {
                    // Ground-plane distance must be at least 50: an object 40 east and 30 north is
                    // exactly 50 away and does not block.
                    if (UnityEngine.Vector2.Distance(new UnityEngine.Vector2(this.all_obj[this.i].transform.position.x, this.all_obj[this.i].transform.position.z), new UnityEngine.Vector2(this.transform.position.x, this.transform.position.z))<50) {
                        blocked = 1;
                    }
                }
            }
            // A hit point above height 0.3 also blocks the spot.
            if (this.world_ray_hit.point.y>0.3f) {
                blocked = 1;
            }
            if (blocked==1) {
                this.mesh.renderer.material.color = new UnityEngine.Color(1, 0, 0, 1);
            } else {
                this.mesh.renderer.material.color = new UnityEngine.Color(1, 1, 1, 1);
            }
            if (UnityEngine.Input.GetMouseButtonDown(0)) {
                if (blocked==0) {
                    // Fixes the position; Update now only updates the bar.
                    this.end_pos = 1;
                    UnityEngine.Vector3 temp_vector2 = this.transform.localScale;
                    // Construction starts from a height of 0.1.
                    temp_vector2.y = 0.1f;
                    this.transform.localScale = temp_vector2;
                    UnityEngine.GameObject build_effect = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.ef, this.transform.position, this.transform.rotation);
                    build_effect.transform.parent = this.transform;
                    UnityEngine.Object.Instantiate(this.sound_build_start, this.transform.position, UnityEngine.Quaternion.Euler(0, 0, 0));
                    this.cursor_s.before_build = 0;
                    // The Player tag is in the obstacle list, so new placeholders keep their
                    // distance from this one.
                    this.gameObject.tag = "Player";
                    // Makes this object clickable for OnMouseOver.
                    this.collider.enabled = true;
                    // Without a host, FixedUpdate has no worker to wait for until a right click
                    // assigns one.
                    if (!(this.my_host==null)) {
                        // Binds the host to this site with build_id and to_build, points it at
                        // this position and clears its mining and smeltery state.
                        this.worker_s = ((worker_s)(this.my_host.GetComponent("worker_s")));
                        this.worker_s.build_id = this.gameObject;
                        this.worker_s.to_build = 1;
                        this.worker_s.force_point = 1;
                        this.worker_s.to_x = this.transform.position.x;
                        this.worker_s.to_z = this.transform.position.z;
                        this.worker_s.target_coord.x = this.transform.position.x;
                        this.worker_s.target_coord.z = this.transform.position.z;
                        this.worker_s.to_free_x = 0;
                        this.worker_s.to_free_z = 0;
                        this.worker_s.rot_time = 2;
                        this.worker_s.move = 1;
                        this.worker_s.start_drill = 0;
                        this.worker_s.min_dist_from_coord = 5;
                        this.worker_s.mine = null;
                        this.worker_s.smeltery_s = null;
                        this.worker_s.go_to_smeltery = 0;
                    }
                } else {
                    if ((this.lang=="eng")) {
                        UnityEngine.GameObject.Find("gui_drawer").SendMessage("show_text", "KEEP DISTANCE!");
                    } else {
                        UnityEngine.GameObject.Find("gui_drawer").SendMessage("show_text", "Нужно больше места!");
                    }
                }
            }
            // Cancels placement with a 1200 refund. Destroy is deferred to the end of the frame,
            // so build mode is still reset below.
            if (UnityEngine.Input.GetMouseButtonDown(1)) {
                this.base_vars_s.money = (this.base_vars_s.money+1200);
                UnityEngine.Object.Destroy(this.gameObject);
                this.cursor_s.before_build = 0;
            }
        }
    }
    public virtual void FixedUpdate()
    {
        if ((this.start_build==0)) {
            // Waits only while the tracked worker's build_id still points at this object.
            if ((this.worker_s!=null) && (this.worker_s.build_id==this.gameObject)) {
                // The worker counts as arrived within 30 ground-plane units.
                if (UnityEngine.Vector2.Distance(new UnityEngine.Vector2(this.transform.position.x, this.transform.position.z), new UnityEngine.Vector2(this.worker_s.transform.position.x, this.worker_s.transform.position.z))<30) {
                    this.all_units = UnityEngine.GameObject.FindGameObjectsWithTag("unit");
                    // Stops every worker still bound here, the tracked one included, at its own
                    // position.
                    for (this.i = 0; (this.i<this.all_units.Length); this.i++) {
                        if ((this.all_units[this.i].name=="worker")) {
                            this.worker_s2 = ((worker_s)(this.all_units[this.i].GetComponent("worker_s")));
                            if ((this.worker_s2.in_unload==0) && (this.worker_s2.to_build==1) && (this.worker_s2.build_id==this.gameObject)) {
                                this.worker_s2.to_build = 0;
                                this.worker_s2.build_id = null;
                                this.worker_s2.target_coord.x = this.worker_s2.transform.position.x;
                                this.worker_s2.target_coord.z = this.worker_s2.transform.position.z;
                                this.worker_s2.min_dist_from_coord = 3;
                                this.worker_s2.move = 0;
                            }
                        }
                    }
                    // The arriving worker and its my_under_obj are destroyed, which starts
                    // construction.
                    UnityEngine.Object.Destroy(this.worker_s.my_under_obj);
                    UnityEngine.Object.Destroy(this.worker_s.gameObject);
                    this.start_build = 1;
                }
            }
        }
        // Each fixed step adds speed to both hp and height.
        if (this.end_pos==1 && this.start_build==1) {
            if (!(this.transform.localScale.y>=1)) {
                this.hp = (this.hp+this.speed);
                UnityEngine.Vector3 temp_vector = this.transform.localScale;
                temp_vector.y = this.transform.localScale.y+this.speed;
                this.transform.localScale = temp_vector;
            } else {
                // Reaching height 1 spawns the finished repair prefab here.
                UnityEngine.Object.Instantiate(this.repair, this.transform.position, UnityEngine.Quaternion.Euler(0, 0, 0));
                this.all_units = UnityEngine.GameObject.FindGameObjectsWithTag("unit");
                // Unbinds workers before this object is destroyed, so none keeps a build_id
                // pointing at it.
                for (this.i = 0; (this.i<this.all_units.Length); this.i++) {
                    if ((this.all_units[this.i].name=="worker")) {
                        this.worker_s2 = ((worker_s)(this.all_units[this.i].GetComponent("worker_s")));
                        if ((this.worker_s2.in_unload==0) && (this.worker_s2.to_build==1) && (this.worker_s2.build_id==this.gameObject)) {
                            this.worker_s2.to_build = 0;
                            this.worker_s2.build_id = null;
                            this.worker_s2.target_coord.x = this.worker_s2.transform.position.x;
                            this.worker_s2.target_coord.z = this.worker_s2.transform.position.z;
                            this.worker_s2.min_dist_from_coord = 3;
                            this.worker_s2.move = 0;
                        }
                    }
                }
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }
    public virtual void OnGUI()
    {
        // A higher depth value draws this GUI behind GUI with lower values.
        UnityEngine.GUI.depth = 1000;
        if (!(this.hp==0) && this.show_second_scale==1) {
            // Horizontal scale hp / max_hp around the bar's top-left corner fills it from the
            // left; the matrix is then reset so later GUI is drawn unscaled.
            UnityEngine.GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2((this.hp/this.max_hp), 1), new UnityEngine.Vector2(this.second_hp_scale_coord.x, this.second_hp_scale_coord.y));
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.second_hp_scale_coord.x, this.second_hp_scale_coord.y, this.second_hp_scale_width, this.second_hp_scale_height), this.second_hp_image);
            UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.identity;
        }
    }
    /// <summary>
    /// Stores the ordering object, which is exempt from spacing and is sent here once the spot is
    /// chosen.
    /// </summary>
    public virtual void get_host(UnityEngine.GameObject obj)
    {
        this.my_host = obj;
    }
    /// <summary>
    /// Fires only after placement enables the collider. A right click sends every selected worker
    /// that is not unloading here, and the last one found replaces worker_s as the worker
    /// FixedUpdate waits for.
    /// </summary>
    public virtual void OnMouseOver()
    {
        bool t = true;
        // The enabled check ignores right clicks while paused.
        if (this.enabled==t) {
            if (UnityEngine.Input.GetMouseButtonDown(1)) {
                this.all_units = UnityEngine.GameObject.FindGameObjectsWithTag("unit");
                for (this.i = 0; (this.i<this.all_units.Length); this.i++) {
                    if ((this.all_units[this.i].name=="worker")) {
                        this.worker_s2 = ((worker_s)(this.all_units[this.i].GetComponent("worker_s")));
                        if ((this.worker_s2.select==1) && (this.worker_s2.in_unload==0)) {
                            this.worker_s2.enemy = this.gameObject;
                            this.worker_s2.rot_time = 1;
                            this.worker_s2.move = 1;
                            this.worker_s2.target_coord.x = this.transform.position.x;
                            this.worker_s2.target_coord.z = this.transform.position.z;
                            this.worker_s2.force_point = 1;
                            this.worker_s2.to_free_x = 0;
                            this.worker_s2.to_free_z = 0;
                            this.worker_s2.min_dist_from_coord = 10;
                            this.worker_s2.to_build = 1;
                            this.worker_s2.build_id = this.gameObject;
                            this.worker_s = this.worker_s2;
                        }
                    }
                }
            }
        }
    }
    public virtual void pause()
    {
        // While disabled, Update, FixedUpdate and OnGUI are not called, so placement and growth
        // pause.
        this.enabled = false;
    }
    public virtual void play()
    {
        this.enabled = true;
    }
    public virtual void Main()
    {
    }
}
