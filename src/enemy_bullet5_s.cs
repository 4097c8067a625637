/*
 * Drives an enemy shot that counter-rotates two child spheres, moves forward and raycasts 5 units
 * ahead each physics step. On an object tagged unit, building or smeltery it destroys itself,
 * spawns an explosion at the hit point, plays a sound only when the camera is near, and applies
 * damage. Workers take power plus 10. set_camera must be called before any hit, because my_camera
 * is read without a null check.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_bullet5_s : MonoBehaviour {
	private float speed;
	public GameObject bullet5_flare;
	private int step;
	private RaycastHit ray_coll;
	public GameObject sphere1;
	public GameObject sphere2;
	private int angle;
	private int i;
	public GameObject exp;
	private worker_s worker_s;
	private float power;
	private GameObject host;
	private spider_s spider_s;
	private GameObject my_camera;
	public GameObject sound_exp;
	private float cam_f_x;
	private float cam_f_z;
	public enemy_bullet5_s() {
		speed = 3;
	}

public virtual void Start() {
		i = 0;
		for (; i < 5; i++) ((GameObject)UnityEngine.Object.Instantiate(bullet5_flare, transform.position, transform.rotation)).transform.localScale = (transform.localScale * 2);
	}

public virtual void FixedUpdate() {
		// angle grows by 10 per step and never wraps; over the 200-step lifetime it reaches 2000,
		// far from int overflow, and Euler angles beyond 360 still give valid rotations.
		angle = angle + 10;
		sphere1.transform.rotation = Quaternion.Euler(270, angle, 0);
		sphere2.transform.rotation = Quaternion.Euler(270, (0 - angle), 0);
		transform.Translate(new Vector3(0, 0, 1)*speed);
		ray_coll = my_ray(transform.position, transform.forward, 5);
		if (ray_coll.collider != null) {
			if (ray_coll.collider.gameObject.tag == "unit" || ray_coll.collider.gameObject.tag == "building" || ray_coll.collider.gameObject.tag == "smeltery") {
				UnityEngine.Object.Destroy(this.gameObject);
				((GameObject)UnityEngine.Object.Instantiate(exp, ray_coll.point, transform.rotation)).transform.localScale = (transform.localScale * 0.5f);
				cam_f_x = Mathf.Abs((my_camera.transform.position.x - transform.position.x));
				cam_f_z = (my_camera.transform.position.z - transform.position.z);
				// The sound plays only if the x gap is under 200 and camera z minus shot z lies
				// between -260 and 40. For example, a camera at x 50, z 100 and a shot at x -100,
				// z 80 give 150 and 20, so the sound plays.
				if (cam_f_x < 200 && cam_f_z > -260 && cam_f_z < 40) UnityEngine.Object.Instantiate(sound_exp, transform.position, Quaternion.Euler(0, 0, 0));
				if (ray_coll.collider.gameObject.name == "worker") {
					worker_s = (ray_coll.collider.gameObject.GetComponent("worker_s") as worker_s);
					// Workers take 10 more than power; spiders and buildings take power alone.
					worker_s.hp = (worker_s.hp - (power + 10));
					worker_s.speed = 5;
				}
				if (ray_coll.collider.gameObject.name == "spider") {
					spider_s = (ray_coll.collider.gameObject.GetComponent("spider_s") as spider_s);
					spider_s.hp = (spider_s.hp - power);
					spider_s.speed = 5;
					if (spider_s.enemy == null) spider_s.enemy = host;
				}
				if (ray_coll.collider.gameObject.tag == "building" || ray_coll.collider.gameObject.tag == "smeltery") ray_coll.collider.gameObject.SendMessage("damage", power);
			}
			if (ray_coll.collider.gameObject.name == "Terrain") UnityEngine.Object.Destroy(this.gameObject);
		}
		step++;
		// This shot lasts 200 steps, about 600 units at speed 3.
		if ((step == 200)) UnityEngine.Object.Destroy(this.gameObject);
	}

public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist) {
		// The white ray shows the full cast length and the blue one a 0.1-unit direction marker;
		// both are drawn only for viewing in the editor.
		Debug.DrawRay(start_pos, (start_pos + dir - start_pos).normalized*dist, Color.white);
		Debug.DrawRay(start_pos, (start_pos + dir - start_pos).normalized*0.1f, Color.blue);
		RaycastHit hit = default(RaycastHit);
		UnityEngine.Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out hit, dist);
		return hit;
	}

public virtual void set_power(float value) {
		power = value;
	}

public virtual void set_host(GameObject obj) {
		host = obj;
	}

public virtual void set_camera(GameObject cam_obj) {
		my_camera = cam_obj;
	}

public virtual void Main() {
	}
}
