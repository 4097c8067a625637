/// <summary>
/// Runs a building placeholder through three phases. While end_pos is 0 it follows the mouse over
/// the ground and turns red when it is too close to other objects or on raised ground. In that
/// phase a left click places it and a right click cancels it and refunds 800 money. Once it is
/// placed, FixedUpdate waits for the tracked worker_s unit to come within 30 units, consumes that
/// worker, and then raises the placeholder's height each fixed step while hp rises with it. At
/// height 1 it spawns the radar prefab, releases workers still bound to it and destroys itself,
/// while Update and OnGUI keep a progress bar drawn above it.
/// </summary>
[System.Serializable]
public class radar_on_button_s : UnityEngine.MonoBehaviour
{
    private UnityEngine.Ray world_ray_start;
    /// <summary>
    /// Kept between frames, so if a later raycast misses, the height test in Update still reads the
    /// last hit point.
    /// </summary>
    private UnityEngine.RaycastHit world_ray_hit;
    private UnityEngine.GameObject my_camera;
    public UnityEngine.GameObject radar;
    private UnityEngine.GameObject[] all_obj;
    private int i;
    /// <summary>
    /// Its before_build flag is 1 while this placeholder is unplaced and goes back to 0 when it is
    /// placed or cancelled.
    /// </summary>
    private cursor_s cursor_s;
    /// <summary>
    /// 0 during placement and set to 1 by a valid left click; Update's placement logic runs only
    /// while it is 0, and growth in FixedUpdate needs it to be 1.
    /// </summary>
    private int end_pos;
    private UnityEngine.GameObject[] all_units;
    private UnityEngine.GameObject[] all_buttons;
    /// <summary>
    /// Prefab spawned on placement and parented to this object, so it moves with it and is
    /// destroyed with it.
    /// </summary>
    public UnityEngine.GameObject ef;
    public UnityEngine.Texture2D second_hp_image;
    /// <summary>
    /// Top-left corner of the progress bar in GUI pixels, rebuilt every Update; OnGUI uses only x
    /// and y.
    /// </summary>
    public UnityEngine.Vector3 second_hp_scale_coord;
    public float second_hp_scale_width;
    public float second_hp_scale_height;
    /// <summary>
    /// Frame counter: the visibility check reruns only when it passes 30, so once every 31 frames.
    /// </summary>
    private int second_hp_rel;
    /// <summary>
    /// 1 when the last visibility check found the object strictly inside the viewport; it gates
    /// both the pixel conversion and the bar drawing.
    /// </summary>
    private int show_second_scale;
    /// <summary>
    /// Grows only during construction, so it stays 0 while placing and OnGUI draws no bar before
    /// that.
    /// </summary>
    private float hp;
    private float max_hp;
    private float speed;
    /// <summary>
    /// Set by get_host; it is left out of the spacing check and, when present, gets the first build
    /// order.
    /// </summary>
    private UnityEngine.GameObject my_host;
    /// <summary>
    /// Set to 1 once the tracked worker has arrived and been consumed; growth waits on it.
    /// </summary>
    private int start_build;
    /// <summary>
    /// Worker whose arrival FixedUpdate watches: the host on placement, or the last selected worker
    /// ordered in OnMouseOver.
    /// </summary>
    private worker_s worker_s;
    private worker_s worker_s2;
    /// <summary>
    /// Object whose material is tinted red or white to show whether the current spot is free.
    /// </summary>
    public UnityEngine.GameObject mesh;
    private base_vars_s base_vars_s;
    public UnityEngine.GameObject sound_build_start;
    private string lang;
    public radar_on_button_s()
    {
        // Height grows from 0.1 to 1 at 0.003 per fixed step, so construction takes about (1 -
        // 0.1) / 0.003 = 300 steps and hp ends near 0.9 of max_hp 1.
        this.max_hp = 1;
        this.speed = 0.003f;
    }
    public virtual void Start()
    {
        // Read once; only the value "eng" selects the English warning in Update.
        this.lang = UnityEngine.PlayerPrefs.GetString("lang");
        this.my_camera = UnityEngine.GameObject.Find("camera");
        this.cursor_s = ((cursor_s)(UnityEngine.GameObject.Find("gui_drawer").GetComponent("cursor_s")));
        // Puts the cursor into build mode for as long as this placeholder is unplaced.
        this.cursor_s.before_build = 1;
        // The bar is 15% of screen width and 3% of that tall; on a 1920-pixel-wide screen that is
        // 288 by about 8.6 pixels.
        this.second_hp_scale_width = UnityEngine.Screen.width*0.15f;
        this.second_hp_scale_height = this.second_hp_scale_width*0.03f;
        // The collider stays off while following the mouse, so the mouse raycast cannot hit this
        // object and OnMouseOver cannot fire until placement turns it on.
        this.collider.enabled = false;
        this.base_vars_s = ((base_vars_s)(UnityEngine.GameObject.Find("base_vars").GetComponent("base_vars_s")));
    }
    public virtual void Update()
    {
        // Cleared every frame, so the zero test below can tell whether the visibility check
        // already set the viewport point this frame.
        this.second_hp_scale_coord = UnityEngine.Vector3.zero;
        this.second_hp_rel++;
        if (this.second_hp_rel > 30)
        {
            this.second_hp_rel = 0;
            this.second_hp_scale_coord = this.my_camera.camera.WorldToViewportPoint(this.transform.position);
            // Strict comparisons: an object exactly on a viewport edge counts as off screen.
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
            // Converts the viewport point to GUI pixels: x is centred by subtracting half the bar
            // width, y is flipped because GUI origin is top-left, then it is moved 50 pixels up.
            // Viewport (0.5, 0.5) on 1920x1080 with a 288-pixel bar gives (816, 490).
            this.second_hp_scale_coord.x = this.second_hp_scale_coord.x*UnityEngine.Screen.width;
            this.second_hp_scale_coord.x = (this.second_hp_scale_coord.x-this.second_hp_scale_width/2);
            this.second_hp_scale_coord.y = this.second_hp_scale_coord.y*UnityEngine.Screen.height;
            this.second_hp_scale_coord.y = (UnityEngine.Screen.height-this.second_hp_scale_coord.y);
            this.second_hp_scale_coord.y = (this.second_hp_scale_coord.y-50);
        }
        // Placement phase, run every frame until a valid left click sets end_pos.
        if (this.end_pos==0) {
            this.all_units = UnityEngine.GameObject.FindGameObjectsWithTag("unit");
            // The loop increment sends reset_click after each unselected, so every unit gets both
            // messages in that order on every placing frame.
            for (this.i = 0; (this.i<this.all_units.Length); this.all_units[this.i].SendMessage("reset_click"), this.i = (this.i+1)) {
                this.all_units[this.i].SendMessage("unselected");
            }
            // Removes worker command buttons every frame while a spot is being chosen.
            this.all_buttons = UnityEngine.GameObject.FindGameObjectsWithTag("worker_buttons");
            for (this.i = 0; (this.i<this.all_buttons.Length); this.i = (this.i+1)) {
                UnityEngine.Object.Destroy(this.all_buttons[this.i]);
            }
            this.world_ray_start = this.my_camera.camera.ScreenPointToRay(UnityEngine.Input.mousePosition);
            // Only x and z follow the mouse hit, and the placeholder keeps its own height. On a
            // miss it stays where it was.
            if (UnityEngine.Physics.Raycast(this.world_ray_start.origin, this.world_ray_start.direction, out this.world_ray_hit, 10000)) {
                UnityEngine.Vector3 temp_vector = this.transform.position;
                temp_vector.x = this.world_ray_hit.point.x;
                this.transform.position = temp_vector;
                UnityEngine.Vector3 temp_vector1 = this.transform.position;
                temp_vector1.z = this.world_ray_hit.point.z;
                this.transform.position = temp_vector1;
            }
            // Obstacles are all objects carrying any of these tags, joined into one array by
            // AddArrays.
            this.all_obj = UnityEngine.GameObject.FindGameObjectsWithTag("for_allow");
            this.all_obj = (UnityEngine.GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), this.all_obj, UnityEngine.GameObject.FindGameObjectsWithTag("unit"));
            this.all_obj = (UnityEngine.GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), this.all_obj, UnityEngine.GameObject.FindGameObjectsWithTag("enemy"));
            this.all_obj = (UnityEngine.GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), this.all_obj, UnityEngine.GameObject.FindGameObjectsWithTag("building"));
            this.all_obj = (UnityEngine.GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), this.all_obj, UnityEngine.GameObject.FindGameObjectsWithTag("enemy_building"));
            this.all_obj = (UnityEngine.GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), this.all_obj, UnityEngine.GameObject.FindGameObjectsWithTag("smeltery"));
            this.all_obj = (UnityEngine.GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.GameObject), this.all_obj, UnityEngine.GameObject.FindGameObjectsWithTag("Player"));
            // A value of 1 means blocked (red). 0 means placement is allowed.
            int blocked = 0;
            for (this.i = 0; (this.i<this.all_obj.Length); this.i++) {
                // Skips this object, objects named Terrain, no_cycle or camera, and the host, so
                // the host's own position cannot block the spot.
                if (!(this.all_obj[this.i].gameObject==this.gameObject) && !(this.all_obj[this.i].gameObject.name=="Terrain") && !(this.all_obj[this.i].gameObject.name=="no_cycle") && !(this.all_obj[this.i].gameObject.name=="camera") && !(this.all_obj[this.i]==this.my_host)) {
                    // Spacing uses ground-plane distance only. Anything closer than 45 blocks: an
                    // object 30 east and 30 north is about 42.4 away and blocks.
                    if (UnityEngine.Vector2.Distance(new UnityEngine.Vector2(this.all_obj[this.i].transform.position.x, this.all_obj[this.i].transform.position.z), new UnityEngine.Vector2(this.transform.position.x, this.transform.position.z))<45) {
                        blocked = 1;
                    }
                }
            }
            // Also blocks when the hit point lies above height 0.3.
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
                    // Locks the spot; from now on Update only refreshes the bar coordinates.
                    this.end_pos = 1;
                    UnityEngine.Vector3 temp_vector2 = this.transform.localScale;
                    // Visible height starts at 0.1, and FixedUpdate grows it to 1.
                    temp_vector2.y = 0.1f;
                    this.transform.localScale = temp_vector2;
                    UnityEngine.GameObject build_effect = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.ef, this.transform.position, this.transform.rotation);
                    build_effect.transform.parent = this.transform;
                    UnityEngine.Object.Instantiate(this.sound_build_start, this.transform.position, UnityEngine.Quaternion.Euler(0, 0, 0));
                    this.cursor_s.before_build = 0;
                    // Player is one of the obstacle tags, so later placeholders must keep their
                    // distance from this one.
                    this.gameObject.tag = "Player";
                    // Enables mouse events so a right click in OnMouseOver can send more workers
                    // here.
                    this.collider.enabled = true;
                    // Without a host no worker is tracked yet, and FixedUpdate waits until
                    // OnMouseOver supplies one.
                    if (!(this.my_host==null)) {
                        // Sends the host here: build_id and to_build bind it to this site, the
                        // target fields give the destination, and the mine and smeltery fields are
                        // cleared.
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
                    // Any other language value shows the second message.
                    if ((this.lang=="eng")) {
                        UnityEngine.GameObject.Find("gui_drawer").SendMessage("show_text", "KEEP DISTANCE!");
                    } else {
                        UnityEngine.GameObject.Find("gui_drawer").SendMessage("show_text", "Нужно больше места!");
                    }
                }
            }
            // A right click while placing cancels and refunds 800. Destroy takes effect at the end
            // of the frame, so the following line still runs.
            if (UnityEngine.Input.GetMouseButtonDown(1)) {
                this.base_vars_s.money = (this.base_vars_s.money+800);
                UnityEngine.Object.Destroy(this.gameObject);
                this.cursor_s.before_build = 0;
            }
        }
    }
    public virtual void FixedUpdate()
    {
        if ((this.start_build==0)) {
            // The tracked worker must still be bound to this object; once its build_id points
            // elsewhere, the wait stops matching.
            if ((this.worker_s!=null) && (this.worker_s.build_id==this.gameObject)) {
                // Arrival means within 30 units on the ground plane.
                if (UnityEngine.Vector2.Distance(new UnityEngine.Vector2(this.transform.position.x, this.transform.position.z), new UnityEngine.Vector2(this.worker_s.transform.position.x, this.worker_s.transform.position.z))<30) {
                    this.all_units = UnityEngine.GameObject.FindGameObjectsWithTag("unit");
                    // Frees every worker still bound to this site, including the tracked one, by
                    // stopping it at its own position with build_id cleared.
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
                    // The arriving worker is consumed: it and its my_under_obj are destroyed, and
                    // construction starts.
                    UnityEngine.Object.Destroy(this.worker_s.my_under_obj);
                    UnityEngine.Object.Destroy(this.worker_s.gameObject);
                    this.start_build = 1;
                }
            }
        }
        // Growth phase: one step per fixed update, with hp and height rising by the same amount.
        if (this.end_pos==1 && this.start_build==1) {
            if (!(this.transform.localScale.y>=1)) {
                this.hp = (this.hp+this.speed);
                UnityEngine.Vector3 temp_vector = this.transform.localScale;
                temp_vector.y = this.transform.localScale.y+this.speed;
                this.transform.localScale = temp_vector;
            } else {
                // At height 1 the radar prefab replaces the placeholder.
                UnityEngine.Object.Instantiate(this.radar, this.transform.position, UnityEngine.Quaternion.Euler(0, 0, 0));
                this.all_units = UnityEngine.GameObject.FindGameObjectsWithTag("unit");
                // Releases the workers bound here before destroying this object, so none keeps a
                // build_id pointing at it.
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
        // A depth of 1000 draws this GUI behind GUI with lower depth values.
        UnityEngine.GUI.depth = 1000;
        if (!(this.hp==0) && this.show_second_scale==1) {
            // Scales the bar horizontally by hp / max_hp around its top-left corner, so it fills
            // from the left; at hp 0.45 it is half width. The matrix reset afterwards keeps other
            // GUI unscaled.
            UnityEngine.GUIUtility.ScaleAroundPivot(new UnityEngine.Vector2((this.hp/this.max_hp), 1), new UnityEngine.Vector2(this.second_hp_scale_coord.x, this.second_hp_scale_coord.y));
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.second_hp_scale_coord.x, this.second_hp_scale_coord.y, this.second_hp_scale_width, this.second_hp_scale_height), this.second_hp_image);
            UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.identity;
        }
    }
    /// <summary>
    /// Stores the object that ordered this build, which becomes the exempt obstacle and the first
    /// worker sent here on placement.
    /// </summary>
    public virtual void get_host(UnityEngine.GameObject obj)
    {
        this.my_host = obj;
    }
    /// <summary>
    /// Works only after placement, because the collider is off before that. On a right click every
    /// selected worker that is not unloading is ordered here, and the last one found becomes
    /// worker_s, the one FixedUpdate waits for.
    /// </summary>
    public virtual void OnMouseOver()
    {
        bool t = true;
        // With this check, right clicks do nothing while paused.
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
        // Disabling stops Update, FixedUpdate and OnGUI calls, which freezes placement and growth.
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
